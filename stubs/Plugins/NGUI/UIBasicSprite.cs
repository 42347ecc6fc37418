// Replacement for NGUI's UIBasicSprite: the base of sprites and textures, keeping the fill amount (0..1); nothing is drawn.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] private float mFillAmount = 1f;

	/// <summary>How much of a filled sprite shows, clamped to 0..1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
