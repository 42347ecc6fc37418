/*
 * Soldier unit whose attack clip runs at 5% speed from Awake and is chained with cross-fade
 * queues; idle is suppressed while the attack clip plays.
 */
using UnityEngine;

public class Firebat : SoldierServlet
{
	public bool atkAnimNeverEnd;

	public override void unitActionIdle()
	{
		if (!this.m_animation.IsPlaying(GameConstants.ANI_LABEL_ATTACK))
		{
			base.unitActionIdle();
		}
	}

	protected override void Awake()
	{
		base.Awake();
		this.m_animation[GameConstants.ANI_LABEL_ATTACK].speed = 0.05f;
	}

	public override void unitActionAttack()
	{
		if (this.m_animation != null)
		{
			if (this.m_animation[GameConstants.ANI_LABEL_ATTACK] != null)
			{
				this.m_animation.CrossFade(GameConstants.ANI_LABEL_ATTACK);
				// The queued 5-second cross-fade of the same clip blends the attack into a second
				// run.
				this.m_animation.CrossFadeQueued(GameConstants.ANI_LABEL_ATTACK, 5f);
			}
			if (this.m_animation.GetClip(GameConstants.ANI_LABEL_IDLE) != null)
			{
				// Reached only when an idle clip exists; with atkAnimNeverEnd, two more attack
				// runs are queued instead of a fade to idle.
				if (!this.atkAnimNeverEnd)
				{
					this.m_animation.CrossFadeQueued(GameConstants.ANI_LABEL_IDLE, 5f);
				}
				else
				{
					this.m_animation.CrossFadeQueued(GameConstants.ANI_LABEL_ATTACK, 5f);
					this.m_animation.CrossFadeQueued(GameConstants.ANI_LABEL_ATTACK, 5f);
				}
			}
		}
	}
}
