using UnityEngine;

/// <summary>
/// The speed a battle unit moves at, next to its steering components, which read moveSpeed.
/// </summary>
public class SpeedComponent79 : MonoBehaviour {
	/// <summary>
	/// World units per second.
	/// </summary>
	public float moveSpeed;

	/// <summary>
	/// Sets the speed the unit moves at from now on; the caller passes the unit's own top speed.
	/// </summary>
	public void SetPreferredSpeed(float speed){
		moveSpeed = speed;
	}
}
