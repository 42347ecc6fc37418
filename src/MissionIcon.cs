/*
 * A single row in the mission list that shows one Mission and routes the player to wherever that
 * mission's first goal can be worked on. MissionUI creates it with CreateMissionIcon and passes
 * the mission to SetMissionIconData, which stores it and calls refresh to fill in the labels and
 * loot, and to show or hide the go-to button, the complete button and the highlight. MissionUI
 * then sets type and missionUI, which the button handlers need. goToButton casts the first goal to
 * each known requirement type and opens the matching screen. completeButton sends the report and
 * hands the reply to MissionUI.resultCallBack, which rebuilds the whole list.
 */
using UnityEngine;

public class MissionIcon : MonoBehaviour
{
    public GameRoot.VOF onClick;
    public UISprite icon;
    public UILabel missionName;
    public UILabel missionInfo;
    public UILabel timeUp;
    public UILabel progresslabel;

    public Mission localMission;

    public UIButton goTo;
    public UIButton complete;
    public MissionUI missionUI;
    public UIGrid grid;
    public UIGrid gridItem;
    /// <summary>
    /// Reused across refreshes; on each refresh it is pointed at this row's own two grids before
    /// showLootList runs.
    /// </summary>
    private LootTableUI missionlootTable = new LootTableUI();
    public UISprite highLightSprite;

    /// <summary>
    /// The list kind that MissionUI was showing when it created this row (0 or 1). completeButton
    /// sends it to the server as a string.
    /// </summary>
    public int type;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Builds the "MissionIcon" prefab under parent through UIUtil. The `as` cast gives null if the
    /// created component is not a MissionIcon.
    /// </summary>
    public static MissionIcon CreateMissionIcon(GameObject parent)
    {
        MissionIcon monster = UIUtil.createComponentUI("MissionIcon", parent, false, false, null) as MissionIcon;

        return monster;
    }

    /// <summary>
    /// A null argument keeps the mission stored before and only repaints it.
    /// </summary>
    public void SetMissionIconData(Mission mission = null)
    {
        if (mission != null)
        {
            localMission = mission;
        }
        refresh();
    }

