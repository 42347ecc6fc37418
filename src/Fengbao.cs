/*
 * Mech unit that spins its propeller transforms about local Y, adding 40 degrees per rendered
 * frame so spin speed follows frame rate, while keeping each transform's X and Z angles.
 */
using UnityEngine;

public class Fengbao : MechServlet
{
	public Transform[] propeller;

	public GameObject drone;

	private float propellerRotate;

	public override void Update()
	{
		base.Update();
		this.propellerRotate += 40f;
		foreach (Transform transform in this.propeller)
		{
			Vector3 eulerAngles = transform.localRotation.eulerAngles;
			transform.localRotation = Quaternion.Euler(new Vector3(eulerAngles.x, this.propellerRotate, eulerAngles.z));
		}
	}
}
