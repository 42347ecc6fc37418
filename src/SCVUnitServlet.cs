/*
 * A unit carrying a crystal object; its work action cross-fades to the work clip at double speed.
 */
using UnityEngine;

public class SCVUnitServlet : UnitServlet {
	public GameObject crystal;

	public void unitActionWork(){
		if (m_animation != null) {
			m_animation ["work"].speed = 2;
			m_animation.CrossFade("work");
		}
	}
}
