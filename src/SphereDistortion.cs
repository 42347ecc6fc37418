/*
 * Registers with the main camera's DistortionMobileCamera when enabled and unregisters when
 * disabled, so the effect follows this object's active state.
 */
using UnityEngine;

public class SphereDistortion : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnEnable()
	{
		GameRoot.mainCamera.gameObject.GetComponent<DistortionMobileCamera>().addDistortionEffect();
	}

	private void OnDisable()
	{
		GameRoot.mainCamera.gameObject.GetComponent<DistortionMobileCamera>().delDistortionEffect();
	}
}
