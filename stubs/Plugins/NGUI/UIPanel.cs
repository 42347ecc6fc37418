// Replacement for NGUI's UIPanel: keeps a panel's alpha, depth, clip region and render-queue settings; its size is the clip region's, or the screen's when it does not clip; nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	public enum RenderQueue
	{
		Automatic = 0,
		StartAt = 1,
	}

	[SerializeField] private float mAlpha = 1f;
	[SerializeField] private int mDepth;
	[SerializeField] private Vector4 mClipRegion;
	[SerializeField] private RenderQueue mRenderQueue = RenderQueue.Automatic;
	[SerializeField] private int mStartingRenderQueue = 3000;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>The panel's depth (NGUITools.AdjustDepth shifts it).</summary>
	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>The clipping rectangle: centre (x, y) and size (z, w).</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRegion; }
		set { mClipRegion = value; }
	}

	public float width
	{
		get { return mClipRegion.z > 0f ? mClipRegion.z : Screen.width; }
	}

	public float height
	{
		get { return mClipRegion.w > 0f ? mClipRegion.w : Screen.height; }
	}

	public RenderQueue renderQueue
	{
		get { return mRenderQueue; }
		set { mRenderQueue = value; }
	}

	public int startingRenderQueue
	{
		get { return mStartingRenderQueue; }
		set { mStartingRenderQueue = value; }
	}
}
