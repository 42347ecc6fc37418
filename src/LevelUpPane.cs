/*
 * Level-up popup: createUI builds the pane from a prefab, stores the new level and runs init,
 * which fills the level and stamina labels from that level and plays the level-up sound. Start
 * speeds up the animation and changes the background style. RemoveUI restores the background
 * style, closes the pane and may open an ad.
 */
using UnityEngine;

public class LevelUpPane : PopFVUI
{
    public UILabel levelLabel;
    public UILabel xingdongliLabel;
    public UILabel mechLabel;
    public UILabel ccLabel;
    public UIButton closeButton;
    public Animation ani;
    public UILabel commondCenterLabel;
    private int level;
    public bool animationFinished;

    private Player player;
    /// <summary>
    /// Stamina bonus by level: below 2 gives 0, 2 to 5 gives 10, and from 6 up gives twice the
    /// level, so level 30 gives 60.
    /// </summary>
    private int getAddStamina(int level)
    {
        if (level < 2)
        {
            return 0;
        }
        if (level < 6)
        {
            return 10;
        }
        return 2 * level;
    }
    public static LevelUpPane createUI(int level)
    {
        LevelUpPane pane = (LevelUpPane)(UIUtil.createComponentUI("LevelUpPane", null, true, false, null));
        // level must be set before init, because init reads it for every label; level 7 shows 6 ->
        // 7.
        pane.level = level;

        pane.init();
        return pane;
    }

    // Use this for initialization
    void Start()
    {
        ani["zhujueshengj1i"].speed = 1.5f;
        animationFinished = false;

        UIUtil.changeUIBackgroundStyle(UIUtil.defaultUIBackgroundColor,
            true,
            global::UIPanel.RenderQueue.StartAt,
            2900);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void finishedAnimation()
    {
        animationFinished = true;
    }

    private void init()
    {
        player = DataStore.currentPlayer;
        levelLabel.text = (level - 1) + "  ->  " + level;
        int allStamina = 0;
        // At level 60 or higher the label shows 0 instead of the bonus.
        if (level < 60)
        {
            allStamina = getAddStamina(level);
        }
        xingdongliLabel.text = allStamina+"";
        mechLabel.text = (level - 1) + "  ->  " +level;
        GameRoot.cameraSound.playAudio(GameRoot.cameraSound.playerLevelUp);

    }

    public void RemoveUI()
    {
        GuideManager.getInstance().checkGuidItems();
        UIUtil.removeUI(gameObject);
        UIUtil.restoreDefaultUIBackgroundStyle();
        if(PlatformManager.showAD)
        {
            // This uses the level of the player stored by init, not this pane's level field, so
            // the ad opens only when that level is even, for example at 4 but not at 5.
            if (player.level % 2 == 0)
            {
                PlatformManager.getInstance().openFakeADView();
            }
        }
        player = null;
    }
}
