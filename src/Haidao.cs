/*
 * Mech unit spinning its left and right propellers about local Y, adding 40 degrees per rendered
 * frame; each propeller is optional and skipped when unassigned, and its X and Z angles are kept.
 */
using UnityEngine;

public class Haidao : MechServlet
{
	public Transform m_leftPropeller;

	public Transform m_rightPropeller;

	private float propellerRotate;

	public override void Update()
	{
		base.Update();
		this.propellerRotate += 40f;
		if (this.m_leftPropeller)
		{
			Vector3 eulerAngles = this.m_leftPropeller.localRotation.eulerAngles;
			this.m_leftPropeller.localRotation = Quaternion.Euler(new Vector3(eulerAngles.x, this.propellerRotate, eulerAngles.z));
		}
		if (this.m_rightPropeller)
		{
			Vector3 eulerAngles2 = this.m_rightPropeller.localRotation.eulerAngles;
			this.m_rightPropeller.localRotation = Quaternion.Euler(new Vector3(eulerAngles2.x, this.propellerRotate, eulerAngles2.z));
		}
	}
}
