/*
 * Each frame copies the object's yaw, turned from degrees to radians, into the particle start
 * rotation.
 */
using UnityEngine;

public class FootStep : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.particleSystem.startRotation = base.transform.rotation.eulerAngles.y * 0.017453292f;
	}
}
