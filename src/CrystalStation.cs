/*
 * Crystal station building that pulses its light between 1 and 8 and emits smoke in bursts.
 * nextSmoke counts down each frame; below 5 seconds the emitter runs, and once it passes zero it
 * resets to 20–35 seconds, so each burst lasts about 5 seconds.
 */
using System;
using UnityEngine;

public class CrystalStation : BuildingServlet
{
	public Light buildingLight;

	public ParticleEmitter smoke;

	private bool lightUp;

	private float nextSmoke = 10f;

	protected override void Awake()
	{
		base.Awake();
		this.nextSmoke = UnityEngine.Random.value * 15f + 20f;
	}

	public override void Update()
	{
		this.nextSmoke -= Time.deltaTime;
		if (!this.working)
		{
			// While not working, the countdown is held at 15, above the 5-second threshold, so
			// smoke stays off.
			this.nextSmoke = 15f;
		}
		this.buildingLight.intensity = Util.moveTo(this.buildingLight.intensity, (!this.lightUp) ? 1 : 8, 7f * Time.deltaTime);
		if (this.buildingLight.intensity == 8f)
		{
			this.lightUp = false;
		}
		if (this.buildingLight.intensity == 1f)
		{
			this.lightUp = true;
		}
		if (this.nextSmoke < 5f)
		{
			this.smoke.emit = true;
			if (this.nextSmoke < 0f)
			{
				this.nextSmoke = 20f + UnityEngine.Random.value * 15f;
			}
		}
		else
		{
			this.smoke.emit = false;
		}
	}
}
