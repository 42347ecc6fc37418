/*
 * Emits footstep particles from alternating sides while running. start places the emitter
 * footOffset to one side and sets one particle per stepLength seconds. Update then mirrors the
 * emitter's X position and the extra rotation every stepLength. stop turns emission off and resets
 * the timer.
 */
using UnityEngine;

public class Stepper : MonoBehaviour {

	public float stepLength = 1;
	public float footOffset = 1;
	public ParticleSystem footstep;
	public bool leftFirst;

	public float startRotation;

	private bool running;

	private float changeFootTimer;

	public void start(){
		if(running)
			return;

		Vector3 pos = footstep.transform.localPosition;
		pos.x = footOffset;
		if(leftFirst)
			pos.x = -pos.x;
		footstep.transform.localPosition = pos;

		footstep.emissionRate = 1 / stepLength;
		footstep.enableEmission = true;
		// The timer starts full, so the first Update swaps sides at once: with leftFirst false the
		// emitter begins at footOffset and moves to -footOffset on the first frame.
		changeFootTimer = stepLength;
		running = true;
	}

	public void stop(){
		footstep.enableEmission = false;
		running = false;
		changeFootTimer = 0;
	}

	void Update () {
		if(!running)
			return;

		float deltaTime = Time.deltaTime;

		changeFootTimer += deltaTime;

		if(changeFootTimer >= stepLength){
			changeFootTimer = 0;
			Vector3 pos = footstep.transform.localPosition;
			pos.x = -pos.x;
			footstep.transform.localPosition = pos;

			startRotation = -startRotation;
			// The particle start rotation is in radians, so the object's heading is converted from
			// degrees before the alternating offset is added.
			footstep.startRotation = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
			footstep.startRotation += startRotation;
		}
	}
}
