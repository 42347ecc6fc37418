/*
 * Lays out a nine-slice frame from separate sprites. setTotalRect stores the outer rectangle, then
 * sizes the center and the four corner pieces from the gaps between it and centerRect.
 */
using UnityEngine;
//用于拼接9宫格 e.x. hp框 对面报警框等
public class Extend9ScaleSprite: MonoBehaviour {

	public UISprite center;
	public UISprite edgeL;
	public UISprite edgeR;
	public UISprite edgeU;
	public UISprite edgeD;
	public UISprite angleUL;
	public UISprite angleUR;
	public UISprite angleDL;
	public UISprite angleDR;
	Rect totalRect;
	Rect centerRect;
	//计算生成9个子进程 合成目标矩形
	public void setTotalRect(Rect r)
	{
		totalRect = r;
		refreshSprites();
	}

	void refreshSprites()
	{
		// Nothing is laid out unless all nine sprites exist, have an atlas and have a non-empty
		// sprite name.
		if (!isSpriteReady())return;

		center.transform.localPosition = centerRect.position;
		center.width = (int)centerRect.width+2;
		center.height = (int)centerRect.height+2;

		angleUL.transform.localPosition = totalRect.position;
		// Each size is the span between the two rectangles plus 2. An outer x of 0 and a center x
		// of 10 give a width of 12.
		angleUL.width = (int)(centerRect.x - totalRect.x)+2;
		angleUL.height = (int)(centerRect.y - totalRect.y)+2;

		angleUR.transform.localPosition = new Vector2(totalRect.x,0);
		angleUR.width = (int)(totalRect.xMax - centerRect.xMax)+2;
		angleUR.height = (int)(centerRect.y - totalRect.y)+2;

		angleDL.transform.localPosition = totalRect.position;
		angleDL.width = (int)(centerRect.x - totalRect.x)+2;
		angleDL.height = (int)(centerRect.yMax - totalRect.yMax)+2;

		angleDR.transform.localPosition = new Vector2(centerRect.xMax, centerRect.yMax);
		angleDR.width = (int)(totalRect.xMax - centerRect.xMax)+2;
		angleDR.height = (int)(centerRect.yMax - totalRect.yMax)+2;
	}

	bool isSpriteReady()
	{
		UISprite[] sprites = new UISprite[]{center,edgeL,edgeR,edgeU,edgeD,angleUL,angleUR,angleDL,angleDR};
		foreach (UISprite s in sprites ) 
		{
			
			if (s == null || s.atlas == null || s.spriteName == string.Empty) return false;
		}
		return true;
	}
}
