/*
 * A health bar whose fill width tracks a percentage and which hides itself when a countdown runs
 * out. Update and setPercent do nothing until inited is true.
 */
using UnityEngine;

public class BarNGUI : MonoBehaviour {
		// core elements
		public UISprite HPBarBase;
		public UISprite HPBarContent;
		// basic elements
		protected bool inited =false;
		protected bool _showForever = false;
		protected float _showTimer =0;
		protected int _hpBarLength = 1;
		protected bool isShowing = true;

		void Update () {
		if(!inited)
			return;
		if(!isShowing)
			return ;
		// Only a positive timer counts down, so showBar(0) leaves the bar visible until hideBar is
		// called.
		if(_showTimer > 0)
		{
			_showTimer -= Time.deltaTime;
			if(_showTimer <= 0)
			{
				_showTimer = 0;
				hideBar();
			}
		}
	}
	
	public virtual void setPercent(float percent)
	{
		if(!inited)
			return;
			if(percent > 1)
			percent = 1;
			// The width is capped at the full length and then rounded down to a whole number of
			// tiles. With length 100, percent 0.57 and a tile width of 8, 57 becomes 56.
			HPBarContent.width = (int)(_hpBarLength * percent) - (int)(_hpBarLength * percent) % GameConstants.HP_BAR_TILE_WIDTH;
	}
	
	public virtual void showBar(float duration = 5)
	{
		_showTimer = duration;
		if(isShowing == true)
			return;
		HPBarBase.alpha = 1;
		HPBarContent.alpha = 1;
		isShowing = true;
	}
	
	public virtual void hideBar()
	{
		if(isShowing == false)
			return;
		HPBarBase.alpha = 0.001f;
		HPBarContent.alpha = 0.001f;
		isShowing = false;
	}
	
	public virtual void moveBar(Vector3 pos)
	{
		transform.localPosition = pos;
	}
}
