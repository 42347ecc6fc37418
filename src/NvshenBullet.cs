/*
 * Shows and hides the bullet's look through GuidedMissile's ClearUp and ShowUp hooks. ClearUp
 * turns off the head renderer and stops every ParticleSystem under the bullet. ShowUp turns the
 * head renderer back on and plays those particle systems again.
 */
using UnityEngine;

public class NvshenBullet : GuidedMissile
{
	public GameObject m_missileHead;
	public GameObject m_missileTail;

	protected override void ClearUp()
	{
		if (this.m_missileHead)
		{
			this.m_missileHead.renderer.enabled = false;
		}
		// The tail field only gates the loop; particle systems are collected from the whole
		// bullet, and only active children are found.
		if (this.m_missileTail)
		{
			ParticleSystem[] componentsInChildren = base.GetComponentsInChildren<ParticleSystem>();
			ParticleSystem[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				ParticleSystem particleSystem = array[i];
				particleSystem.Stop();
			}
		}
	}
	protected override void ShowUp()
	{
		if (this.m_missileHead)
		{
			this.m_missileHead.renderer.enabled = true;
		}
		// Plays every particle system under the bullet again, the reverse of ClearUp.
		if (this.m_missileTail)
		{
			ParticleSystem[] componentsInChildren = base.GetComponentsInChildren<ParticleSystem>();
			ParticleSystem[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				ParticleSystem particleSystem = array[i];
				particleSystem.Play();
			}
		}
	}
}
