/*
 * A weapon whose pose step plays open unless it is already playing, and whose stopPose plays close
 * and clears playingPose.
 */
using UnityEngine;

public class SuperMechMissileServlet : WeaponServlet {

	protected override void Awake(){
		base.Awake ();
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
}
