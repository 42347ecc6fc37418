/*
 * Drives a repair drone that takes off, follows a target unit and plays a repair effect and beam
 * on it. Each battle logic frame, onBattleLogicFrame moves the drone according to its status. It
 * takes off toward a first point after a delay, then follows the target at an offset, or lands.
 * The same call turns the drone to face the target and counts down the repair timer. startRepair
 * and stopRepair share the working flag, workTimer and the spawned effect objects. initDrone or
 * OnEnable put the drone in INIT, and startTakeOff starts its movement.
 */
using System;
using UnityEngine;

public class AdvanceFixDrone : DroneServlet
{
	public enum DroneStatus
	{
		TAKE_OFF = 0,
		LANDING = 1,
		ORBITING = 2,
		FOLLOWING = 3,
		INIT = 4,
	}

	/// <summary>
	/// Arrival tolerance: a move branch stops stepping, and take-off switches to FOLLOWING, once
	/// the drone is within 0.2 units of moveTarget.
	/// </summary>
	private static readonly float MIN_MOVE_DISTANCE = 0.2f;
	/// <summary>
	/// Added to the target unit's radius in setTarget to give orbitRadius.
	/// </summary>
	private static readonly float FOLLOW_DISTANCE_P = 2f;
	private static readonly float ORBIT_CYCLE = 3f;
	/// <summary>
	/// Seconds that one startRepair call keeps the repair running before onBattleLogicFrame calls
	/// stopRepair.
	/// </summary>
	private static readonly float WORK_DURATION = 0.6f;
	private float speed;
	private float speedAcc;
	private float palstance;
	private float palstanceAcc;
	private Transform lookTargetTrans;
	private BattleUnitServlet lookTargetServlet;
	private float startDelay;
	private Vector3 moveTarget;
	/// <summary>
	/// Horizontal offset from the target, picked at random by startRepair; FOLLOWING aims at the
	/// target position plus this offset.
	/// </summary>
	private Vector3 moveTargetOffset;
	private float orbitRadius;
	private float orbitSpeed;
	private float orbitPalstance;
	private Transform m_shadow;
	private AdvanceFixDrone.DroneStatus status;
	private bool working;
	private float workTimer;
	private GameObject repairEffect;
	private GameObject repairBullet;
	private void Start()
	{
	}
	/// <summary>
	/// Hides the drone and puts it in INIT; in INIT, startRepair and stopRepair return at once and
	/// no move branch runs.
	/// </summary>
	public void initDrone(Transform trans)
	{
		this.lookTargetTrans = trans;
		this.status = AdvanceFixDrone.DroneStatus.INIT;
		this.setVisible(false);
	}
	private void OnEnable()
	{
		// The shadow is spawned once and kept as a child, so later enables only reactivate it; it
		// lies flat (90° about X) at shadowRadius forward, scaled by 2.8 × shadowRadius, e.g.
		// radius 1 gives scale 2.8.
		if (this.shadowRadius > 0f)
		{
			if (this.m_shadow == null)
			{
				GameObject original;
				ResourceManager.tryFindPrefab("Shadow", out original);
				this.m_shadow = Game79Spawner.Spawn(original, false).GetComponent<Transform>();
				this.m_shadow.transform.parent = base.transform;
				this.m_shadow.transform.localPosition = new Vector3(0f, 0.15f, this.shadowRadius);
				this.m_shadow.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
				this.m_shadow.transform.localScale = Vector3.one * this.shadowRadius * 2.8f;
			}
			this.m_shadow.gameObject.SetActive(true);
		}
		// Each enable resets the drone to INIT at its current position, so startTakeOff must be
		// called after enabling for the drone to move.
		this.moveTarget = base.transform.position;
		this.status = AdvanceFixDrone.DroneStatus.INIT;
	}
	public override void onBattleLogicFrame()
	{
		base.onBattleLogicFrame();
		float deltaTime = BattleManager.getInstance().getDeltaTime();
		// A lost or dead target ends any running repair before movement is handled.
		if (this.lookTargetServlet == null || this.lookTargetServlet.isDead)
		{
			this.stopRepair();
		}
		if (this.status == AdvanceFixDrone.DroneStatus.TAKE_OFF)
		{
			this.speed = 15f;
			// Take-off waits out startDelay, then flies at a fixed 15 units per second until it is
			// within MIN_MOVE_DISTANCE, and then switches to following.
			if (this.startDelay > 0f)
			{
				this.startDelay -= deltaTime;
			}
			else if (Vector3.Distance(base.transform.position, this.moveTarget) > AdvanceFixDrone.MIN_MOVE_DISTANCE)
			{
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.moveTarget, this.speed * deltaTime);
			}
			else
			{
				this.status = AdvanceFixDrone.DroneStatus.FOLLOWING;
			}
		}
		else if (this.status == AdvanceFixDrone.DroneStatus.FOLLOWING)
		{
			// The follow point keeps the drone's own height, so following only moves it in the
			// horizontal plane; lookTargetTrans must be set by this point.
			this.moveTarget = this.lookTargetTrans.position + this.moveTargetOffset;
			this.moveTarget.y = base.transform.position.y;
			float num = Vector3.Distance(base.transform.position, this.moveTarget);
			if (num > AdvanceFixDrone.MIN_MOVE_DISTANCE)
			{
				// Speed grows with distance and is clamped to 2..30: a 4-unit gap gives 12, a 0.5
				// gap gives 1.5, raised to 2, and a 20 gap gives 60, capped to 30.
				this.speed = num * 3f;
				if (this.speed < 2f)
				{
					this.speed = 2f;
				}
				if (this.speed > 30f)
				{
					this.speed = 30f;
				}
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.moveTarget, this.speed * deltaTime);
			}
		}
		else if (this.status == AdvanceFixDrone.DroneStatus.LANDING)
		{
			this.speed = 30f;
			if (Vector3.Distance(base.transform.position, this.moveTarget) > AdvanceFixDrone.MIN_MOVE_DISTANCE)
			{
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.moveTarget, this.speed * deltaTime);
			}
		}
		// The look point is levelled to the drone's height, so the drone only turns about Y; with
		// no target it faces moveTarget unless it is already there.
		if (this.lookTargetTrans != null)
		{
			Vector3 position = this.lookTargetTrans.position;
			position.y = base.transform.position.y;
			base.transform.LookAt(position);
		}
		else if (base.transform.position != this.moveTarget)
		{
			base.transform.LookAt(this.moveTarget);
		}
		// The repair lasts until workTimer reaches zero; when no timer is running, stopRepair is
		// called every frame and returns at once unless working.
		if (this.workTimer > 0f)
		{
			this.workTimer -= deltaTime;
			if (this.workTimer <= 0f)
			{
				this.stopRepair();
			}
			else if (this.repairBullet != null)
			{
				// The beam is re-aimed each frame at a point one unit above the target; its
				// lengthScale is minus the model-to-point distance over the particle start size,
				// e.g. distance 6 and start size 2 give -3.
				Vector3 vector = this.lookTargetTrans.position + Vector3.up;
				Vector3 a = vector - this.m_model.transform.position;
				this.repairBullet.transform.LookAt(vector);
				ParticleSystem component = this.repairBullet.GetComponent<ParticleSystem>();
				(component.renderer as ParticleSystemRenderer).lengthScale = -a.magnitude / component.startSize;
			}
		}
		else
		{
			this.stopRepair();
		}
	}
	public void startRepair()
	{
		// Returns early while INIT, while a repair is already running (so the timer is not
		// refreshed), with no living target, or when the target's HP is already at its maximum.
		if (this.status == AdvanceFixDrone.DroneStatus.INIT || this.working)
		{
			return;
		}
		if (this.lookTargetServlet == null || this.lookTargetServlet.isDead)
		{
			return;
		}
		if (this.lookTargetServlet.m_hpCurrent >= this.lookTargetServlet.m_hpMax)
		{
			return;
		}
		// A whole-degree angle in 0..359 is turned into radians for a point 9 units from the
		// target; for example 90° gives π/2, so x = 9 and z ≈ 0.
		float num = (float)UnityEngine.Random.Range(0, 360) / 180f * 3.14159274f;
		float num2 = 9f;
		float x = num2 * Mathf.Sin(num);
		float z = num2 * Mathf.Cos(num);
		this.moveTargetOffset = new Vector3(x, 0f, z);
		this.working = true;
		this.workTimer = AdvanceFixDrone.WORK_DURATION;
		// The hit effect is spawned only once per repair, and is parented to the target with a
		// zero local offset so that it moves with the target.
		if (this.m_hitEffect && this.repairEffect == null)
		{
			this.repairEffect = Game79Spawner.Spawn(this.m_hitEffect, this.lookTargetTrans.position, Quaternion.identity, false);
			this.repairEffect.transform.parent = this.lookTargetTrans.transform;
			this.repairEffect.transform.localPosition = Vector3.zero;
		}
		// The beam is spawned only when the drone is within 10 units of the target on the XZ
		// plane; it is parented to the drone and starts at the model's position.
		if (Vector2.Distance(this.getPosition(), this.lookTargetServlet.getPosition()) < 10f && this.m_bullet && this.repairBullet == null)
		{
			Vector3 vector = this.lookTargetTrans.position + Vector3.up;
			Vector3 a = vector - this.m_model.transform.position;
			this.repairBullet = Game79Spawner.Spawn(this.m_bullet, this.m_model.transform.position, Quaternion.identity, false);
			this.repairBullet.transform.parent = base.transform;
			this.repairBullet.transform.LookAt(this.lookTargetTrans.position);
			ParticleSystem component = this.repairBullet.GetComponent<ParticleSystem>();
			component.Play();
			(component.renderer as ParticleSystemRenderer).lengthScale = -a.magnitude / component.startSize;
		}
	}
	public void stopRepair()
	{
		// Does nothing in INIT or when no repair is running; otherwise it returns both effect
		// objects to the spawner and clears the references.
		if (this.status == AdvanceFixDrone.DroneStatus.INIT || !this.working)
		{
			return;
		}
		if (this.repairEffect)
		{
			Game79Spawner.Destroy(this.repairEffect, false);
		}
		if (this.repairBullet)
		{
			Game79Spawner.Destroy(this.repairBullet, false);
		}
		this.repairEffect = null;
		this.repairBullet = null;
		this.working = false;
	}
	public void setTarget(BattleUnitServlet unit)
	{
		// A null unit or the current target is ignored. The drone looks at the unit's model
		// transform, and orbitRadius is the unit radius plus 2; a radius of 1.5 gives 3.5.
		if (unit == null || unit == this.lookTargetServlet)
		{
			return;
		}
		this.lookTargetServlet = unit;
		this.lookTargetTrans = this.lookTargetServlet.unitServlet.m_model.transform;
		this.orbitRadius = this.lookTargetServlet.unitServlet.radius + AdvanceFixDrone.FOLLOW_DISTANCE_P;
	}
	public void startTakeOff(Vector3 firstPoint, float delay)
	{
		this.status = AdvanceFixDrone.DroneStatus.TAKE_OFF;
		this.startDelay = delay;
		this.moveTarget = firstPoint;
		this.setVisible(true);
	}
	private void setVisible(bool vi)
	{
		// Visibility is switched by moving every child renderer, and the model, onto the "unseen"
		// or "unit" layer; nothing is deactivated.
		string text = string.Empty;
		if (!vi)
		{
			text = "unseen";
		}
		else
		{
			text = "unit";
		}
		Renderer[] componentsInChildren = base.GetComponentsInChildren<Renderer>();
		Renderer[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Renderer renderer = array[i];
			renderer.gameObject.layer = LayerMask.NameToLayer(text);
		}
		this.m_model.gameObject.layer = LayerMask.NameToLayer(text);
	}
	public Vector2 getPosition()
	{
		// Projects the position onto the XZ plane, for the range check in startRepair.
		return new Vector2(base.transform.position.x, base.transform.position.z);
	}
}
