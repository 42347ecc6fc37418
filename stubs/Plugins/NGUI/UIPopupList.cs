// Replacement for NGUI's UIPopupList: holds its items and the chosen value, and runs its onChange list when the value changes; no list pops up.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
	public List<string> items = new List<string>();
	/// <summary>Run when value changes.</summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] private string mSelectedItem;

	/// <summary>The chosen item.</summary>
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value)
				return;
			mSelectedItem = value;
			EventDelegate.Execute(onChange);
		}
	}

	public void AddItem(string text)
	{
		items.Add(text);
	}

	/// <summary>Removes every item (the value is kept).</summary>
	public void Clear()
	{
		items.Clear();
	}
}
