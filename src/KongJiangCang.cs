/*
 * Moves one pod once init is called: it drifts along hDirection while hSpeed decays, then flies
 * along world +z with rising speed, playing the energy effect and, past z 6700, the fire effect.
 * stop halts all movement.
 */
using UnityEngine;

public class KongJiangCang : MonoBehaviour{
	
	public ParticleSystem fire;
	public ParticleSystem energy;
	
	private float hSpeedAcc = 30f;
	private float fSpeedAcc = 800f;

	private float maxSpeed = 1400;
		
	private Vector3 hDirection;
	private float hSpeed;
	private float fSpeed;
	
	private bool inited;
	
	void Start () {
		
	}
	
	public void init (Vector3 hDirection, float hSpeed){
		this.hDirection = hDirection;
		this.hSpeed = hSpeed;
		fSpeed = 30f;
		inited = true;
	}
	
	public void stop () {
		inited = false;
	}
	
	
	void Update () {
		if(inited){
			if(hSpeed > 0){
				hSpeed -= hSpeedAcc * Time.deltaTime;
				transform.position += hDirection * hSpeed * Time.deltaTime;
			}
			
			// This is not an else, so the frame that brings hSpeed to zero or below also starts
			// the forward phase. With hSpeed 70, the drift lasts about 70/30 ≈ 2.3 s.
			if(hSpeed <= 0){
				startEnergy();
				fSpeed += fSpeedAcc * Time.deltaTime;
				
				if(fSpeed > maxSpeed)
				fSpeed = maxSpeed;
				
				transform.position += Vector3.forward * fSpeed * Time.deltaTime;
				if(transform.position.z > 6700){
					startFire();
				}
			}
		}
	}
	
	private void startEnergy (){
		if(energy.isStopped){
			energy.Play();
		}
	}
	
	private void startFire (){
		if(fire.isStopped){
			fire.Play();
		}
	}

	

}
