/*
 * A weapon whose only pose is the work clip; stopPose clears the pose flag without playing any
 * clip.
 */
using UnityEngine;

public class SuperMechDroneServlet : WeaponServlet {
	
	protected override void Awake(){
		base.Awake ();

		poseList = new string[]{"work"};
	}
	
	protected override void nextPose(){
		
		if (!m_animation.IsPlaying ("work")) {
			m_animation.Play ("work");
		}
		
		nextPoseTime = 50f;
	}
	
	public override void stopPose(){
		playingPose = false;
		
		nextPoseTime = 0	;
	}
}
