/*
 * A building that, when it wakes, plays its model's open clip at speed 1000, which reaches the
 * clip's end almost at once.
 */
using UnityEngine;

public class MechGarrison : BuildingServlet {
	protected override void Awake(){
		base.Awake ();

		if (m_model.animation.GetClip ("open") != null) {
			m_model.animation ["open"].speed = 1000;
			m_model.animation.Play("open");
		}
	} 
}
