// Replacement for NGUI's UIToggle: holds the on/off value and runs its onChange list when it changes; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	/// <summary>Run when value changes.</summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] private bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value)
				return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}
