/*
 * Shows the expedition map, with one stage icon and one chest per stage on a background panned
 * horizontally. Awake requests expedition data. The callback draws the icons once, then
 * refreshStatus sets each icon's status from the player's last passed stage and last prize taken.
 * It also places an arrow on the next action and centers the background on it. Opening a chest
 * requests the prize and shows the award after a short delay; a reset request only refreshes the
 * statuses.
 */
using UnityEngine;
using TouchScript.Gestures;
using System;

public class YuanZhengMapUI : FVUI
{
    public GameObject bg;
    public UIWidget[] iconPosition;
    public UIWidget closeBtn;
    public UIWidget viewRuleBtn;
    public UIWidget getRewardBtn;
    public UIWidget resetProgressBtn;
    public UILabel labelRTRemain;
    public UISprite arrowSpr;
    
    public UIScrollBar sclController;
    public UIScrollView sclView;
    
    [HideInInspector]
    public YuanZhengStageIcon[] stageIconList;
    [HideInInspector]
    public YuanZhengChestIcon[] chestIconList;
    private bool inited = false;

    private BurningExpedition beData;
    /// <summary>
    /// Number of stages; iconPosition needs one more entry than this, because each chest sits
    /// between two consecutive positions.
    /// </summary>
    private int stageCount = GameConstants.YUAN_ZHENG_STAGE_COUNT;
    private Vector3 arrowPos = Vector3.zero;

    private Result lastResult;

    public void Start()
    {
        UIUtil.extendBg("ArenaBG", true, true);
        transform.parent.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
        transform.parent.GetComponent<UIPanel>().startingRenderQueue = 2990;
        
        PanGesture pg = bg.AddComponent<PanGesture>();
        pg.Panned += onPanned;      
    }

    private void onPanned(object sender, EventArgs e)
    {
        PanGesture pg = sender as PanGesture;
        
        // The new x is the current background x plus this frame's horizontal finger movement,
        // before moveTo clamps it.
        float changeX = pg.ScreenPosition.x - pg.PreviousScreenPosition.x + bg.transform.localPosition.x;

        moveTo(changeX);
        
    }

    /// <summary>
    /// Clamps the background x to the range from -2048 + W/2 to -W/2, where W is the design width;
    /// any value above -W/2 becomes -W/2.
    /// </summary>
    private void moveTo(float px)
    {
        if (px > -GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2)
        {
            px = -GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2;
        }
        if (px < -2048 + GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2)
        {
            px = -2048 + GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2;
        }
        bg.transform.localPosition = new Vector3(px, bg.transform.localPosition.y,
                                                     bg.transform.localPosition.z);
    }

    protected override void Awake()
    {
        base.Awake();
        inited = false;
        init();
    }

    public override void onReview()
    {
        GameRoot.uibg.SetActive(false);
    }

    public override void onHide()
    {
        UIUtil.restoreDefaultUIBackgroundStyle();
    }

    public override void onClose()
    {
        UIUtil.restoreDefaultUIBackgroundStyle();
    }

    private void init()
    {
        arrowSpr.gameObject.SetActive(false);

        BurningExpeditionAction.viewBurningExpeditionData(viewYuanZhengDataCallback);
    }

    /// <summary>
    /// Creates icons for indices 0 to stageCount - 1, each chest at the midpoint between its own
    /// position and the next one; both icons link to the scroll view for dragging.
    /// </summary>
    private void drawMap()
    {
        stageIconList = new YuanZhengStageIcon[stageCount];
        chestIconList = new YuanZhengChestIcon[stageCount];

        for (int i = 0; i < stageCount; i++)
        {
            Vector2 pos = iconPosition[i].transform.position;
            Vector2 chestPos = (iconPosition[i + 1].transform.position + iconPosition[i].transform.position) / 2;

            stageIconList[i] = YuanZhengStageIcon.addStageIcon(i, bg.gameObject, pos, onClickViewStage, string.Empty);
            stageIconList[i].uidsv.scrollView = sclView;

            chestIconList[i] = YuanZhengChestIcon.addChestIcon(i, bg.gameObject, chestPos, onClickOpenChest);
            chestIconList[i].uidsv.scrollView = sclView;
        }
    }

