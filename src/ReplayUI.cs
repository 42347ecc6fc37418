/*
 * Speed controls for a battle replay, with one shared state: gameSpeedUI is 0 when paused, 1 at
 * normal speed and 3 when fast. Each button changes that state, passes it to
 * BattleManager.changeGameSpeed and updates both button sprites.
 */
using UnityEngine;

public class ReplayUI : MonoBehaviour {

    public UISprite changeGameSpeedBtn;
    public UISprite pauseBtn;
    public UISprite finishBattleBtn;

    private int gameSpeedUI = 1;

    public void clickChangeSpeed()
    {
        // From paused or normal this goes to fast. Pressing it again from fast goes back to
        // normal.
        if (gameSpeedUI < 3)
        {
            gameSpeedUI = 3;
            BattleManager.getInstance().changeGameSpeed(gameSpeedUI);
            
            changeGameSpeedBtn.spriteName = "sc_bui_continue_btn";
            pauseBtn.spriteName = "sc_bui_pause_btn";
        }
        else
        {
            gameSpeedUI = 1;
            BattleManager.getInstance().changeGameSpeed(gameSpeedUI);
            changeGameSpeedBtn.spriteName = "sc_bui_fast_btn";
            pauseBtn.spriteName = "sc_bui_pause_btn";
        }
    }

    public void clickPause()
    {
        // From normal or fast this pauses, and pressing again resumes at normal speed, not fast.
        // Either way the speed button goes back to its fast sprite.
        if (gameSpeedUI > 0)
        {
            gameSpeedUI = 0;
            BattleManager.getInstance().changeGameSpeed(gameSpeedUI);
            pauseBtn.spriteName = "sc_bui_continue_btn";
        }
        else
        {
            gameSpeedUI = 1;
            BattleManager.getInstance().changeGameSpeed(gameSpeedUI);
            pauseBtn.spriteName = "sc_bui_pause_btn";
        }
        changeGameSpeedBtn.spriteName = "sc_bui_fast_btn";
    }
}
