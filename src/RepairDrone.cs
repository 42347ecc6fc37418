/*
 * A drone that flies between a target unit and its mothership, showing a heal effect and a
 * lightning beam while it repairs. repair sets the target and a hover point above it, and recall
 * clears the target. onBattleLogicFrame then steers toward the current point each battle frame,
 * holds still for one second of battle time after doRepair, clears the effects when that time runs
 * out and keeps the beam aimed at the target. initDrone must run before the first logic frame,
 * because the mothership is read whenever there is no target.
 */
using UnityEngine;

public class RepairDrone : DroneServlet {
	/// <summary>
	/// The unit being repaired, or null while the drone heads back to the mothership.
	/// </summary>
	private BattleUnitServlet target;
	private float repairCD;
	private float repairHP;
	private BattleUnitServlet motherShip;

	private GameObject healEffect;
	private GameObject lightning;

	/// <summary>
	/// Seconds left in the current repair pulse. A positive value pauses movement, and zero or
	/// below makes the next frame clear the effects.
	/// </summary>
	private float repaireTimer;

	private float speed;
	private Vector3 currentTargetPosition;
	/// <summary>
	/// The distance to currentTargetPosition measured on the last logic frame; doRepair reads it,
	/// so its check uses last frame's position.
	/// </summary>
	private float distance;


	/// <summary>
	/// Passes both effects to Game79Spawner.Destroy and nulls the fields, so later truth checks
	/// treat them as gone.
	/// </summary>
	public void clearEffect(){
		if(healEffect)
			Game79Spawner.Destroy(healEffect,false);
		if(lightning)
			Game79Spawner.Destroy(lightning,false);
		healEffect = null;
		lightning = null;
	}

	public void initDrone(BattleUnitServlet motherShip,float repairCD, float repairHP){
		init ();
		this.motherShip = motherShip;
		this.repairCD = repairCD;
		this.repairHP = repairHP;
	}

	/// <summary>
	/// Plays the work clip at double speed; doRepair calls it after starting each repair pulse.
	/// </summary>
	private void unitActionWork(){
		if(m_animation != null){
			m_animation["work"].speed = 2.0f;
			m_animation.CrossFade("work");
		}
	}

	public void doRepair(){
		Vector3 targetP = target.unitServlet.m_model.transform.position + Vector3.up;
		Vector3 towards = targetP - m_model.transform.position;
		// Nothing happens if the drone was more than 3 units from its hover point on the last
		// frame: the timer and effects are left as they are.
		if(distance > 3)
			return;
		if(m_hitEffect){
			healEffect = Game79Spawner.Spawn(m_hitEffect, targetP,Quaternion.identity,false);
			// Parenting to the target's model and zeroing the local position makes the heal effect
			// follow the target, which replaces the spawn point.
			healEffect.transform.parent = target.unitServlet.m_model.transform;
			healEffect.transform.localPosition = Vector3.zero;
		}
		if(m_bullet){
			lightning = Game79Spawner.Spawn(m_bullet,m_model.transform.position ,Quaternion.identity,false);
			lightning.transform.LookAt (targetP);

			ParticleSystem bulletParticle = lightning.GetComponent<ParticleSystem>();
			bulletParticle.Play();
			//计算lightning长度并赋值
			ParticleSystemRenderer bulletRenderer = bulletParticle.renderer as ParticleSystemRenderer;
			// The length scale is the negated distance divided by the particle start size, so a
			// distance of 6 with start size 2 gives -3.
			bulletRenderer.lengthScale = -towards.magnitude / bulletParticle.startSize;
		}
		// Pauses movement for one second of battle time, and keeps the effects alive until the
		// timer runs out.
		repaireTimer = 1;

		unitActionWork (); 
	}

	/// <summary>
	/// Re-aims and re-stretches the beam with the same formula as doRepair, so it tracks the target
	/// as both units move.
	/// </summary>
	private void refreshPosition(){
		if (lightning && target != null) {
			Vector3 targetP = target.unitServlet.m_model.transform.position + Vector3.up;
			Vector3 towards = targetP - m_model.transform.position;
			lightning.transform.LookAt (targetP);
			
			ParticleSystem bulletParticle = lightning.GetComponent<ParticleSystem>();
			//计算lightning长度并赋值
			ParticleSystemRenderer bulletRenderer = bulletParticle.renderer as ParticleSystemRenderer;
			bulletRenderer.lengthScale = -towards.magnitude / bulletParticle.startSize;
		}
	}

	/// <summary>
	/// Only a new target resets speed and picks a hover point 2 units above the target's height;
	/// passing the same target again changes nothing.
	/// </summary>
	public void repair(BattleUnitServlet target){
		if(this.target != target){
			this.target = target;
			speed = 10f;
			currentTargetPosition = target.unitServlet.m_model.transform.position + Vector3.up * (target.unitServlet.height + 2);
		}
	}
	/// <summary>
	/// With no target, the next logic frame heads for the mothership model.
	/// </summary>
	public void recall(){
		target = null;
		speed = 10f;
	}

	public override void onBattleLogicFrame(){
		// This runs on every frame the timer is at or below zero; once both fields are null it
		// does nothing.
		if(repaireTimer <= 0){
			clearEffect();
		}
		repaireTimer -= BattleManager.getInstance().getDeltaTime();
		if(target != null){
			// Having a target restores full scale, which undoes the zero scale set on arrival at
			// the mothership.
			transform.localScale = Vector3.one;
		}else{
			// With no target, the drone chases the mothership model's position each frame, with no
			// height offset.
			currentTargetPosition = motherShip.unitServlet.m_model.transform.position; 
		}
		Vector3 towards = currentTargetPosition - transform.position;
		distance = towards.magnitude;
		
		if(distance > 0.1f){
			// The drone turns and moves only while no repair pulse is active.
			if(repaireTimer <= 0){

				Quaternion rota = Quaternion.LookRotation(towards);
				// Turns toward the point by at most 800 degrees per second of battle time.
				transform.rotation = Quaternion.RotateTowards(transform.rotation, rota, 800f * BattleManager.getInstance().getDeltaTime());

				// Speed is twice the distance, clamped to the range 2 to 12: 3 units away gives 6,
				// 0.5 gives 2 and 10 gives 12.
				speed = distance * 2;
				if(speed < 2f)
					speed = 2f;
				if(speed > 12f)
					speed = 12f;

				// Moves along its current facing rather than straight at the point, so the path
				// curves while the drone is still turning.
				transform.position += transform.forward * speed * BattleManager.getInstance().getDeltaTime();
			}
		}else{
			if(target != null){
				// On reaching a hover point, the drone picks a new random point within the
				// target's radius on X and Z, 2 units above its height, so it keeps circling. With
				// radius 1.5 the offsets range from -1.5 to 1.5.
				currentTargetPosition = target.unitServlet.m_model.transform.position + new Vector3(Random.value * target.unitServlet.radius * 2 - target.unitServlet.radius ,target.unitServlet.height + 2,Random.value * target.unitServlet.radius * 2 - target.unitServlet.radius);
			}else{
				// Arriving at the mothership hides the drone with a zero scale until a target is
				// set.
				transform.localScale = Vector3.zero;
			}
		}
		refreshPosition();
		// Bobs the model 0.2 units up and down on a two-second sine cycle, timed by real time
		// rather than battle time.
		m_model.transform.localPosition = new Vector3(0,Mathf.Sin(Time.time * Mathf.PI) * 0.2f,0);
	}
}
