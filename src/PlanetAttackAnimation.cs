/*
 * Plays a one-shot laser strike with the main camera turned off. Step 0 waits 1 second, then
 * starts the laser. Step 1 stretches the laser and shakes this camera between seconds 2 and 3.
 * After second 3, the object destroys itself and the main camera is turned back on.
 */
using UnityEngine;

public class PlanetAttackAnimation : MonoBehaviour {
	public Transform camera;
	public ParticleSystem laser;
	int step;
	float timer;
	float cameraShake;
	void Start () {
		laser.Stop();

		timer = 0;
		step = 0;
		GameRoot.mainCamera.enabled = false;
	}

	void nextStep(){
		step++;
		timer = 0;
	}
		
	void Update () {
		timer += RealTime.deltaTime;
		if(step == 0){
			if(timer > 1) {
				nextStep();
				laser.Play();
				((ParticleSystemRenderer)laser.renderer).lengthScale = 0;
			}
		}else if(step == 1){
			if(timer>2 && timer<3){
				((ParticleSystemRenderer)laser.renderer).lengthScale = -(timer-2)*800;
				cameraShake = 0.7f*(3-timer);
			}else if(timer>3){
				step = -1;
			}
			// Advances the particles by hand with the same delta that drives timer.
			laser.Simulate (RealTime.deltaTime, true, false);
		}else if(step == -1){
			Destroy(gameObject);
			GameRoot.mainCamera.enabled = true;
		}
		if(cameraShake>0){
			// The same sine offset is applied on all three axes, scaled by the shake amount.
			camera.transform.localPosition = Vector3.one*Mathf.Sin((timer-2)*12*Mathf.PI)*cameraShake;
		}
	}
}
