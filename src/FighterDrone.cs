/*
 * Short-lived drone launched from a mother ship. After initDrone registers it and attack assigns a
 * target, onBattleLogicFrame runs a state machine: it unhides the drone, flies it toward the
 * target's center, fires on arrival, then flies back to its fire point on the mother ship and
 * despawns with its shadow. The mother ship supplies damage through the getMotherShipDS delegate,
 * and index selects its entry in m_firePointList.
 */
using UnityEngine;

public class FighterDrone : DroneServlet
{
	private BattleUnitServlet target;

	private BattleUnitServlet motherShip;

	private Transform m_transform;

	private LiulangzheLaser laser;

	protected GameObject m_shadow;

	private int index;

	private static readonly int STATUS_ATTACK = 1;

	private static readonly int STATUS_forward = 0;

	private static readonly int STATUS_RETURN = 2;

	private static readonly int STATUS_RELOADING = 3;

	/// <summary>
	/// Starts in RELOADING, so the drone stays scaled to zero until a target is set.
	/// </summary>
	private int status = FighterDrone.STATUS_RELOADING;

	private float speed;

	private Vector3 currentTargetPosition;

	private float distance;

	private FighterDrone.getMotherShipDS deleGetDS;

	/// <summary>
	/// Frames spent returning; each one adds a degree per second to the turn rate, e.g. after 100
	/// frames it turns at 350 degrees per second, letting it close on the fire point.
	/// </summary>
	private float returnCount;

	/// <summary>
	/// Radius at which a leg ends: 8 toward the target, 1 back at the fire point.
	/// </summary>
	private float arriveDistance;

	private void OnEnable()
	{
		// Caches the transform used for the scale changes in the state machine.
		this.m_transform = base.transform;
	}

	/// <summary>
	/// Despawns the laser, if any, and the shadow; the RETURN state calls this just before
	/// despawning the drone itself.
	/// </summary>
	public void clearEffect()
	{
		if (this.laser != null)
		{
			Game79Spawner.Destroy(this.laser.gameObject, false);
		}
		this.laser = null;
		Game79Spawner.Destroy(this.m_shadow, false);
		this.m_shadow = null;
	}

	public void initDrone(BattleUnitServlet motherShip, FighterDrone.getMotherShipDS getDS, int index)
	{
		this.init();
		this.index = index;
		this.motherShip = motherShip;
		this.deleGetDS = getDS;
		// The shadow is made only when shadowRadius is positive; it is parented to the drone,
		// scaled to 2.8 times the radius and offset forward by 0.2 times the radius.
		if (this.shadowRadius > 0f)
		{
			GameObject original = null;
			ResourceManager.tryFindPrefab("Shadow", out original);
			this.m_shadow = Game79Spawner.Spawn(original, false);
			this.m_shadow.transform.parent = base.transform;
			this.m_shadow.transform.localPosition = new Vector3(0f, 0.15f, this.shadowRadius * 0.2f);
			this.m_shadow.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
			this.m_shadow.transform.localScale = Vector3.one * this.shadowRadius * 2.8f;
		}
	}

	private void unitActionWork()
	{
		if (this.m_animation != null)
		{
			this.m_animation["work"].speed = 2f;
			this.m_animation.CrossFade("work");
		}
	}

	public delegate DamageStruct getMotherShipDS();

	/// <summary>
	/// Returns without firing if the mother ship is gone or dead. Damage is applied to the target
	/// at once through beAttacked, before the missile is initialised with guided flight attributes.
	/// </summary>
	private void doAttack()
	{
		if (this.motherShip == null || this.motherShip.isDead)
		{
			return;
		}
		Vector3 centerPosition = this.target.unitServlet.getCenterPosition();
		// Without a bullet prefab, neither the missile nor the beAttacked damage happens.
		if (this.m_bullet)
		{
			GameObject gameObject = Game79Spawner.Spawn(this.m_bullet, this.m_model.transform.position, Quaternion.identity, false);
			gameObject.transform.LookAt(centerPosition);
			GuidedMissile component = gameObject.GetComponent<GuidedMissile>();
			DamageStruct ds = this.deleGetDS();
			FlyItemAttrStruct attr = new FlyItemAttrStruct();
			attr.initAsGuidedFlyItem(70f, 0f, 2f, 0f, 1f, null, 5000f, 0f, 0f);
			this.target.beAttacked(ds, base.transform.position);
			component.init(base.transform, this.target, attr);
		}
	}

