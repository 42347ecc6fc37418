/*
 * Runs a guided missile held at ground level that applies its hit as splash only.
 * onBattleLogicFrame runs the GuidedMissile frame and then sets the height to zero. hitTarget
 * shakes the camera and spawns the hit effect at the target's position. It then passes the units
 * in splash range to f_onHitTarget, but not the target itself.
 */
using System.Collections.Generic;
using UnityEngine;
public class GroundGuidedMissile : GuidedMissile
{
	private void Start()
	{
	}
	private void Update()
	{
	}
	/// <summary>
	/// Declared with new, so it hides the base method rather than overriding it; it runs only when
	/// called through a GroundGuidedMissile reference.
	/// </summary>
	public new void onBattleLogicFrame()
	{
		base.onBattleLogicFrame();
		this.transform.position = new Vector3(this.transform.position.x, 0f, this.transform.position.z);
	}
	protected override void hitTarget()
	{
		this.hit = true;
		this.ClearUp();
		if (this.m_target != null)
		{
			if (this.m_shakeCamera > 0f)
			{
				BattleManager.getInstance().shakeCamera(this.m_shakeCamera);
			}
			if (this.m_hitEffect && this.m_target != null)
			{
				// The effect is placed at the target's own position with no rotation, with no
				// performance-level check.
				Game79Spawner.Spawn(this.m_hitEffect, this.m_target.transform.position, Quaternion.identity, false);
			}
			// Only splash units get f_onHitTarget, each with splash true; the main target is
			// skipped, and nothing is sent when splashRange is zero.
			if (this.ds.splashRange > 0f && this.f_onHitTarget != null)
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
