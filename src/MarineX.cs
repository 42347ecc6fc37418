/*
 * A soldier with its run clip sped up to 1.5 and its attack clip to 2.0, which lets a playing
 * attack finish before idling or restarting.
 */
using UnityEngine;

public class MarineX : SoldierServlet {
	public GameObject muzzleFlashFront;

	protected override void Awake(){
		base.Awake ();
		m_animation [GameConstants.ANI_LABEL_RUN].speed = 1.5f;
		m_animation [GameConstants.ANI_LABEL_ATTACK].speed = 2.0f;
	}

	public override void unitActionIdle(){
		if (!m_animation.IsPlaying (GameConstants.ANI_LABEL_ATTACK))
			base.unitActionIdle ();
	}

	public override void unitActionAttack(){
		// The attack is not restarted while it is playing, so repeated calls each frame do not
		// reset the clip.
		if(m_animation != null && !m_animation.IsPlaying(GameConstants.ANI_LABEL_ATTACK)){
			m_animation.CrossFade(GameConstants.ANI_LABEL_ATTACK);
		}
	}
}
