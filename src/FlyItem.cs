/*
 * Flies a projectile at a unit and applies damage when it arrives, runs out its life time or
 * enters a shield. init aims at the target's mid-height point and sets the remaining travel
 * distance from it. It then registers the item for battle logic frames. Each frame, the loop
 * advances the item until hitTarget runs once. hitTarget then fires the callbacks and splash, and
 * the loop destroys the item after its destroy delay. OnEnable caches the transform, resets the
 * state and calls ShowUp; hitTarget calls ClearUp.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyItem : MonoBehaviour, BattleLogicFrameInterface
{
	public delegate void OnHit();
	public delegate void OnHitTarget(BattleUnitServlet unit, bool splash);
	private float m_speed = 10f;
	private float m_lifeTime = 0.5f;
	private float m_dist = 10000f;
	private float m_destoryDelay;
	private float m_accSpeed;
	private float m_shakeCamera;
	private float m_delay;
	private GameObject m_hitEffect;
	private DamageStruct ds;
	private Transform m_tr;
	public FlyItem.OnHit f_onHit;
	public FlyItem.OnHitTarget f_onHitTarget;
	private float timer;
	private Vector3 m_offset;
	private bool hit;
	public BattleUnitServlet m_source
	{
		get;
		private set;
	}
	public BattleUnitServlet m_target
	{
		get;
		private set;
	}
	private void OnEnable()
	{
		this.m_tr = base.transform;
		this.timer = 0f;
		this.hit = false;
		this.ShowUp();
	}
	public void init(BattleUnitServlet source, BattleUnitServlet target, FlyItemAttrStruct fas, DamageStruct ds, Vector3 offset = default(Vector3))
	{
		this.m_source = source;
		this.m_target = target;
		this.m_speed = fas.speed;
		this.m_accSpeed = fas.accSpeed;
		this.m_lifeTime = fas.lifeTime;
		this.m_delay = fas.startDelay;
		this.m_destoryDelay = fas.destoryDelay;
		this.m_hitEffect = fas.hitEffect;
		this.m_shakeCamera = fas.hitShake;
		this.m_offset = offset;
		this.ds = ds;
		this.timer = 0f;
		// init uses the transform cached in OnEnable, so the item must be enabled before this is
		// called.
		this.m_tr.LookAt(this.targetPoint + this.m_offset);
		// Travel stops short of the centre by the target's radius, fully with a shield and 70%
		// without: a distance of 12 and radius 2 with no shield give 10.6.
		this.m_dist = Vector3.Distance(base.transform.position, this.targetPoint) - target.unitServlet.radius * (target.hasShield() ? 1f : 0.7f);
		BattleManager.getInstance().addBattleLogicFrameUnit(this);
	}
	public void init(BattleUnitServlet source, BattleUnitServlet target, FlyItemAttrStruct fas, Vector3 offset = default(Vector3))
	{
		// This overload passes a DamageStruct set up with easyInit(0f).
		DamageStruct damageStruct = default(DamageStruct);
		damageStruct.easyInit(0f);
		this.init(source, target, fas, damageStruct, offset);
	}
	protected virtual void ClearUp()
	{
	}
	protected virtual void ShowUp()
	{
	}
	public virtual void onBattleLogicFrame()
	{
		// While the start delay runs, the item is scaled to zero; the scale goes back to one on
		// the first normal move step.
		if (this.m_delay > 0f)
		{
			this.m_delay -= BattleManager.getInstance().getDeltaTime();
			base.transform.localScale = Vector3.zero;
		}
		else
		{
			this.timer += BattleManager.getInstance().getDeltaTime();
			// After a hit, f_onHit is called every frame until the destroy delay drops below zero.
			if (this.hit)
			{
				if (this.f_onHit != null)
				{
					this.f_onHit();
				}
				this.m_destoryDelay -= BattleManager.getInstance().getDeltaTime();
				if (this.m_destoryDelay < 0f)
				{
					Game79Spawner.Destroy(base.gameObject, false);
				}
			}
			else if (this.m_target != null)
			{
				// Speed is raised before the step, and the step is clamped to the remaining
				// distance, so a step that reaches the end leaves m_dist at 0 and the hit happens
				// on the next frame.
				this.m_speed += this.m_accSpeed * BattleManager.getInstance().getDeltaTime();
				float num = this.m_speed * BattleManager.getInstance().getDeltaTime();
				if (num > this.m_dist)
				{
					num = this.m_dist;
				}
				BLFIShield bLFIShield;
				Vector3 vector;
				// When the step enters an enemy shield, the shield takes the damage and the item
				// snaps to the entry point; the target gets no beAttacked call in this case.
				if (BattleManager.getInstance().checkEnterShield(this.m_tr, num, this.m_target.getTeamFaction(), out bLFIShield, out vector))
				{
					this.hitTarget();
					bLFIShield.onHit(vector, this.ds);
					this.m_tr.position = vector;
				}
				else if (this.timer >= this.m_lifeTime)
				{
					this.hitTarget();
					if (this.m_target)
					{
						// The source unit's position is passed as the attack origin, so the source
						// must still exist when the item lands.
						this.m_target.beAttacked(this.ds, this.m_source.transform.position);
					}
				}
				else if (this.m_dist <= 0f)
				{
					this.hitTarget();
					if (this.m_target)
					{
						this.m_target.beAttacked(this.ds, this.m_source.transform.position);
					}
				}
				else
				{
					this.m_dist -= num;
					this.m_tr.position += this.m_tr.forward * num;
					this.m_tr.localScale = Vector3.one;
				}
			}
			else
			{
				// When the target is gone, hitTarget only marks the hit and calls ClearUp, and its
				// effects are skipped.
				this.hitTarget();
			}
		}
	}
	private void hitTarget()
	{
		this.hit = true;
		this.ClearUp();
		if (this.m_target != null)
		{
			if (this.m_shakeCamera > 0f)
			{
				BattleManager.getInstance().shakeCamera(this.m_shakeCamera);
			}
			// The hit effect is spawned only at performance levels up to MEDIUM, turned to face
			// back along the flight path.
			if (this.m_hitEffect && BattleManager.getInstance().getPerformenceLevel() <= PerformenceLevel.MEDIUM)
			{
				Game79Spawner.Spawn(this.m_hitEffect, base.transform.position, Quaternion.LookRotation(-base.transform.forward), false);
			}
			if (this.f_onHitTarget != null)
			{
				this.f_onHitTarget(this.m_target, false);
				// Splash goes to units of the target's faction within splashRange of the impact
				// point on the XZ plane, filtered by attack type; the main target is excluded
				// because it was already called with splash false.
				if (this.ds.splashRange > 0f)
				{
					Vector2 pn = new Vector2(this.m_tr.transform.position.x, this.m_tr.transform.position.z);
					List<BattleUnitServlet> unitsInRange = BattleManager.getInstance().getUnitsInRange(this.m_target.getTeamFaction(), pn, this.ds.splashRange, UnitCatagory.NONE, AttackType.BOTH);
					foreach (BattleUnitServlet current in unitsInRange)
					{
						if (current.meetAttackType(this.ds.attackType))
						{
							if (!(current == this.m_target))
							{
								this.f_onHitTarget(current, true);
							}
						}
					}
				}
			}
		}
	}
	public Vector3 targetPoint
	{
		get
		{
			if (this.m_target != null)
			{
				// The target point is the target model's position raised by half the unit height;
				// with no target it is the origin.
				return this.m_target.unitServlet.m_model.transform.position + new Vector3(0f, this.m_target.unitServlet.height / 2f, 0f);
			}
			return Vector3.zero;
		}
	}
}