	/// <summary>
	/// Only records the target. The flight destination is sampled once when leaving RELOADING, so a
	/// change mid-flight keeps the old destination but hits the new target on arrival.
	/// </summary>
	public void attack(BattleUnitServlet target)
	{
		if (this.target != target)
		{
			this.target = target;
		}
	}

	/// <summary>
	/// Clearing the target sends a forward-flying drone home on its next frame and keeps a
	/// reloading drone hidden.
	/// </summary>
	public void recall()
	{
		this.target = null;
	}

	public override void onBattleLogicFrame()
	{
		// Bobs the model vertically by ±0.2 with a 2-second period, since sin(π·t) repeats every 2
		// seconds.
		this.m_model.transform.localPosition = new Vector3(0f, Mathf.Sin(Time.time * 3.14159274f * 1f) * 0.2f, 0f);
		if (this.m_shadow != null)
		{
			// Keeps the shadow flat on the ground at height 0.05 under the model, whatever the
			// drone's own rotation.
			this.m_shadow.transform.position = new Vector3(this.m_model.transform.position.x, 0.05f, this.m_model.transform.position.z + this.shadowRadius * 0.2f);
			this.m_shadow.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		}
		if (this.status == FighterDrone.STATUS_RELOADING)
		{
			this.m_transform.localScale = Vector3.zero;
			if (this.target)
			{
				this.currentTargetPosition = this.target.unitServlet.getCenterPosition();
				this.arriveDistance = 8f;
				this.m_transform.localScale = Vector3.one;
				this.status = FighterDrone.STATUS_forward;
			}
		}
		else if (this.status == FighterDrone.STATUS_forward)
		{
			if (this.target == null || this.target.isDead)
			{
				// Target lost or dead: head back to this drone's fire point on the mother ship.
				this.currentTargetPosition = this.motherShip.unitServlet.m_firePointList[this.index].transform.position;
				this.arriveDistance = 1f;
				this.returnCount = 0f;
				this.status = FighterDrone.STATUS_RETURN;
			}
			else
			{
				Vector3 vector = this.currentTargetPosition - base.transform.position;
				this.distance = vector.magnitude;
				if (this.distance > this.arriveDistance)
				{
					Quaternion b = Quaternion.LookRotation(vector);
					// Turns at most 250 degrees per second and always moves along its current
					// facing at 25 units per second, so the path curves rather than going
					// straight.
					base.transform.rotation = Quaternion.RotateTowards(base.transform.rotation, b, 250f * BattleManager.getInstance().getDeltaTime());
					this.speed = 25f;
					base.transform.position += base.transform.forward * this.speed * BattleManager.getInstance().getDeltaTime();
				}
				else
				{
					this.doAttack();
					this.currentTargetPosition = this.motherShip.unitServlet.m_firePointList[this.index].transform.position;
					this.arriveDistance = 1f;
					this.returnCount = 0f;
					this.status = FighterDrone.STATUS_RETURN;
				}
			}
		}
		else if (this.status == FighterDrone.STATUS_RETURN)
		{
			this.returnCount += 1f;
			// The fire point is resampled every frame, so the drone follows it if it moves.
			this.currentTargetPosition = this.motherShip.unitServlet.m_firePointList[this.index].transform.position;
			Vector3 vector2 = this.currentTargetPosition - base.transform.position;
			this.distance = vector2.magnitude;
			if (this.distance > this.arriveDistance)
			{
				Quaternion b2 = Quaternion.LookRotation(vector2);
				base.transform.rotation = Quaternion.RotateTowards(base.transform.rotation, b2, (250f + this.returnCount) * BattleManager.getInstance().getDeltaTime());
				this.speed = 25f;
				base.transform.position += base.transform.forward * this.speed * BattleManager.getInstance().getDeltaTime();
			}
			else
			{
				// On arrival the drone resets its state, clears its effects and despawns itself.
				this.status = FighterDrone.STATUS_RELOADING;
				this.target = null;
				this.clearEffect();
				Game79Spawner.Destroy(base.gameObject, false);
			}
		}
	}
}
