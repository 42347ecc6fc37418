// Replacement for NGUI's UIEventListener: a component whose onClick/onPress delegates run on the object's OnClick and OnPress(bool) messages.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	/// <summary>The object's listener, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	private void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	private void OnPress(bool isPressed)
	{
		if (onPress != null)
			onPress(gameObject, isPressed);
	}
}
