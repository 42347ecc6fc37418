/*
 * A mech that starts both footstep steppers when running and stops them on idle. While the laser
 * skill runs (from startLaserSkill until endLaserSkill), idle leaves the skill clips playing.
 */
using UnityEngine;

public class Liulangzhe : MechServlet {

	public Stepper stepperF;
	public Stepper stepperB;

	private bool skilling;

	public override void unitActionIdle(){
		if (!m_animation.IsPlaying (GameConstants.ANI_LABEL_ATTACK) && !skilling)
			base.unitActionIdle ();
		stepperF.stop ();
		stepperB.stop ();
	}

	public override void unitActionRun(bool forward = true){
		base.unitActionRun (forward);
		stepperF.start ();
		stepperB.start ();
	}

	public void startLaserSkill(){
		m_animation.Play ("skill_start");
		m_animation.PlayQueued ("skill_fire");
		skilling = true;
	}
	public void endLaserSkill(){
		m_animation.Play ("skill_end");
		m_animation.PlayQueued (GameConstants.ANI_LABEL_IDLE);
		skilling = false;
	}
}
