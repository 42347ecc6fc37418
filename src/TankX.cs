/*
 * A tank mech whose turret has its own gun animation, played alongside the body's. Awake picks one
 * of two clip-name sets depending on whether the object name contains "0". nextPose cycles both
 * animations through the two pose clips every 10 units of pose time. Attack chooses its clip from
 * status and the same name test, and idle does nothing.
 */
using UnityEngine;

public class TankX : MechServlet{
	public GameObject m_seigeHitEffect;
	public AudioClip m_seigeAudio;	// 变形里爆炸音效
	public AudioClip m_normalAudio;	// 正常爆炸音效

	public GameObject m_seigeChargeEffect;

	public Animation gunAnimation;

	/// <summary>
	/// Holds one of the four STATUS constants. Only NORMAL and SEIGE lead to an attack clip, so no
	/// attack plays while the tank is changing mode.
	/// </summary>
	public int status;
	public static readonly int STATUS_NORMAL = 0;
	public static readonly int STATUS_SEIGE = 1;
	public static readonly int STATUS_CHANGING_SEIGE = 2;
	public static readonly int STATUS_CHANGING_NORMAL = 3;
	
	protected override void Awake(){
		base.Awake ();
		if(m_turretTransform)
			gunAnimation = m_turretTransform.GetComponentInChildren<Animation> ();
		if (gameObject.name.Contains ("0")) {
			poseList = new string[]{"bianxing_open", "bianxing_close"};
		} else {
			poseList = new string[]{"bianxing1", "bianxing2"};
		}
		
	}

	protected override void nextPose(){
		// Only the body animation is checked for the clip before both animations are told to play
		// it.
		if (m_animation.GetClip (poseList [currentPose]) != null) {
			m_animation.Play (poseList [currentPose]);
			
			gunAnimation.Play(poseList[currentPose]);
		}
		
		// Wraps to 0 after the last pose, so with two poses the order runs open, close, open and
		// so on.
		currentPose ++;
		if (currentPose == poseList.Length) {
			currentPose = 0;
		}
		
		nextPoseTime = 10f;
	}
	
	public override void unitActionAttack(){
		if (status == STATUS_NORMAL) {		// 只有坦克
			gunAnimation.Play("attack1");
			m_animation.Play("attack1");
		} else if (status == STATUS_SEIGE) {	// 只有坦克
			if (gameObject.name.Contains ("0")) {
				gunAnimation.Play ("bianxing_attack2");
				m_animation.Play ("bianxing_attack2");
			} else {
				gunAnimation.Play ("attack2");
				m_animation.Play ("attack2");
			}
		}
	}

	public override void unitActionIdle(){

	}

	public override void unitActionRun(bool forward = true) {
		base.unitActionRun (forward);
		if(gunAnimation != null && gunAnimation[GameConstants.ANI_LABEL_RUN] != null){
			gunAnimation.CrossFade(GameConstants.ANI_LABEL_RUN);
		}
	}
}
