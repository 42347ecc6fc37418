// Replacement for NGUI's TypewriterEffect: while enabled, counts how many characters of the UILabel on its object have been revealed (20 a second); the label's text itself is left whole, as nothing is drawn.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	[SerializeField] private int charsPerSecond = 20;
	private string mShownText;
	private float mRevealed;

	private void OnEnable()
	{
		mShownText = null;
		mRevealed = 0f;
	}

	private void Update()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null)
			return;
		string text = label.text;
		if (text != mShownText)
		{
			mShownText = text;
			mRevealed = 0f;
		}
		mRevealed = Mathf.Min(text.Length, mRevealed + charsPerSecond * RealTime.deltaTime);
	}
}
