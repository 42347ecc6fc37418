// Replacement for NGUI's UISprite: keeps its sprite name and atlas; nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	// Typed Object so that a placeholder prefab leaves it empty (no atlas) while Instantiate still copies it.
	[SerializeField] private Object mAtlas;
	[SerializeField] private string mSpriteName = "";

	/// <summary>The atlas; null unless one was set.</summary>
	public UIAtlas atlas
	{
		get { return mAtlas as UIAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName ?? ""; }
		set { mSpriteName = value; }
	}
}
