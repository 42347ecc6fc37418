// Replacement for NGUI's UIProgressBar: holds the value (0..1) and its foreground widget, and runs its onChange list when the value changes; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	/// <summary>Run when value changes.</summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] private UIWidget mFG;
	[SerializeField] private float mValue = 1f;

	/// <summary>The widget that shows the filled part.</summary>
	public UIWidget foregroundWidget
	{
		get { return mFG; }
		set { mFG = value; }
	}

	/// <summary>The bar's value, clamped to 0..1.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v)
				return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}
