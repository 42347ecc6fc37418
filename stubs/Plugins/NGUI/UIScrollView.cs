// Replacement for NGUI's UIScrollView: a scroll view that is never dragged here; resetting or updating its position changes nothing, as nothing is laid out or drawn.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>Whether the player is dragging the view: never, as there is no touch input.</summary>
	public bool isDragging
	{
		get { return false; }
	}

	/// <summary>Scrolls back to the start; no content is laid out here, so it changes nothing.</summary>
	public void ResetPosition()
	{
	}

	/// <summary>Brings the scroll bars in line with the content; no content is laid out here, so it changes nothing.</summary>
	public void UpdatePosition()
	{
	}
}
