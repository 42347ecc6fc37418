/*
 * Moves a projectile straight along its forward axis with constant acceleration, then spawns a hit
 * effect and destroys it after its life time. One init overload records source, target and damage
 * and derives a launch speed. The other two set rotation, speed, acceleration and life time from a
 * FlyItemAttrStruct. Every overload registers the item for battle logic frames, and
 * onBattleLogicFrame does the timing and motion. OnEnable caches the transform and resets the
 * timer and hit flag.
 */
using UnityEngine;

public class DirectionalFlyItem : MonoBehaviour, BattleLogicFrameInterface
{
	public delegate void OnHit();
	public delegate void OnHitTarget(BattleUnitServlet unit, bool splash);
	private static readonly float G = 20f;
	private float m_destoryDelay;
	private float m_speed;
	private float m_delay;
	private GameObject m_hitEffect;
	private Transform m_source;
	private Transform m_target;
	private DamageStruct ds;
	private Transform m_transform;
	public DirectionalFlyItem.OnHit f_onHit;
	private float m_shakeCamera;
	public DirectionalFlyItem.OnHitTarget f_onHitTarget;
	private float timer;
	private float speedV;
	private float speedH;
	private UnitTeamFaction targetTeam;
	private float yRotation;
	private float speed;
	private float accSpeed;
	/// <summary>
	/// Starts at -1, so the item never expires unless an init sets a positive life time.
	/// </summary>
	private float lifeTime = -1f;
	private bool useGravity;
	private float startDelay;
	private float destroyDelay;
	private bool hit;
	private void OnEnable()
	{
		this.m_transform = base.transform;
		this.timer = 0f;
		this.hit = false;
		this.ShowUp();
	}
	public void init(Transform source, Transform target, UnitTeamFaction targetTeam, float yRotation, float delay, float destoryDelay, GameObject hitEffect, DamageStruct ds, float hitShake = 0f)
	{
		this.m_source = source;
		this.m_target = target;
		this.targetTeam = targetTeam;
		this.m_shakeCamera = hitShake;
		float magnitude = new Vector2(target.position.x - source.position.x, target.position.z - source.position.z).magnitude;
		this.yRotation = yRotation;
		// Launch speed comes from the horizontal distance d and the source height h as d /
		// sqrt(2(h + d) / 20); for d = 10 and h = 0 that is 10 / 1 = 10, and the same value is
		// used for horizontal speed.
		this.speedV = magnitude / Mathf.Sqrt(2f * (source.transform.position.y + magnitude) / DirectionalFlyItem.G);
		this.speedH = this.speedV;
		this.m_delay = delay;
		this.m_destoryDelay = destoryDelay;
		this.m_hitEffect = hitEffect;
		this.ds = ds;
		this.timer = 0f;
		BattleManager.getInstance().addBattleLogicFrameUnit(this);
	}
	public void init(Quaternion rotation, FlyItemAttrStruct fas, bool useGravity = false)
	{
		// Uses the transform cached in OnEnable, so the object must have been enabled before this
		// overload or the targetPoint one is called.
		this.m_transform.rotation = rotation;
		this.speed = fas.speed;
		this.accSpeed = fas.accSpeed;
		this.lifeTime = fas.lifeTime;
		this.useGravity = useGravity;
		this.startDelay = fas.startDelay;
		this.destroyDelay = fas.destoryDelay;
		this.m_hitEffect = fas.hitEffect;
		BattleManager.getInstance().addBattleLogicFrameUnit(this);
	}
	public void init(Vector3 targetPoint, FlyItemAttrStruct fas, bool useGravity = false)
	{
		Quaternion rotation = Quaternion.LookRotation(targetPoint - this.m_transform.position);
		this.init(rotation, fas, useGravity);
	}
	protected virtual void ClearUp()
	{
	}
	protected virtual void ShowUp()
	{
	}
	public virtual void onBattleLogicFrame()
	{
		// While m_delay is positive, the object is deactivated each frame and the delay counts
		// down; once it runs out, the object is activated again.
		if (this.m_delay > 0f)
		{
			this.m_delay -= BattleManager.getInstance().getDeltaTime();
			base.gameObject.SetActive(false);
		}
		else
		{
			base.gameObject.SetActive(true);
			this.timer += BattleManager.getInstance().getDeltaTime();
			if (this.timer >= this.lifeTime && this.lifeTime > 0f)
			{
				// After the life time, the loop keeps moving the item while destroyDelay counts
				// down, and returns it to the spawner once that delay is used up.
				if (this.m_hitEffect && !this.hit)
				{
					// The hit effect is spawned once, when the life time is first reached.
					this.hit = true;
					Game79Spawner.Spawn(this.m_hitEffect, base.transform.position, Quaternion.LookRotation(-base.transform.forward), false);
				}
				if (this.destroyDelay > 0f)
				{
					this.destroyDelay -= BattleManager.getInstance().getDeltaTime();
				}
				else
				{
					Game79Spawner.Destroy(base.gameObject, false);
				}
			}
			// The step is the displacement under constant acceleration, (v + a·dt/2)·dt; with v =
			// 10, a = 4 and dt = 0.5 it moves 5.5, and speed rises to 12.
			float num = (this.speed + BattleManager.getInstance().getDeltaTime() * this.accSpeed / 2f) * BattleManager.getInstance().getDeltaTime();
			this.speed += BattleManager.getInstance().getDeltaTime() * this.accSpeed;
			this.m_transform.position += this.m_transform.forward * num;
		}
	}
}
