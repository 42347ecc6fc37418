/*
 * Shield bar that uses the health bar's tile-rounded sizing with a blue content sprite.
 * createShieldBar creates it under a parent or the screen root and starts it hidden. A fraction of
 * exactly zero hides the content object. moveBar draws the bar one tile height above the position
 * it is given.
 */
using UnityEngine;

public class ShieldBarNGUI : BarNGUI {

	//--------------------------
	/**
	 * 外部调用的描画函数
	 */ 
	/// <summary>
	/// Sets the percent.
	/// </summary>
	/// <param name="percent">Percent.</param>
	public override void setPercent(float percent)
	{
		
		if(!inited){
			return;
		}
		
		if(percent > 1.0f){
			percent = 1.0f;
		}
		// Compared exactly, so only 0 hides the content. Any positive fraction, however small,
		// shows the content even if its width rounds down to 0.
		if (percent == 0)
		{
			HPBarContent.gameObject.SetActive(false);
		}
		else
		{
			HPBarContent.gameObject.SetActive(true);
			HPBarContent.width = (int)(_hpBarLength * percent);
		}
		
	}
	
	//--------------------------
	
	/**
	 * 创建一个单位的血条
	 * 
	 * @param	单位的大小 mc
	 * 
	 * @return 创建后行的单位的血条
	 */
	public static ShieldBarNGUI createShieldBar(int hpBarLength, UIWidget parent = null){
		ShieldBarNGUI hpBar = null;
		if ( parent == null )
		{
			hpBar = UIUtil.createComponentUI("ShieldBarNGUI", GameRoot.screen, false) as ShieldBarNGUI;
		}
		else
		{
			hpBar = UIUtil.createComponentUI("ShieldBarNGUI", parent.gameObject, false) as ShieldBarNGUI;
		}
		hpBar.init( hpBarLength );
		hpBar.hideBar();
		
		return hpBar;
	}

    void init(int hpBarLength)
    {
        // Rounds down to whole tiles. The base is one pixel wider and is centred by moving it half
        // a length left and half a tile down.
        _hpBarLength = hpBarLength - (hpBarLength) % GameConstants.HP_BAR_TILE_WIDTH;
        HPBarBase.width = _hpBarLength + 1;
        HPBarBase.height = GameConstants.HP_BAR_TILE_HEIGHT;
        HPBarBase.transform.localPosition = new Vector3(-_hpBarLength / 2, -GameConstants.HP_BAR_TILE_HEIGHT / 2, 0);

        HPBarContent.width = _hpBarLength;
        HPBarContent.height = GameConstants.HP_BAR_TILE_HEIGHT;
        HPBarContent.spriteName = "hp_bar_9scale_blue";
        inited = true;
    }

    void init()
    {
        init(GameConstants.HP_BAR_TOTAL_WIDTH);
    }
	
	
	
	
	//----------回调函数----------------------------
	/**
	 * 位置改变的回调函数
	 */
	
    public override void moveBar(Vector3 pos)
    {
		// Shifts only the local copy of pos upward before the base class places the bar.
		pos.y += GameConstants.HP_BAR_TILE_HEIGHT;
       base.moveBar(pos);
    }
	
	
	
	
}
