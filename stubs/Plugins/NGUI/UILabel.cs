// Replacement for NGUI's UILabel: keeps its text, font size and style; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] private string mText = "";
	[SerializeField] private int mFontSize = 16;
	[SerializeField] private FontStyle mFontStyle = FontStyle.Normal;

	/// <summary>The label's text; setting null keeps an empty string.</summary>
	public string text
	{
		get { return mText ?? ""; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	public FontStyle fontStyle
	{
		get { return mFontStyle; }
		set { mFontStyle = value; }
	}
}
