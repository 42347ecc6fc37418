/*
 * Mech unit that skips its idle animation while the attack clip is playing.
 */
using UnityEngine;

public class Duxie : MechServlet
{
	public Transform weapon;

	public override void unitActionIdle()
	{
		if (!this.m_animation.IsPlaying(GameConstants.ANI_LABEL_ATTACK))
		{
			base.unitActionIdle();
		}
	}
}
