/*
 * Factory building that replays its "Take 001" clip every 10 seconds, first 10 seconds after
 * Start, if the clip exists and isn't already playing.
 */
using UnityEngine;

public class FactoryServlet : BuildingServlet
{
	private float animationTimer;

	protected override void Start()
	{
		base.Start();
		this.animationTimer = 10f;
	}

	public override void Update()
	{
		base.Update();
		this.animationTimer -= Time.deltaTime;
		if (this.animationTimer < 0f)
		{
			// Adding rather than resetting keeps the period at 10 seconds despite frame overshoot.
			this.animationTimer += 10f;
			if (this.m_animation != null && this.m_animation["Take 001"] != null && !this.m_animation.IsPlaying("Take 001"))
			{
				this.m_animation.Play("Take 001");
			}
		}
	}
}
