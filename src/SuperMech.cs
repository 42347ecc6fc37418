/*
 * A mech whose track animation (mechBed) and turret base animation are driven apart from its main
 * animation. Deploy and pack play the turret base's open or close clip, stop the tracks and set
 * deployed. Run plays the track run clip in reverse, and idle stops the tracks. Pose steps play
 * open or close on the main animation.
 */
using UnityEngine;

public class SuperMech : MechServlet {

	public Animation mechBed;
	public Animation mainTurretBase;

	public bool deployed{get;private set;}

	private void Start(){
		deployed = false;
	}

	protected override void nextPose(){
		if (!m_animation.IsPlaying ("open")) {
			m_animation.Play ("open");
		}
		
		nextPoseTime = 50f;
	}

	public override void stopPose(){
		if (!m_animation.IsPlaying ("close")) {
			m_animation.Play ("close");
		}
		playingPose = false;
		
		nextPoseTime = 0;
	}

	public void unitActionDeploy(){
		deployed = true;
		mainTurretBase.Play ("open");
		mechBed.Stop ();
	}

	public void unitActionPack(){
		deployed = false;
		mainTurretBase.Play ("close");
		mechBed.Stop ();
	}

	public override void unitActionAttack(){}

	public override void unitActionRun(bool forward = true){
		//新tank会走backwards，因此不需要旋转代码
		mechBed ["run"].speed = -1	;
		mechBed.Play("run");
	}
	public override void unitActionIdle(){
		if(mechBed.isPlaying){
			mechBed.Stop();
		}
	}
}
