/*
 * Runs a screen-distortion burst. Start binds the renderer's first material and passes it to a
 * UVTextureAnimator when one exists. It then either retargets the TweenScale to a flattened size
 * or turns the tween off and sets that size directly. Enabling registers with the main camera's
 * DistortionMobileCamera, and disabling unregisters. With waveFadeOut on, Update lowers the
 * material's _BumpAmt from 250 to 0, then removes the object through Game79Spawner.Destroy.
 */
using UnityEngine;

public class ExplotionDisortion : MonoBehaviour
{
	private TweenScale tweenScale;

	public bool waveFadeOut = true;

	public bool zoomTween = true;

	public float yScale = 0.1f;

	public float scale = 20f;

	private Material mat;

	private static readonly float MAX_DISTORTION = 250f;

	private float distortion = ExplotionDisortion.MAX_DISTORTION;

	private void Start()
	{
		UVTextureAnimator component = base.GetComponent<UVTextureAnimator>();
		this.mat = base.renderer.materials[0];
		if (component != null)
		{
			component.SetInstanceMaterial(this.mat, Vector2.zero);
		}
		this.distortion = ExplotionDisortion.MAX_DISTORTION;
		if (this.zoomTween)
		{
			this.tweenScale = base.GetComponent<TweenScale>();
			this.tweenScale.to = new Vector3(1f, this.yScale, 1f) * this.scale;
		}
		else
		{
			this.tweenScale = base.GetComponent<TweenScale>();
			this.tweenScale.enabled = false;
			base.transform.localScale = new Vector3(1f, this.yScale, 1f) * this.scale;
		}
		this.mat.SetFloat("_BumpAmt", this.distortion);
	}

	/// <summary>
	/// Unity calls OnEnable before Start on the first activation, so tweenScale is still null then
	/// and Start does the setup; later re-enables restart the tween here.
	/// </summary>
	private void OnEnable()
	{
		this.distortion = ExplotionDisortion.MAX_DISTORTION;
		if (this.zoomTween)
		{
			if (this.tweenScale != null)
			{
				this.tweenScale.enabled = true;
				this.tweenScale.to = new Vector3(1f, 0.1f, 1f) * this.scale;
				this.tweenScale.ResetToBeginning();
				this.tweenScale.PlayForward();
			}
		}
		else
		{
			if (this.tweenScale != null)
			{
				this.tweenScale.enabled = false;
			}
			base.transform.localScale = new Vector3(1f, this.yScale, 1f) * this.scale;
		}
		GameRoot.mainCamera.gameObject.GetComponent<DistortionMobileCamera>().addDistortionEffect();
	}

	private void OnDisable()
	{
		if (GameRoot.mainCamera != null && GameRoot.mainCamera.gameObject != null && GameRoot.mainCamera.gameObject.GetComponent<DistortionMobileCamera>() != null)
		{
			GameRoot.mainCamera.gameObject.GetComponent<DistortionMobileCamera>().delDistortionEffect();
		}
	}

	private void Update()
	{
		if (!this.waveFadeOut)
		{
			return;
		}
		if (this.distortion > 0f)
		{
			// The value drops from 250 at 350 per second, so the fade lasts about 0.71 s.
			this.distortion -= Time.deltaTime * ExplotionDisortion.MAX_DISTORTION * 1.4f;
			if (this.distortion < 0f)
			{
				this.distortion = 0f;
			}
			this.mat.SetFloat("_BumpAmt", this.distortion);
			return;
		}
		Game79Spawner.Destroy(base.gameObject, false);
	}
}
