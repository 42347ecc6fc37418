// Replacement for NGUI's UIInput: holds the typed text and its validation setting, and runs its onChange list when the text changes; no keyboard is read.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum Validation
	{
		None,
	}

	public Validation validation = Validation.None;
	/// <summary>Run when value changes.</summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] private string mValue = "";

	/// <summary>The text; setting null keeps an empty string.</summary>
	public string value
	{
		get { return mValue ?? ""; }
		set
		{
			string v = value ?? "";
			if (v == (mValue ?? ""))
				return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}
