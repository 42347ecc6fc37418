/*
 * Shows and hides the guided missile's look through GuidedMissile's ClearUp and ShowUp hooks.
 * ClearUp turns off the head renderer and stops emission on the legacy particle emitters, and
 * ShowUp turns them back on.
 */
using UnityEngine;
public class BigGuidedMissile : GuidedMissile
{
	public GameObject m_missileHead;
	public GameObject m_missileTail;
	protected override void ClearUp()
	{
		if (this.m_missileHead)
		{
			this.m_missileHead.renderer.enabled = false;
		}
		// The tail field only gates the loop; the emitters are collected from the whole missile
		// object, and emit = false stops new particles.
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
		// Turns emission back on for every emitter under the missile, the reverse of ClearUp.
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
