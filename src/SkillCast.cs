/*
 * Hand-steps a cast effect's particles using RealTime, frozen while BattleManager.pauseSkillCast
 * is set. cast() restarts it with a spin of 140 that loses 280 per second, so spinning stops after
 * 0.5 s, about 35 degrees in.
 */
using UnityEngine;

public class SkillCast : MonoBehaviour
{
	public float castTime;

	private float rotationY;

	private float rotationSpeed;

	public ParticleSystem particle;

	private void Start()
	{
	}

	private void Update()
	{
		float deltaTime = (!BattleManager.pauseSkillCast) ? RealTime.deltaTime : 0f;
		if (this.rotationSpeed > 0f)
		{
			this.rotationSpeed -= 280f * deltaTime;
			this.rotationY += this.rotationSpeed * deltaTime;
			this.particle.transform.localRotation = Quaternion.Euler(0f, 0f, this.rotationY);
		}
		this.particle.Simulate(deltaTime, true, false);
		this.castTime += deltaTime;
	}

	public void cast()
	{
		this.particle.randomSeed = (uint)Time.time * 1000u;
		this.particle.Play(true);
		this.rotationSpeed = 140f;
		this.rotationY = 0f;
		this.castTime = 0f;
	}
}
