using UnityEngine;

public class LightningRotation : MonoBehaviour
{

    ParticleSystem ps;

	// Use this for initialization
	void Start () {
        ps = this.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {

        Debug.Log(ps.startRotation);
        // Half a turn past the object's yaw; yaw 90 gives 270 degrees, set in radians.
        ps.startRotation = (transform.rotation.eulerAngles.y + 180) * Mathf.Deg2Rad;
        Debug.Log(transform.rotation.eulerAngles.y + " " + ps.startRotation);
    }
}
