/*
 * Damage effect that spins its host's model about local Y at 180 degrees per battle second while
 * it is available, the host is alive, and damage value and rate are positive.
 */
using UnityEngine;

public class TractorEffect : BattleEffectWithDamage
{
	public override void logicFrame()
	{
		base.logicFrame();
		if (this.isAvailable() && this.bus.m_hpCurrent > 0f && this.damageValue > 0f && this.damageRate > 0f)
		{
			this.bus.unitServlet.m_model.transform.Rotate(0f, 180f * BattleManager.getInstance().getDeltaTime(), 0f, Space.Self);
		}
	}
}
