// Replacement for NGUI's UIButton: runs its onClick list when clicked while enabled, and shows its normal sprite name on the object's UISprite; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] private string mNormalSprite = "";

	/// <summary>The sprite name the button shows; empty means the object's UISprite keeps its own.</summary>
	public string normalSprite
	{
		get
		{
			if (!string.IsNullOrEmpty(mNormalSprite))
				return mNormalSprite;
			UISprite sprite = GetComponent<UISprite>();
			return sprite != null ? sprite.spriteName : "";
		}
		set
		{
			mNormalSprite = value;
			ShowSprite();
		}
	}

	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);
		ShowSprite();
	}

	// The button has one sprite for every state, as NGUI uses the normal sprite when a state has none.
	private void ShowSprite()
	{
		if (string.IsNullOrEmpty(mNormalSprite))
			return;
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
			sprite.spriteName = mNormalSprite;
	}

	protected override void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}
