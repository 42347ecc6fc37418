/*
 * Shows an alliance in a pop-up with member, ship and campaign tabs. init switches to the member
 * tab and, when the current player belongs to an alliance, requests that alliance by its string
 * id. resultCallBack stores the reply in localAlliance, and refresh rebuilds the header labels and
 * the sorted member grid from it. The ship and campaign panels are handed localAlliance when their
 * tab opens, so they see whatever the last reply held. gotoCampaignPanel, if set before the first
 * refresh, makes that refresh open the campaign tab once and then clears itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AllianceInfoUI : PopFVUI
{
    public UILabel returnLabel;
    public UILabel title;
    public UILabel memberLabel;
    public UILabel campaignLabel;
    public UILabel starshipLabel;
    public UILabel noticeLabel;
    public UILabel qq_Label;
    public UILabel b_memberLabel;//成员0
    public UILabel b_postLabel;//职位1
    public UILabel b_levelLabel;//等级2
    public UILabel b_TrophyLabel;//战功3
    public UILabel b_offerLabel;//贡献4
    public AttributeIcon tokenIcon;

    public UILabel level;
    public UILabel alliancename;
    public UILabel number;
    public UILabel allianceNotice;
    public UILabel qqLabel;
    public UIGrid grid;
    public UILabel exitButtonLabel;

    private Alliance localAlliance;
    private UISprite highLightSprite;

    public ShipPanel shipPanel;
    public AllianceCampaignPanel campaignPanel;
    public UIWidget memberPanel;

    public UILabel idLabel;
    public bool gotoCampaignPanel=false;

    public UIToggle campaignBtn;
    public UISprite campIcon;

    public UISlider expSlider;
    public UILabel expLabel;
    protected override void Awake()
    {
        // Both are looked up by fixed child names, so the prefab needs a "SliderBar" child with a
        // "Label" child under it.
        expSlider = transform.FindChild("SliderBar").GetComponent<UISlider>();
        expLabel = expSlider.transform.FindChild("Label").GetComponent<UILabel>();

        base.Awake();
    }
    protected override void Start()
    {
        base.Start();
        UIUtil.extendBg("ArenaBG", true, true);
        transform.parent.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
        transform.parent.GetComponent<UIPanel>().startingRenderQueue = 2990;
        init();
        GameRoot.uibg.SetActive(false);
        title.text = StringConstants.ALLIANCE_INFO_UI_TITLE;
    }

    protected override void Update()
    {
        base.Update();
    }
    public void init()
    {
        onClickMemberButton();
        Player player = DataStore.currentPlayer;
        // With no alliance no request is sent, so refresh is not reached from here and the labels
        // keep their prefab text.
        if (player.alliance!=null)
        {
            AllianceAction.viewAlliance(player.alliance.getStringId(), resultCallBack);
        }

    }
    /// <summary>
    /// Refreshes whichever tab is showing. The member tab is reloaded from the server, the ship tab
    /// is rebuilt from the cached localAlliance, and the campaign tab is left as it is.
    /// </summary>
    public override void onReview()
    {
        if (memberPanel.gameObject.activeSelf)
        {
            init();
        }
        else if (shipPanel.gameObject.activeSelf)
        {
            onClickShipButton();
        }
        GameRoot.uibg.SetActive(false);
    }
    public void refresh()
    {
        if (grid == null)
        {
            return;
        }
        if (localAlliance != null)
        {
            expSlider.value = (float)(localAlliance.expCurLevel / localAlliance.expNextLevel);
            expLabel.text = localAlliance.expCurLevel + "/" + localAlliance.expNextLevel;


            // Destroy takes effect at the end of the frame, so childCount stays fixed during the
            // loop and every old icon is removed before the new ones are added.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                GameObject gobj = grid.transform.GetChild(i).gameObject;
                UnityEngine.Object.Destroy(gobj);
                grid.repositionNow = true;
            }

            Player player = DataStore.currentPlayer;
            // A leader (allianceJob 0) viewing their own alliance gets RUN_ALLIANCE, and everyone
            // else gets the exit label. exitButton tests the same condition, so the label and the
            // action match.
            if (player.allianceJob == 0 && player.alliance == localAlliance)
            {
                exitButtonLabel.text = StringConstants.RUN_ALLIANCE;
            }
            else
            {
                exitButtonLabel.text = StringConstants.ALLIANCE_INFO_UI_RBG_EXIT_LABEL;
            }
            //派系标示
            if (localAlliance.camp == null)
            {
                campIcon.gameObject.SetActive(false);
            }
            else
            {
                campIcon.spriteName = StringConstants.CAMP_SIDE_ICON[localAlliance.camp.side];
            }

            level.text = localAlliance.level.ToString();
            alliancename.text = localAlliance.name;
            number.text = localAlliance.memberAmount.ToString() + "/" + localAlliance.memberLimit.ToString();

            allianceNotice.text = localAlliance.innerPost;
            // On the isTXWY platform the QQ field is blank. Elsewhere allianceQQ is turned into
            // text by appending an empty string.
            if (PlatformManager.isTXWY())
            {
                qqLabel.text = string.Empty;
            }
            else
            {
                qqLabel.text = localAlliance.allianceQQ + string.Empty;
            }

            idLabel.text = localAlliance.number.ToString();


            //显示成员信息
            Player[] players = localAlliance.memberList;
            List<Player> myplayers = new List<Player>();
            myplayers.AddRange(players);
            myplayers.Sort((Player a, Player b) => { return this.compareByContribute(a, b); });
            for (int i = 0; i < myplayers.Count; i++)
            {
                AllianceMemberIcon icon = AllianceMemberIcon.CreateIcon(grid.gameObject);
                icon.onClick += onClickAllianceIcon;
                icon.infoUI = this;
                icon.SetData(myplayers[i]);
            }
            grid.Reposition();

            tokenIcon.setAmount((float)DataStore.currentPlayer.allianceToken);
        }

        // This runs after the alliance data is drawn, so campaignPanel.init receives the fresh
        // localAlliance. campaignBtn.value keeps the toggle in step with the panel, and clearing
        // the flag keeps later refreshes on the current tab.
        if (gotoCampaignPanel)
        {
            onClickCampaignButton();
            campaignBtn.value = true;
            gotoCampaignPanel = false;
        }
    }

    /// <summary>
    /// Sort order for the member list: a lower allianceJob comes first (0 leader, 1 deputy, 2
    /// member, as AllianceMemberIcon labels them), and within the same job a higher contribution
    /// comes first. For example, jobs 2, 0, 1 sort as 0, 1, 2, and two members of job 2 with 50 and
    /// 80 sort as 80 then 50. allianceData is read whenever two jobs are equal.
    /// </summary>
    private int compareByContribute(Player a, Player b)
    {
        if (a.allianceJob < b.allianceJob)
            return -1;
        else if (a.allianceJob > b.allianceJob)
            return 1;

        if (a.allianceData.contribution > b.allianceData.contribution)
            return -1;
        else if (a.allianceData.contribution < b.allianceData.contribution)
            return 1;

        return 0;
    }



    /// <summary>
    /// A null result skips the assignment and redraws the current localAlliance. The cast uses
    /// "as", so a reply whose first object is not an Alliance leaves localAlliance null, and
    /// refresh then skips the alliance section.
    /// </summary>
    public void resultCallBack(Result r = null)
    {
        if (r != null)
        {
            localAlliance = r.objects[0] as Alliance;
        }
        refresh();
    }

    public void applyListButton()
    {
        AllianceApplyListUI allianceApplyListUI = UIUtil.createComponentUI("AllianceApplyListUI") as AllianceApplyListUI;
    }

    /// <summary>
    /// The leader of the shown alliance is taken to AllianceApplyListUI. Anyone else gets a confirm
    /// tip whose confirm action calls sureQuitAlliance, which closes this screen through
    /// quitAllianceCallBack.
    /// </summary>
    public void exitButton()
    {
        Player player = DataStore.currentPlayer;
        if (player.allianceJob == 0 && player.alliance == localAlliance)
        {
            AllianceApplyListUI allianceApplyListUI = UIUtil.createComponentUI("AllianceApplyListUI") as AllianceApplyListUI;
        }
        else
        {
            TipUtil.createCommonTip(StringConstants.SURE_QUIT_CONTRIBUTE_CLEAN,sureQuitAlliance);
        }
    }
    public void sureDisbandAlliance()
    {
        AllianceAction.disbandAlliance(quitAllianceCallBack);
    }
    public  void sureQuitAlliance()
    {
        AllianceAction.quitAlliance(quitAllianceCallBack);
    }


    public void onClickAllianceIcon(GameObject gameobj)
    {

        AllianceMemberPanel icon = UIUtil.createComponentUI("AllianceMemberPanel") as AllianceMemberPanel;
        icon.allianceinfo = this;
        icon.init(gameobj.GetComponent<AllianceMemberIcon>().localPlayer);
    }

    public void OnClick()
    {
    }

    public void quitAllianceCallBack(Result r)
    {
        fanhui();
    }

    public void fanhui()
    {
        removeUIWithoutTween();
    }

    public void onClickAllianceStoreButton()
    {
        MilitaryStoreUI militaryStoreUI = UIUtil.createComponentUI("MilitaryStoreUI") as MilitaryStoreUI;
        militaryStoreUI.storeType = StoreType.ALLIANCE_STORE;
    }

    /// <summary>
    /// Each tab handler shows its own panel and hides the other two. The ship and campaign panels
    /// are given localAlliance, which stays null until the first reply arrives.
    /// </summary>
    public void onClickShipButton()
    {
        campaignPanel.gameObject.SetActive(false);
        memberPanel.gameObject.SetActive(false);
        shipPanel.gameObject.SetActive(true);
        shipPanel.init(localAlliance);
    }

    public void onClickMemberButton()
    {
        memberPanel.gameObject.SetActive(true);
        campaignPanel.gameObject.SetActive(false);
        shipPanel.gameObject.SetActive(false);
    }
    public void onClickCampaignButton()
    {
        memberPanel.gameObject.SetActive(false);
        shipPanel.gameObject.SetActive(false);
        campaignPanel.gameObject.SetActive(true);
        campaignPanel.init(localAlliance);
    }

    /// <summary>
    /// A leader, matched by name, whose alliance has side -1 opens AllianceSideUI. Anyone else
    /// needs at least starWarLevelLimit level, and the player's own alliance, not localAlliance,
    /// must have a camp; all UI is then closed and the universe opens. Below that level a tip names
    /// the required level.
    /// </summary>
    public void onClickTeamButton()
    {
        if (localAlliance.side == -1&&localAlliance.leaderName == DataStore.currentPlayer.name)
        {
            AllianceSideUI allianceSideUI = UIUtil.createComponentUI("AllianceSideUI") as AllianceSideUI;
        }
        else
        {
            Player player = DataStore.currentPlayer;
            if (player.level >= DataStore.gameConfiguration.starWarLevelLimit)
            {
                if (DataStore.currentPlayer.alliance.camp == null)
                {
                    TipUtil.createInfoTip(StringConstants.ALLIANCE_LEADER_NO_SIDE);
                    return;
                }
                UIUtil.removeAllUI();

                ManorManager.getInstance().openUniverse();
            }
            else
            {
                TipUtil.createInfoTip(string.Format(StringConstants.COMMONDER_ACHIEVE, DataStore.gameConfiguration.starWarLevelLimit) + StringConstants.LEVEL_UNLOCK_STARWAR);
            }
        }
        if (DataStore.currentPlayer.allianceJob <= 1)
        {
        }
    }

    /// <summary>
    /// Back from a zerg attack the alliance screen opens on its campaign tab, in a panel of its own
    /// as the HUD's button opens it.
    /// </summary>
    public static void deleMCFgotoAllienceCpgUI()
    {
        // The flag is set after creation and read only in refresh, which runs from the alliance
        // reply, so it is in place by the first refresh.
        AllianceInfoUI info = UIUtil.createComponentUI("AllianceInfoUI", null, true) as AllianceInfoUI;
        info.gotoCampaignPanel = true;
    }

    public void onClickMechTeamButton()
    {
        MechTeamUI mechTeamUI = UIUtil.createComponentUI("MechTeamUI") as MechTeamUI;
    }
}
