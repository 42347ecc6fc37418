/*
 * Gas station building that emits smoke for one frame each time a countdown expires, then rearms
 * it at 5–20 seconds; while not working, the countdown is held at 15.
 */
using System;
using UnityEngine;

public class GasStation : BuildingServlet
{
	public ParticleEmitter smoke;

	private float nextSmoke = 15f;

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
			this.nextSmoke = 15f;
		}
		if (this.nextSmoke < 0f)
		{
			this.nextSmoke = UnityEngine.Random.value * 15f + 5f;
			this.smoke.emit = true;
			// Each burst also snaps the model back to its local origin.
			this.m_model.transform.localPosition = Vector3.zero;
		}
		else
		{
			this.smoke.emit = false;
		}
	}
}
