/*
 * Health bar for a unit, built from a base sprite and a content sprite whose width follows the
 * health fraction. createHPBar creates it under a parent or the screen root, sizes it and starts
 * it hidden. setPercent does nothing until init has run. The colour switches with the fraction:
 * green above 0.5, yellow above 0.25, red otherwise.
 */
using UnityEngine;

public class HPBarNGUI : BarNGUI {


    bool changeColor = true;
    public override void setPercent(float percent)
    {
       
        if (!inited)
        {
            return;
        }

        // Only values above 1 are clamped, so the content is never wider than the base.
        if (percent > 1.0f)
        {
            percent = 1.0f;
        }
        // Example: a length of 100 at 0.37 gives a width of 37. autoChangeColor then picks yellow,
        // because 0.37 is above 0.25 but not above 0.5.
        HPBarContent.width = (int)(_hpBarLength * percent);
        autoChangeColor(percent);
    }

    public static HPBarNGUI createHPBar(int hpBarLength, UIWidget parent = null)
    {
        HPBarNGUI hpBar = null;
        if (parent == null)
        {
            hpBar = UIUtil.createComponentUI("HPBarNGUI", GameRoot.screen, false) as HPBarNGUI;
        }
        else
        {
            hpBar = UIUtil.createComponentUI("HPBarNGUI", parent.gameObject, false) as HPBarNGUI;
        }
        hpBar.init(hpBarLength);
        hpBar.hideBar();

        return hpBar;
    }

    void init(int hpBarLength)
    {
        // Rounds the length down to a whole number of tiles. For instance, 103 with a tile width
        // of 10 becomes 100.
        _hpBarLength = hpBarLength - (hpBarLength) % GameConstants.HP_BAR_TILE_WIDTH;
        HPBarBase.width = _hpBarLength + 1;
        HPBarBase.height = GameConstants.HP_BAR_TILE_HEIGHT;
        // Moves the base left by half its length and down by half a tile, so the bar is centred on
        // its own origin. The division by 2 is integer division.
        HPBarBase.transform.localPosition = new Vector3(-_hpBarLength / 2, -GameConstants.HP_BAR_TILE_HEIGHT / 2, 0);
        
        HPBarContent.width = _hpBarLength;
        HPBarContent.height = GameConstants.HP_BAR_TILE_HEIGHT;
        inited = true;
    }

    void init()
    {
        init(GameConstants.HP_BAR_TOTAL_WIDTH);
    }

    void autoChangeColor(float percent)
    {
        if (!changeColor)
        {
            return;
        }
        // The thresholds are strict: exactly 0.5 is yellow and exactly 0.25 is red.
        if (percent > 0.5)
        {
            HPBarContent.spriteName = "hp_bar_9scale_green";
        }
        else if (percent > 0.25)
        {
            HPBarContent.spriteName = "hp_bar_9scale_yellow";
        }
        else
        {
            HPBarContent.spriteName = "hp_bar_9scale_red";
        }
    }



}
