// Replacement for NGUI's UIRect: the base of widgets and panels, with their alpha and the left/right anchor offsets; nothing is laid out or drawn.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>An anchor of one edge; only its offset in pixels is kept.</summary>
	[Serializable]
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();

	/// <summary>The rectangle's own alpha (NGUI multiplies it down from the panel; here each value is kept as set).</summary>
	public abstract float alpha { get; set; }
}
