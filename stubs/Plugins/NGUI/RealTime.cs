// Replacement for NGUI's RealTime: the engine's unscaled clock (time since start-up and the last frame's step), unaffected by Time.timeScale.
using UnityEngine;

public static class RealTime
{
	/// <summary>Seconds since start-up, ignoring the time scale.</summary>
	public static float time { get { return Time.realtimeSinceStartup; } }

	/// <summary>Seconds the last frame took, ignoring the time scale.</summary>
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
