/*
 * Idles a child model: it spins 45 degrees a second about y and bobs 0.5 up and down on a
 * four-second sine, with the particle following it; stopMove snaps it back to rest.
 */
using UnityEngine;

public class BlueprintFrame : MonoBehaviour {
	float timeOffest;
	public bool stopMove = false;

	public ParticleSystem particle;
	public GameObject model;
	public Vector3 flyTarget;
	// Use this for initialization
	void Start () {
		// A random phase of up to two seconds keeps frames from bobbing in step.
		timeOffest = Random.value*2;
	}
	
	// Update is called once per frame
	void Update () {
		if(model != null){
			if(!stopMove){
				model.transform.localRotation = model.transform.localRotation*Quaternion.Euler(0, 45*Time.deltaTime , 0);
				model.transform.localPosition = new Vector3(0 , 0.5f * Mathf.Sin((Time.time+timeOffest)*Mathf.PI/2) , 0);
			} else {
				model.transform.localRotation = Quaternion.identity;
				model.transform.localPosition = Vector3.zero;
			}
			particle.transform.localPosition = model.transform.localPosition;
		}
	}
}
