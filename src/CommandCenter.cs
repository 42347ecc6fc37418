/*
 * Command center building that pulses its light and switches fire and smoke particle sets. Update
 * ramps the light's intensity between 2.8 and 8 at 7 units per second and flips direction at each
 * end. startFire and startSmoke play or stop their arrays, touching only the systems not already
 * in the wanted state.
 */
using UnityEngine;

public class CommandCenter : BuildingServlet
{
	public Light ccLight;

	private bool lightUp;

	public ParticleSystem[] smokes;

	public ParticleSystem[] fires;

	public override void Update()
	{
		if (this.ccLight != null)
		{
			this.ccLight.intensity = Util.moveTo(this.ccLight.intensity, (!this.lightUp) ? 2.8f : 8f, 7f * Time.deltaTime);
			if (this.ccLight.intensity == 8f)
			{
				this.lightUp = false;
			}
			if (this.ccLight.intensity == 2.8f)
			{
				this.lightUp = true;
			}
		}
	}

	public void startFire(bool start)
	{
		foreach (ParticleSystem particleSystem in this.fires)
		{
			if (start)
			{
				if (!particleSystem.isPlaying)
				{
					particleSystem.Play();
				}
			}
			else if (particleSystem.isPlaying)
			{
				particleSystem.Stop();
			}
		}
	}

	public void startSmoke(bool start)
	{
		foreach (ParticleSystem particleSystem in this.smokes)
		{
			if (start)
			{
				if (!particleSystem.isPlaying)
				{
					particleSystem.Play();
				}
			}
			else if (particleSystem.isPlaying)
			{
				particleSystem.Stop();
			}
		}
	}
}
