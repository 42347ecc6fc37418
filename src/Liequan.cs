/*
 * Idle leaves a playing attack animation running instead of cutting it off for the inherited idle.
 */
using UnityEngine;

public class Liequan : MechServlet {

	public override void unitActionIdle(){
		if (!m_animation.IsPlaying(GameConstants.ANI_LABEL_ATTACK))
			base.unitActionIdle ();
	}
}
