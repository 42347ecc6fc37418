/*
 * Guided missile whose ShowUp plays and ClearUp stops all child particle systems, so its visuals
 * start on enable and stop at impact.
 */
using UnityEngine;

public class ParticleSystemGuidedMissile: GuidedMissile  {
		protected override void ClearUp(){
				ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem ps in pss)
				{
						ps.Stop();
				}
		}
		protected override void ShowUp(){
				ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem ps in pss)
				{
						ps.Play();
				}
		}

}
