/*
 * Shows and hides the missile visuals through the ClearUp and ShowUp hooks of GuidedMissile.
 * ClearUp turns off the head renderer and stops particle emission, and ShowUp turns them back on.
 */
using UnityEngine;
public class BansheeMissile : GuidedMissile
{
	public GameObject m_missileHead;
	public GameObject m_missileTail;
	protected override void ClearUp()
	{
		if (this.m_missileHead)
		{
			this.m_missileHead.renderer.enabled = false;
		}
		// The tail field only gates the loop; emitters are collected from the whole missile
		// object, not just the tail, and emit = false stops new particles being emitted.
		if (this.m_missileTail)
		{
			ParticleEmitter[] componentsInChildren = base.GetComponentsInChildren<ParticleEmitter>();
			ParticleEmitter[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				ParticleEmitter particleEmitter = array[i];
				particleEmitter.emit = false;
			}
		}
	}
	protected override void ShowUp()
	{
		if (this.m_missileHead)
		{
			this.m_missileHead.renderer.enabled = true;
		}
		// Re-enables emission on every emitter under the missile, mirroring ClearUp.
		if (this.m_missileTail)
		{
			ParticleEmitter[] componentsInChildren = base.GetComponentsInChildren<ParticleEmitter>();
			ParticleEmitter[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				ParticleEmitter particleEmitter = array[i];
				particleEmitter.emit = true;
			}
		}
	}
}
