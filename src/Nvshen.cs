/*
 * A mech that cross-fades into its attack clip and overrides idle and run with empty bodies, so
 * those two states start no clips.
 */
using UnityEngine;

public class Nvshen : MechServlet {

	// Update is called once per frame
	public override void Update () {
		base.Update ();
	}

	public override void unitActionAttack(){
		if(m_animation != null){
			m_animation.CrossFade(GameConstants.ANI_LABEL_ATTACK);
		}
	}

	public override void unitActionIdle(){
	}

	public override void unitActionRun(bool forward = true) {
	}
}
