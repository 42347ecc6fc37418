/*
 * Mana bar that uses the same tile-rounded sizing as the health bar but has no colour switching.
 * createMPBar creates it under a parent or the screen root and starts it hidden. moveBar draws it
 * one tile height below the position it is given, so it can sit under a health bar placed at the
 * same point.
 */
using UnityEngine;

public class MPBarNGUI : BarNGUI {

	//--------------------------
	/**
	 * 外部调用的描画函数
	 */ 
	/// <summary>
	/// Sets the percent.
	/// </summary>
	/// <param name="percent">Percent.</param>
	bool changeColor = true;
	public override void setPercent(float percent)
	{
		
		if(!inited){
			return;
		}
		
		// Values above 1 are clamped, so the content never grows past the base width.
		if(percent > 1.0f){
			percent = 1.0f;
		}
		
		HPBarContent.width = (int)(_hpBarLength * percent);
		
	}
	
	//--------------------------
	
	/**
	 * 创建一个单位的血条
	 * 
	 * @param	单位的大小 mc
	 * 
	 * @return 创建后行的单位的血条
	 */
	public static MPBarNGUI createMPBar(int hpBarLength, UIWidget parent = null){
		MPBarNGUI hpBar = null;
		if ( parent == null )
		{
			hpBar = UIUtil.createComponentUI("MPBarNGUI", GameRoot.screen,false) as MPBarNGUI;
		}
		else
		{
			hpBar = UIUtil.createComponentUI("MPBarNGUI", parent.gameObject, false) as MPBarNGUI;
		}
		hpBar.init( hpBarLength );
		hpBar.hideBar();
		
		return hpBar;
	}

    void init(int hpBarLength)
    {
        // Rounds down to a whole number of tiles, as in the health bar. The base is one pixel
        // wider, and the content starts at the full length.
        _hpBarLength = hpBarLength - (hpBarLength) % GameConstants.HP_BAR_TILE_WIDTH;
        HPBarBase.width = _hpBarLength + 1;
        HPBarBase.height = GameConstants.HP_BAR_TILE_HEIGHT;
        HPBarBase.transform.localPosition = new Vector3(-_hpBarLength / 2, -GameConstants.HP_BAR_TILE_HEIGHT / 2, 0);

        HPBarContent.width = _hpBarLength;
        HPBarContent.height = GameConstants.HP_BAR_TILE_HEIGHT;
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
		// Changes only this copy of pos before handing it to the base class. The caller's vector
		// is untouched because Vector3 is a struct.
		pos.y -= GameConstants.HP_BAR_TILE_HEIGHT;
       base.moveBar(pos);
    }
	
	
	
	
}
