using UnityEngine;

/// <summary>
/// A flash over an icon: after the delay the flash widget shows at full alpha and fades out over
/// FLASH_TIME seconds. It stays hidden until started again.
/// </summary>
public class FlashAnimation : MonoBehaviour
{
	public UIWidget flashWidget;

	private static readonly float FLASH_TIME = 0.5f;

	private bool playing;
	private float delay;
	private float timer;

	void Start()
	{
		flashWidget.alpha = 0;
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		timer += Time.deltaTime;
		flashWidget.alpha = Mathf.Clamp01(1 - timer / FLASH_TIME);
		if (timer >= FLASH_TIME)
		{
			playing = false;
		}
	}

	public void startAnimation(float delay)
	{
		startAnimation(delay, 0);
	}

	/// <summary>
	/// startTime skips that many seconds of the fade, so 0 plays it whole. A call while a flash
	/// plays starts it over.
	/// </summary>
	public void startAnimation(float delay, float startTime)
	{
		this.delay = delay;
		timer = startTime;
		playing = true;
		flashWidget.alpha = 0;
	}
}
