using UnityEngine;

/// <summary>
/// Result caption over the mech screen. The type picks the caption: 0 created, 1 star up,
/// 2 evolved, 3 advanced. It fades in, holds, and fades out again.
/// </summary>
public class FlashLabel : MonoBehaviour
{
	public UIWidget createLabel;
	public UIWidget starLabel;
	public UIWidget evoluteLabel;
	public UIWidget advanceLabel;

	private static readonly float FADE_IN_TIME = 0.2f, HOLD_TIME = 1f, FADE_OUT_TIME = 0.3f;

	private UIWidget current;
	private float timer;

	void Start()
	{
		hideAll();
	}

	void Update()
	{
		if (current == null)
		{
			return;
		}
		timer += Time.deltaTime;
		if (timer < FADE_IN_TIME)
		{
			current.alpha = timer / FADE_IN_TIME;
		}
		else if (timer < FADE_IN_TIME + HOLD_TIME)
		{
			current.alpha = 1;
		}
		else
		{
			current.alpha = Mathf.Clamp01(1 - (timer - FADE_IN_TIME - HOLD_TIME) / FADE_OUT_TIME);
			if (current.alpha == 0)
			{
				current = null;
			}
		}
	}

	/// <summary>
	/// Any other type than 0 to 2 shows the advance caption. A new flash replaces one still
	/// showing.
	/// </summary>
	public void startFlash(int type)
	{
		hideAll();
		current = type == 0 ? createLabel : type == 1 ? starLabel : type == 2 ? evoluteLabel : advanceLabel;
		timer = 0;
	}

	private void hideAll()
	{
		createLabel.alpha = 0;
		starLabel.alpha = 0;
		evoluteLabel.alpha = 0;
		advanceLabel.alpha = 0;
	}
}
