/*
 * A mech that turns its two propellers a further 30 degrees on every rendered frame, after the
 * inherited update.
 */
using UnityEngine;

public class Shayu : MechServlet {

	public Transform m_leftPropeller;
	public Transform m_rightPropeller;
	private float propellerRotate;
	public override void Update(){
		base.Update ();
		propellerRotate += 30;
		if(m_leftPropeller){
			Vector3 ln = m_leftPropeller.localRotation.eulerAngles;
			// The left propeller spins about its local X axis and the right one about Z, and each
			// keeps its other two Euler angles.
			m_leftPropeller.localRotation = Quaternion.Euler(new Vector3(propellerRotate,ln.y,ln.z));
		}
		if(m_rightPropeller){
			Vector3 rn = m_rightPropeller.localRotation.eulerAngles;
			m_rightPropeller.localRotation = Quaternion.Euler(new Vector3(rn.x,rn.y,propellerRotate));
		}
	}
}
