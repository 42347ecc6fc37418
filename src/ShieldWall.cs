/*
 * A building that spins its spinner about negative Z at 90 degrees per second from Awake until
 * stopAnimation turns the rotation off.
 */
using UnityEngine;

public class ShieldWall : BuildingServlet {

	public Transform spinner;
	public Transform[] lightningPoints;

	bool rotate;

	public override void Update () {
		base.Update ();
		if (spinner != null && rotate) {
			spinner.Rotate(new Vector3(0,0,-Time.deltaTime * 90f));
		}
	}

	public override void stopAnimation(){
		base.stopAnimation ();
		rotate = false;
	}

	protected override void Awake(){
		base.Awake ();
		rotate = true;
	}
}
