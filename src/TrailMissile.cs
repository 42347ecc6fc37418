/*
 * Shows and hides a guided missile and can tint it. ClearUp turns off the head renderer and stops
 * emission on every legacy emitter under the missile. ShowUp turns the head back on and restarts
 * emission only on the emitters under the tail object. changeColor sets the start color of the
 * particle systems and the "_NewColor" property on every material.
 */
using UnityEngine;
public class TrailMissile : GuidedMissile
{
	public GameObject m_missileHead;
	public GameObject m_missileTail;
	protected override void ClearUp()
	{
		if (this.m_missileHead)
		{
			this.m_missileHead.renderer.enabled = false;
		}
		if (this.m_missileTail)
		{
			// emit = false stops new particles being emitted from every emitter under the whole
			// missile.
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
		if (this.m_missileTail)
		{
			// Emitters are collected from the tail object here, not from the whole missile as in
			// ClearUp.
			ParticleEmitter[] componentsInChildren = this.m_missileTail.GetComponentsInChildren<ParticleEmitter>();
			ParticleEmitter[] array = componentsInChildren;
			for (int i = 0; i < array.Length; i++)
			{
				ParticleEmitter particleEmitter = array[i];
				particleEmitter.emit = true;
			}
		}
	}
	public void changeColor(Color color)
	{
		// Sets the start color of the particle systems, which affects only particles emitted after
		// the call.
		ParticleSystem[] componentsInChildren = base.GetComponentsInChildren<ParticleSystem>();
		ParticleSystem[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			ParticleSystem particleSystem = array[i];
			particleSystem.startColor = color;
		}
		Renderer[] componentsInChildren2 = base.GetComponentsInChildren<Renderer>();
		Renderer[] array2 = componentsInChildren2;
		for (int i = 0; i < array2.Length; i++)
		{
			Renderer renderer = array2[i];
			// Reading renderer.materials gives per-renderer material instances, so the tint stays
			// on this missile and does not change the shared assets.
			Material[] materials = renderer.materials;
			Material[] array3 = materials;
			for (int j = 0; j < array3.Length; j++)
			{
				Material material = array3[j];
				material.SetColor("_NewColor", color);
			}
		}
	}
}