    public void refresh()
    {
        if(localMission != null)
        {
            if (localMission.config.lootTable != null)
            {
                this.missionlootTable.lootSettings = localMission.config.lootTable.settings;
                this.missionlootTable.lootItems = this.gridItem;
                this.missionlootTable.lootLabels = this.grid;
                this.missionlootTable.showLootList(true);
            }

            missionName.text = localMission.config.name;

            missionInfo.text = localMission.config.getDescription();

            PlayerAttributeReq req = null;
            // Only the first goal decides the special layout below. Later goals are never looked
            // at here.
            if (localMission.config.goals != null && localMission.config.goals.Length > 0)
                req = localMission.config.goals[0] as PlayerAttributeReq;

            // Goals of type PlayerAttributeReq with paType 10 or 11 use a different progress text
            // and return early, so the generic "x/y" display below is skipped. There are three
            // states: reportable (complete button shown, go-to hidden), already reported (the
            // TODAY_RECEIVED suffix is added and go-to is hidden), and neither (NOT_BUY text with
            // go-to shown, which for these paTypes opens the recharge UI).
            if (req!= null && (req.paType == 10 || req.paType == 11))
            {
                string progressTemp = string.Empty;
                progresslabel.gameObject.SetActive(true);
                if (localMission.canReport())
                {
                    complete.gameObject.SetActive(true);
                    this.highLightSprite.gameObject.SetActive(false);
                    this.goTo.gameObject.SetActive(false);
                    progressTemp = string.Format(StringConstants.SURPLUS_DAY,localMission.goalProgress.ToString());
                }
                else
                {
                    if (localMission.reported)
                    {
                        progressTemp = string.Format(StringConstants.SURPLUS_DAY, localMission.goalProgress.ToString()) + StringConstants.TODAY_RECEIVED;

                        this.goTo.gameObject.SetActive(false);
                    }
                    else
                    {
                        progressTemp = StringConstants.NOT_BUY;
                        this.goTo.gameObject.SetActive(true);
                    }
                    this.complete.gameObject.SetActive(false);
                    this.highLightSprite.gameObject.SetActive(false);
                }
                progresslabel.text = progressTemp;
                return;
            }

            // A negative goalProgress is shown as 0, and the int cast drops any fraction. For
            // example, -1 with goalReq 5 gives "0/5", and 3.7 gives "3/5".
            int goalNowProgress = 0;
            if (localMission.goalProgress >= 0)
            {
                goalNowProgress = (int)localMission.goalProgress;
            }
            
            progresslabel.text = goalNowProgress + "/" + localMission.goalReq;
            if (localMission.canReport())
            {
                // A reportable mission swaps the progress text for the complete button and the
                // highlight.
                this.complete.gameObject.SetActive(true);
                this.goTo.gameObject.SetActive(false);
                this.progresslabel.gameObject.SetActive(false);
                //任务完成,添加高亮
                this.highLightSprite.gameObject.SetActive(true);
            }
            else
            {
                this.complete.gameObject.SetActive(false);
                this.goTo.gameObject.SetActive(true);
                this.progresslabel.gameObject.SetActive(true);

                //如果是时间
                if (localMission.config != null && localMission.config.goals != null && localMission.config.goals.Length > 0)
                {
                    // goToButton has no destination for a TimeReq goal. Its PlayerAttributeReq
                    // branch acts only on paType 10 and 11. So the go-to button is hidden for
                    // TimeReq goals and for paType 0 goals.
                    BaseRequirement bRequirement = localMission.config.goals[0];

                    TimeReq req1 = bRequirement as TimeReq;
                    if (req1 != null)
                    {
                        this.goTo.gameObject.SetActive(false);
                    }

                    PlayerAttributeReq req2 = bRequirement as PlayerAttributeReq;
                    if (req2 != null)
                    {
                        if (req2.paType == 0)
                            this.goTo.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Closes the mission panel, then tries each requirement type against the first goal. Every
    /// cast that succeeds runs its branch. Needs missionUI to be set.
    /// </summary>
    public void goToButton()
    {
        if (localMission.config != null && localMission.config.goals != null)
        {
            this.missionUI.fanhui();
            BaseRequirement br = localMission.config.goals[0];

            CampaignGoalReq req0 = br as CampaignGoalReq;
            if (req0 != null)
            {
                    // A campaign goal whose map cannot yet be entered shows a tip instead of
                    // opening the map.
                    if (req0.enterable)
                    {
                        this.missionUI.fanhui();
                        ManorManager.getInstance().openCampaignMap(req0.cpgLabel, req0.cpgBlockIndex, req0.difficulty);
                    }
                    else
                    {
                        TipUtil.createInfoTip(StringConstants.MAP_NOT_UNLOCK);
                    }
                
            }

            BuildingLevelReq req1 = br as BuildingLevelReq;
            if (req1 != null)
            {
                this.missionUI.fanhui();
                // Moves the camera to the building whose config label matches the goal, then
                // selects that same building.
                ManorManager.getInstance().focusCameraOnBuilding(req1.config.getLabel());
                ManorManager.getInstance().selectBuilding(ManorManager.getInstance().getBuildingByConfigLabel(req1.config.getLabel()));

            }

            PlayerAttributeReq req2 = br as PlayerAttributeReq;
            if (req2 != null)
            {
                if (req2.paType == 10 || req2.paType == 11)
                {
                    RechargeUI.openRechargeUI();
                }
                if (req2.paType == 8)
                {
                }
            }
            
            DailyRoutineReq req3 = br as DailyRoutineReq;
            if (req3 != null)
            {
                // drType chooses the destination. 0 opens recharge, 1 opens the campaign map, 2
                // opens the defend view, 3 opens the arena, 4 opens plunder targets, 5 opens the
                // store, 6 opens the alliance, 7 opens gold purchase, and 8 opens the expedition
                // map. Any other value does nothing.
                if (req3.drType == 0)
                {
                    RechargeUI.openRechargeUI();
                }
                else if (req3.drType == 1)
                {
                    this.missionUI.fanhui();
                    //campaign
                    ManorManager.getInstance().openCampaignMap();
                }
                else if (req3.drType == 2)
                {
                    this.missionUI.fanhui();
                    //防守领地
                    ManorManager.getInstance().onClickViewDefendCampaign(null, null);
                }
                else if (req3.drType == 3)
                {
                    Player player = DataStore.currentPlayer;

                    // The arena opens only once the player reaches duelTowerLevelLimit. All open
                    // UI is removed first. Below that level, the tip text includes the required
                    // level.
                    if (player.level >= DataStore.gameConfiguration.duelTowerLevelLimit)
                    {
                        missionUI.removeAllUI();
                        ArenaUI arena = UIUtil.createComponentUI("ArenaUI", null, true) as ArenaUI;
                    }
                    else
                    {
                        string s = string.Format(StringConstants.ACHIEVE, DataStore.gameConfiguration.duelTowerLevelLimit) + StringConstants.LEVEL_UNLOCK_ARENA_FUNC;
                        TipUtil.createInfoTip(s);
                    }
                }
                else if (req3.drType == 4)
                {
                    // Asks the server for players that can be plundered.
                    // GameManager.viewSiegeTargetCallBack handles the reply.
                    PlayerAction.viewPlunderAblePlayer(false, new HttpCommand.success(GameManager.getInstance().viewSiegeTargetCallBack));
                }
                else if (req3.drType == 8)
                {
                    Player player = DataStore.currentPlayer;

                    // Same level gate pattern as the arena, using burningExpeditionLevelLimit. The
                    // map is given a background callback through UIUtil.addBGCB.
                    if (player.level >= DataStore.gameConfiguration.burningExpeditionLevelLimit)
                    {
                        YuanZhengMapUI allianceInfo = UIUtil.createComponentUI("YuanZhengMapUI", null, true) as YuanZhengMapUI;
                        UIUtil.addBGCB(allianceInfo.gameObject);
                    }
                    else
                    {
                        string s = string.Format(StringConstants.COMMONDER_ACHIEVE, DataStore.gameConfiguration.burningExpeditionLevelLimit) + StringConstants.LEVEL_UNLOCK_CHALLANGE;
                        TipUtil.createInfoTip(s);
                    }
                }
                else if (req3.drType == 7)
                {
                    // Gold purchase is skipped entirely while UIUtil.hasUI() reports an open UI.
                    if(UIUtil.hasUI())
                    {
                        return;
                    }
                    BuyGoldUI store = (BuyGoldUI)UIUtil.createComponentUI("BuyGoldUI", null, true, false);
                }
                else if (req3.drType == 5)
                {
                    StorePanel store = (StorePanel)UIUtil.createComponentUI("StorePanel", null, true, false);
                }
                else if (req3.drType == 6)
                {
                    Player player = DataStore.currentPlayer;

                    // Below allianceLevelLimit, a tip is shown and no server request is made.
                    if (player.level < DataStore.gameConfiguration.allianceLevelLimit)
                    {
                        string s = string.Format(StringConstants.COMMONDER_ACHIEVE, (DataStore.gameConfiguration.allianceLevelLimit)) + StringConstants.LEVEL_UNLOCK_ALLIANCE;
                        TipUtil.createInfoTip(s);
                        return;
                    }


                    // The reply goes to viewAllianceCallback, which picks the screen to open.
                    AllianceAction.viewAlliance(new HttpCommand.success(viewAllianceCallback));
                }
            }
        }
    }

    /// <summary>
    /// No returned objects opens SelectAllianceUI. Otherwise AllianceInfoUI opens and switches to
    /// its campaign panel. Each screen is closed through its own fanhui when the background is
    /// clicked.
    /// </summary>
    void viewAllianceCallback(Result re = null)
    {
        Player player = DataStore.currentPlayer;

        if (re.objects == null || re.objects.Length <= 0)
        {
            SelectAllianceUI SelectAlliance = UIUtil.createComponentUI("SelectAllianceUI", null, true) as SelectAllianceUI;
            UIUtil.addBGCB(SelectAlliance.gameObject, new GameRoot.VVF(SelectAlliance.fanhui));
        }
        else
        {
            AllianceInfoUI allianceInfo = UIUtil.createComponentUI("AllianceInfoUI", null, true) as AllianceInfoUI;
            allianceInfo.onClickCampaignButton();
            allianceInfo.gotoCampaignPanel = true;
            UIUtil.addBGCB(allianceInfo.gameObject, new GameRoot.VVF(allianceInfo.fanhui));
        }
    }

    public void completeButton()
    {
        // The mission is reported by its string id and list type. The reply goes to
        // MissionUI.resultCallBack, so any award popup and the list rebuild happen there rather
        // than in this row.
        MissionAction.reportMission(this.localMission.getStringId(), this.type.ToString(), new HttpCommand.success(this.missionUI.resultCallBack));
    }

    /// <summary>
    /// Only asks the owning panel to redraw from the player data it already holds. It does not read
    /// r.
    /// </summary>
    public void reportMissionCallBack(Result r = null)
    {
        missionUI.refresh();
    }

    /// <summary>
    /// NGUI sends OnClick to this object. The click is forwarded with this row's GameObject when a
    /// handler is attached. MissionUI attaches onClickMissionIcon.
    /// </summary>
    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(this.gameObject);
        }
    }
}
