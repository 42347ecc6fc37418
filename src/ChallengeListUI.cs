/*
 * Fills a menu of four game-mode cards (plunder, arena, challenge, defence) and sends a click on
 * an unlocked card to that mode's screen. Start finds the cards under the scrollView child. For
 * each mode it compares the level limit from the game configuration with the player's level. An
 * unlocked card gets a remaining-count tip and a click handler; a locked one gets a red tip naming
 * the required level. Every handler removes this menu without a tween before opening the next
 * screen, and a click on the menu's own object just closes it.
 */
using System;
using UnityEngine;

public class ChallengeListUI : PopFVUI
{
    public GameObject cardPlunder;
    public GameObject cardArena;
    public GameObject cardChallenge;
    public GameObject cardDefence;
    // Use this for initialization
    void Start()
    {
        // Cards are found by fixed child names. If a child is missing, FindChild returns null and
        // the .gameObject access that follows throws.
        GameObject scrollView = transform.FindChild("scrollView").gameObject;
        cardPlunder = scrollView.transform.FindChild("cardPlunder").gameObject;
        cardArena = scrollView.transform.FindChild("cardArena").gameObject;
        cardChallenge = scrollView.transform.FindChild("cardChallenge").gameObject;
        cardDefence = scrollView.transform.FindChild("cardDefence").gameObject;

        Player player = DataStore.currentPlayer;

        // current player level
        if (DataStore.gameConfiguration.plunderLevelLimit <= player.level)
        {
            // The limit is inclusive: with a limit of 20, a level-20 player is unlocked. The count
            // is wrapped in NGUI colour tags, green ([00ff00]) when above zero and red ([ff0000])
            // otherwise, and closed by [-]; for example, 3 times renders as [00ff00]3[-].
            cardPlunder.transform.FindChild("tip").GetComponent<UILabel>()
                .text = StringConstants.replace("Remaining Plunder time(s) {0} ", new string[] { (player.plunderTimes > 0 ? "[00ff00]" : "[ff0000]") + player.plunderTimes + "[-]"});
            UIEventListener.Get(cardPlunder).onClick = onPlunderClick;
        }
        else
        {
            // A locked card gets no onClick from this method, and the required level inside the
            // red text is tinted separately with its own tag pair.
            cardPlunder.transform.FindChild("tip").GetComponent<UILabel>()
                .text = "[ff0000]" + StringConstants.replace("Plunder unlocked at Lv.[ff00ff]{0}[-]"
                , new String[] { DataStore.gameConfiguration.plunderLevelLimit + "" }) + "[-]";
        }

        // current player level
        if (DataStore.gameConfiguration.duelTowerLevelLimit <= player.level)
        {
            // Without duelTowerData the tip text is left unchanged, but the card is still made
            // clickable.
            if (player.duelTowerData != null)
            {
                cardArena.transform.FindChild("tip").GetComponent<UILabel>()
                    .text = StringConstants.replace("Remaining Arena time(s) {0} "
                    , new string[] { (player.duelTowerData.challengeTimes > 0 ? "[00ff00]" : "[ff0000]") + player.duelTowerData.challengeTimes + "[-]" });
            }
           
            UIEventListener.Get(cardArena).onClick = onArenaClick;
        }
        else
        {
            cardArena.transform.FindChild("tip").GetComponent<UILabel>()
                .text = "[ff0000]" + StringConstants.replace("Arena unlocked at Lv.[ff00ff]{0}[-]"
                , new String[] { DataStore.gameConfiguration.duelTowerLevelLimit + "" }) + "[-]";
        }

        //current player level
        if (DataStore.gameConfiguration.burningExpeditionLevelLimit <= player.level)
        {
            // As with the arena card, a missing burningExpedition skips only the tip; the click
            // handler is still set.
            if (player.burningExpedition != null)
            {
                cardChallenge.transform.FindChild("tip").GetComponent<UILabel>()
                    .text = StringConstants.replace("Remaining reset time(s) {0}"
                    , new String[] { (player.burningExpedition.restResettingTimes > 0 ? "[00ff00]" : "[ff0000]") + player.burningExpedition.restResettingTimes + "[-]" });
            }
         
            UIEventListener.Get(cardChallenge).onClick = onChanllengeClick;
        }
        else
        {
            cardChallenge.transform.FindChild("tip").GetComponent<UILabel>()
                .text = "[ff0000]" + StringConstants.replace("Challenge unlocked at Lv.[ff00ff]{0}[-]"
                    , new String[] { DataStore.gameConfiguration.burningExpeditionLevelLimit + "" }) + "[-]";
        }

        // current player level
        if (DataStore.gameConfiguration.timingCampaignLevelLimit <= player.level)
        {
            cardDefence.transform.FindChild("tip").GetComponent<UILabel>()
                .text = StringConstants.replace("Remaining battle(s) {0}"
                , new String[] { (player.restDefCampaignTimes > 0 ? "[00ff00]" : "[ff0000]") + player.restDefCampaignTimes + "[-]" });
            UIEventListener.Get(cardDefence).onClick = onDefenceClick;
        }
        else
        {
            cardDefence.transform.FindChild("tip").GetComponent<UILabel>()
                .text = "[ff0000]" + StringConstants.replace("Challenge unlocked at Lv.[ff00ff]{0}[-]"
                    , new String[] { DataStore.gameConfiguration.timingCampaignLevelLimit + "" }) + "[-]";
        }

        // The listener on the menu's own object is what closes it when the player taps outside the
        // cards.
        UIEventListener.Get(gameObject).onClick = onBackClick;
    }

    void onDefenceClick(GameObject obj){
        removeUIWithoutTween();
        DefendCpgUI ui = UIUtil.createComponentUI("DefendCpgUI", null, true, false) as DefendCpgUI;

    }
    void onArenaClick(GameObject obj){
        removeUIWithoutTween();
        ArenaUI ui = UIUtil.createComponentUI("ArenaUI", null, true, false) as ArenaUI;
    }

    /// <summary>
    /// Only the expedition map also gets a background through UIUtil.addBGCB; the other screens
    /// opened here do not.
    /// </summary>
    void onChanllengeClick(GameObject obj){
        removeUIWithoutTween();
        YuanZhengMapUI ui = UIUtil.createComponentUI("YuanZhengMapUI", null, true, false) as YuanZhengMapUI;
        UIUtil.addBGCB(ui.gameObject);
    }

    void onPlunderClick(GameObject obj)
    { 
        // The plunder request is sent before the menu is removed. Its result goes to GameManager's
        // viewSiegeTargetCallBack, not to a method of this menu.
        PlayerAction.viewPlunderAblePlayer(false, new HttpCommand.success(GameManager.getInstance().viewSiegeTargetCallBack));
        removeUIWithoutTween();
    }
    void onBackClick(GameObject obj){
        removeUIWithoutTween();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
