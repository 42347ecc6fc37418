/*
 * A building whose attack plays the attack clip only when the animation component and that clip
 * both exist.
 */
using UnityEngine;

public class Liudanta : BuildingServlet {

	public override void unitActionAttack(){
		if (m_animation != null && m_animation [GameConstants.ANI_LABEL_ATTACK] != null) {
			m_animation.Play(GameConstants.ANI_LABEL_ATTACK);
		}
	}
}
