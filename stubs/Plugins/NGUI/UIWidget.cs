// Replacement for NGUI's UIWidget: keeps a widget's colour, alpha, depth and size (SetRect places it); nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	private const int MinSize = 2;

	[SerializeField] private Color mColor = Color.white;
	[SerializeField] private int mDepth;
	[SerializeField] private int mWidth = 100;
	[SerializeField] private int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	/// <summary>The alpha of the widget's colour.</summary>
	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>Width in pixels (at least 2).</summary>
	public int width
	{
		get { return mWidth; }
		set { mWidth = value < MinSize ? MinSize : value; }
	}

	/// <summary>Height in pixels (at least 2).</summary>
	public int height
	{
		get { return mHeight; }
		set { mHeight = value < MinSize ? MinSize : value; }
	}

	/// <summary>
	/// Gives the widget the rectangle whose lower-left corner is (x, y) in its parent's space: the size
	/// becomes width x height and the widget (pivoted at its centre) moves to the rectangle's centre.
	/// </summary>
	public void SetRect(float x, float y, float width, float height)
	{
		this.width = Mathf.RoundToInt(width);
		this.height = Mathf.RoundToInt(height);
		Transform t = transform;
		if (t != null)
			t.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, t.localPosition.z);
	}
}
