/*
 * A mech with one footstep stepper that running starts and that both idle and attack stop; idle
 * also leaves a playing attack clip running.
 */
using UnityEngine;

public class ThorX : MechServlet {

	public GameObject m_skillPartical;
	public GameObject m_skillHitPartical;
	public GameObject m_fire;
	public GameObject m_firePoint1;
	public GameObject m_firePoint2;

	public Stepper stepper;

	public override void unitActionIdle(){
		if (!m_animation.IsPlaying (GameConstants.ANI_LABEL_ATTACK))
			base.unitActionIdle ();
		stepper.stop ();
	}
	public override void unitActionRun(bool forward = true){
		base.unitActionRun (forward);
		stepper.start ();
	}

	public override void unitActionAttack(){
		base.unitActionAttack ();
		stepper.stop ();
	}
}
