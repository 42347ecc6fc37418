/*
 * A mech whose attack cross-fades to the skill clip and whose rest action cross-fades to rest,
 * each queuing idle afterwards when an idle clip exists. Idle is skipped while skill or rest is
 * playing, so neither gets cut short.
 */
using UnityEngine;

public class TortoiseMech : MechServlet {

	public ParticleEmitter smoke;
	public Transform laserPoint;

	public override void unitActionAttack(){
		if(m_animation != null){
			m_animation.CrossFade(GameConstants.ANI_LABEL_SKILL);
			if(m_animation.GetClip(GameConstants.ANI_LABEL_IDLE) != null)
				m_animation.PlayQueued(GameConstants.ANI_LABEL_IDLE);
		}
	}

	public override void unitActionIdle(){
		if(!m_animation.IsPlaying(GameConstants.ANI_LABEL_SKILL) && !m_animation.IsPlaying("rest"))
			base.unitActionIdle();
	}

	public void unitActionRest(){
		if(m_animation != null){
			m_animation.CrossFade("rest");
			if(m_animation.GetClip(GameConstants.ANI_LABEL_IDLE) != null)
				m_animation.PlayQueued(GameConstants.ANI_LABEL_IDLE);
		}
	}
}
