/*
 * Spins a mech's two optional propellers. A shared angle rises by 30 degrees on each Update call
 * and is written as each propeller's z rotation, keeping x and y, so the spin speed follows the
 * frame rate.
 */
using UnityEngine;

public class BansheeX : MechServlet
{
    public Transform m_leftPropeller;
    public Transform m_rightPropeller;
    private float propellerRotate = 0;
    public override void Update()
    {
        base.Update();
        propellerRotate += 30;

        if (m_leftPropeller)
        {
            Vector3 angerl = m_leftPropeller.rotation.eulerAngles;
            m_leftPropeller.rotation = Quaternion.Euler(new Vector3(angerl.x, angerl.y, propellerRotate));
        }


        if (m_rightPropeller)
        {
            Vector3 angerl = m_rightPropeller.rotation.eulerAngles;
            m_rightPropeller.rotation = Quaternion.Euler(new Vector3(angerl.x, angerl.y, propellerRotate));
        }
    }

}
