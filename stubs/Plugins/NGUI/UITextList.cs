// Replacement for NGUI's UITextList: keeps the lines added to it (the last 100), shown as the text of a UILabel on the same object when there is one.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	private const int History = 100;

	[SerializeField] private List<string> mLines = new List<string>();

	public void Add(string text)
	{
		if (mLines == null)
			mLines = new List<string>();
		mLines.Add(text ?? "");
		while (mLines.Count > History)
			mLines.RemoveAt(0);
		Show();
	}

	public void Clear()
	{
		if (mLines != null)
			mLines.Clear();
		Show();
	}

	private void Show()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null)
			label.text = string.Join("\n", mLines);
	}
}