    /// <summary>
    /// Chest i is GOT up to lastTakePrize, ALLOW at lastPass, else NOT_ALLOW. Stage i is PASSED up
    /// to lastPass, ALLOW at lastTakePrize + 1, else NOT_ALLOW. The arrow ends on the last ALLOW
    /// set: with lastPass 2 and lastTakePrize 1 it points at chest 2, and with both at 2 it points
    /// at stage 3.
    /// </summary>
    public void refreshStatus(bool moveBG = true)
    {
        arrowSpr.gameObject.SetActive(false);
        for (int i = 0; i < stageCount; i++)
        {
            if (i <= beData.lastTakePrize)
            {
                chestIconList[i].setStatus(YuanZhengChestIcon.IconStatus.GOT);
            }
            else if (i == beData.lastPass)
            {
                chestIconList[i].setStatus(YuanZhengChestIcon.IconStatus.ALLOW);

                arrowSpr.transform.localPosition = chestIconList[i].transform.localPosition;
                arrowSpr.gameObject.SetActive(true);
            }
            else
            {
                chestIconList[i].setStatus(YuanZhengChestIcon.IconStatus.NOT_ALLOW);
            }

            if (i <= beData.lastPass)
            {
                stageIconList[i].setStatus(YuanZhengStageIcon.IconStatus.PASSED);
            }
            else if (i == beData.lastTakePrize + 1)
            {
                stageIconList[i].setStatus(YuanZhengStageIcon.IconStatus.ALLOW);
                arrowSpr.transform.localPosition = stageIconList[i].transform.localPosition;
                arrowSpr.gameObject.SetActive(true);
            }
            else
            {
                stageIconList[i].setStatus(YuanZhengStageIcon.IconStatus.NOT_ALLOW);
            }
        }

        // Centers the arrow by moving the background to minus the arrow's x, within moveTo's
        // limits.
        if (moveBG)
        {
            moveTo(-arrowSpr.transform.localPosition.x);
        }

        int r = beData.restResettingTimes;
        labelRTRemain.text = StringConstants.TODAY_SURPLUS_TIME + r;
    }

    public void onClickCloseBtn()
    {
        UIUtil.removeUI(gameObject);
    }

    public void onClickViewRuleBtn()
    {
        YuanZhengRuleUI ruleUI = UIUtil.createComponentUI("YuanZhengRuleUI") as YuanZhengRuleUI;
        UIUtil.addBGCB(ruleUI.gameObject, ruleUI.removeUIWithoutTween);
    }

    public void onCLickGetRewardBtn()
    {
        MilitaryStoreUI mstUI = UIUtil.createComponentUI("MilitaryStoreUI") as MilitaryStoreUI;
        mstUI.storeType = StoreType.BURNING_EXPEDITION_STORE;
    }

    /// <summary>
    /// The confirm tip appears only while resets remain; confirming sends the reset request.
    /// </summary>
    public void onClickResetProgressBtn()
    {
        if (beData.restResettingTimes > 0)
        {
            TipUtil.createCommonTip(StringConstants.SURE_RESTART_CHALLANGE, doResetingBuring);
        }
        else
        {
            TipUtil.createInfoTip(StringConstants.TODAY_SURPLUS_NO_TIME);
        }
    }

    public void doResetingBuring()
    {
        BurningExpeditionAction.resettingBuringExpedition(resetProgressCallback);
    }

    public void onClickOpenChest(string order)
    {
        BurningExpeditionAction.takeBEPrizeByOrder(order, takeBEPrizeByOrderCallback);
    }

    public void onClickViewStage(string order)
    {
        YuanZhengOppoInfoUI oppoInfoUI = UIUtil.createComponentUI("YuanZhengOppoInfoUI") as YuanZhengOppoInfoUI;
        oppoInfoUI.init(order, this);
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Draws the map on the first reply only; later replies reuse the icons and just refresh their
    /// statuses.
    /// </summary>
    public void viewYuanZhengDataCallback(Result re)
    {
        // beData refers to the player's expedition object, which every later refreshStatus reads.
        beData = DataStore.currentPlayer.burningExpedition;
        if (!inited)
        {
            drawMap();
        }
        refreshStatus();
        inited = true;
    }

    public void takeBEPrizeByOrderCallback(Result r)
    {
        lastResult = r;
        
        // Statuses update without moving the background, while the mask and the hidden arrow cover
        // the wait until showResult.
        refreshStatus(false);
        GameRoot.mask.SetActive(true);
        arrowSpr.enabled = false;
        GameRoot.cameraSound.playAudio(GameRoot.cameraSound.missionComplete, -1);        
        // showResult cancels all invokes on its first run, so it runs once, 1.2 seconds later, and
        // the 100 second repeat never comes.
        InvokeRepeating("showResult", 1.2f, 100f);
        
    }

    /// <summary>
    /// Opens one award panel per LootResult in the last result, each given the whole result. It
    /// then removes the mask, shows the arrow and recenters on it.
    /// </summary>
    private void showResult() {
        if (lastResult != null)
        {
            foreach (object o in lastResult.objects)
            {
                LootResult lr = o as LootResult;
                if (lr != null)
                {
                    MissionAwardUI mau = UIUtil.createComponentUI("MissionAwardUI", null, true, false, "MissionAwardUI") as MissionAwardUI;
                    mau.setShowChestData(lastResult, null, "huo_de_jiang_li");
                    UIUtil.addBGCB(mau.gameObject, mau.fanhui);
                }
            }
        }
        GameRoot.mask.SetActive(false);
        arrowSpr.enabled = true;
        moveTo(-arrowSpr.transform.localPosition.x);

        CancelInvoke();
    }

    public void resetProgressCallback(Result re)
    {
        Debug.Log("ResetProgress");
        refreshStatus();
    }

    /// <summary>
    /// Opens a new map screen with no background click callback.
    /// </summary>
    public static void deleMCFgotoYuanZhengUI()
    {
        YuanZhengMapUI ui = UIUtil.createComponentUI("YuanZhengMapUI", null, true) as YuanZhengMapUI;
        UIUtil.addBGCB(ui.gameObject, null);
    }
}
