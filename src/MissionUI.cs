/*
 * A popup that lists either common missions (missionType 0) or daily missions (missionType 1).
 * init or a tab click asks the server for the list. resultCallBack stores the Player from the
 * reply, opens an award popup for each LootResult, and calls refresh, which rebuilds one
 * MissionIcon per mission with completed missions first. Until the first reply arrives,
 * localPlayer is null and refresh only clears the grid. Update reads the current player every
 * frame to keep the two tab red dots in step with its hints.
 */
using UnityEngine;
using System.Collections.Generic;


public class MissionUI : PopFVUI
{
    public UIScrollView scrollView;
    public UIGrid grid;
    public UILabel uiName;
    public int missionType;
    private Player localPlayer;
    public UIScrollBar scrollBar;
    
    public UISprite missionRedPoint;
    public UISprite daliyRedPoint;


    public UIButton closeButton;
    private Player player;
    private bool showCommonMissionRedPoint;
    private bool showDailyMissionRedPoint;
    /// <summary>
    /// Rebuilt on every refresh. It is null until the first refresh, and getReportableMissionIcon
    /// searches it.
    /// </summary>
    private List<MissionIcon> iconList;

    void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
        // The panel is shrunk by uiScaleWithDesign and refresh scales the grid back up by the same
        // factor. For example, with a factor of 2 the panel is 0.5 and the grid is 2, so list rows
        // end up at scale 1.
        transform.localScale = Vector3.one / GameRoot.uiScaleWithDesign;
        UIUtil.extendBg("ArenaBG", true, true);
        init();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

        // The player is re-read each frame because showRedPoint needs its current hint values.
        player = DataStore.currentPlayer;
        showRedPoint();
    }
    public void init()
    {
        if (missionType == 0)
        {
            uiName.text = StringConstants.GROW_MISSION;
            MissionAction.viewCommonMissions(new HttpCommand.success(resultCallBack));
        }
        if (missionType == 1)
        {
            uiName.text = StringConstants.DAILY_MISSION;
            MissionAction.viewDailyMissions(new HttpCommand.success(resultCallBack));
        }
    }

    public void showRedPoint()
    {
        // Each sprite is toggled only when its hint changes. Both cached flags start false, so a
        // hint that is false at first leaves the sprite as the prefab set it.
        if(player.getCommonMissionHint() != showCommonMissionRedPoint)
        {
            showCommonMissionRedPoint = player.getCommonMissionHint();
            missionRedPoint.gameObject.SetActive(showCommonMissionRedPoint);
        }
        if(player.getDailyMissionHint() != showDailyMissionRedPoint)
        {
            showDailyMissionRedPoint = player.getDailyMissionHint();
            daliyRedPoint.gameObject.SetActive(showDailyMissionRedPoint);
        }
    }


    public void commonMissionsOnClick()
    {
        missionType = 0;
        uiName.text = StringConstants.GROW_MISSION;
        // Switching tabs sets the scroll bar back to 0 before the new list arrives.
        scrollBar.value = 0;
        MissionAction.viewCommonMissions(new HttpCommand.success(resultCallBack));
    }

    public void dailyMissionOnClick()
    {
        missionType = 1;
        uiName.text = StringConstants.DAILY_MISSION;
        scrollBar.value = 0;
        MissionAction.viewDailyMissions(new HttpCommand.success(resultCallBack));
    }

    /// <summary>
    /// Returns the first icon whose mission can be reported, in display order (completed missions
    /// come first). Returns null when no list has been built yet or none qualify.
    /// </summary>
    public MissionIcon getReportableMissionIcon()
    {
        if(iconList != null)
        {
            foreach (MissionIcon icon in iconList)
            {
                if (icon.localMission.canReport())
                    return icon;
            }
        }
        return null;
    }



    public void refresh()
    {
        iconList = new List<MissionIcon>();
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            GameObject obj = grid.transform.GetChild(i).gameObject;
            // Unity's Destroy takes effect at the end of the frame, so repositionNow asks the grid
            // to lay itself out again afterwards.
            Destroy(obj);
            grid.repositionNow = true;
        }

        if (localPlayer != null)
        {
            if (missionType == 0)
            {
                List<Mission> localMissionList = new List<Mission>();
                // Two passes put missions with progress at or above the requirement first, then
                // the rest, keeping the original order within each group. For example, [A 5/5, B
                // 1/3, C 3/3] becomes [A, C, B].
                for (int i = 0; i < localPlayer.commonMissions.Length; i++)
                {
                    if (localPlayer.commonMissions[i].goalProgress >= localPlayer.commonMissions[i].goalReq)
                    {
                        localMissionList.Add(localPlayer.commonMissions[i]);
                    }
                }

                for (int i = 0; i < localPlayer.commonMissions.Length; i++)
                {

                    if (localPlayer.commonMissions[i].goalProgress < localPlayer.commonMissions[i].goalReq)
                    {
                        localMissionList.Add(localPlayer.commonMissions[i]);
                    }
                }

                for (int i = 0; i < localMissionList.Count; i++)
                {
                    MissionIcon mi = MissionIcon.CreateMissionIcon(grid.gameObject);
                    mi.SetMissionIconData(localMissionList[i]);
                    // SetMissionIconData has already drawn the row. type and missionUI are set
                    // afterwards because only the row's buttons use them.
                    mi.type = missionType;
                    mi.missionUI = this;
                    mi.onClick += onClickMissionIcon;
                    this.iconList.Add(mi);
                }
            }
            else if (missionType == 1)
            {
                List<Mission> localMissionList = new List<Mission>();
                for (int i = 0; i < localPlayer.dailyMissions.Length; i++)
                {
                    if (localPlayer.dailyMissions[i].goalProgress >= localPlayer.dailyMissions[i].goalReq)
                    {
                        localMissionList.Add(localPlayer.dailyMissions[i]);
                    }
                }

                for (int i = 0; i < localPlayer.dailyMissions.Length; i++)
                {

                    if (localPlayer.dailyMissions[i].goalProgress < localPlayer.dailyMissions[i].goalReq)
                    {
                        localMissionList.Add(localPlayer.dailyMissions[i]);
                    }
                }

                for (int i = 0; i < localMissionList.Count; i++)
                {
                    MissionIcon mi = MissionIcon.CreateMissionIcon(grid.gameObject);
                    mi.SetMissionIconData(localMissionList[i]);
                    mi.type = missionType;
                    mi.missionUI = this;
                    mi.onClick += onClickMissionIcon;
                    this.iconList.Add(mi);
                }
            }
            grid.Reposition();
        }
        grid.transform.localScale = Vector3.one * GameRoot.uiScaleWithDesign;       
    }

    public void resultCallBack(Result r = null)
    {
        if (r != null)
        {
            // The first reply object is taken as the Player. If it is not a Player, the `as` cast
            // gives null and refresh only clears the list.
            localPlayer = r.objects[0] as Player;

            for (int i = 0; i < r.objects.Length; i++)
            {
                LootResult result = r.objects[i] as LootResult;

                if (result != null)
                {
                    // Every LootResult in the reply opens its own award popup, each given the
                    // whole result, and plays the completion sound.
                    MissionAwardUI mau = UIUtil.createComponentUI("MissionAwardUI", null) as MissionAwardUI;
                    mau.setShowChestData(r);

                    UIUtil.addBGCB(mau.gameObject, new GameRoot.VVF(mau.fanhui));
                    GameRoot.cameraSound.playAudio(GameRoot.cameraSound.missionComplete1);
                }
            }
        }              
        // Runs even when r is null, redrawing from the Player stored by the previous reply.
        refresh();
    }

    public void onClickMissionIcon(GameObject gameobj)
    {
        print("onClickMissionIcon");
    }

    public void fanhui()
    {
        // Called by MissionIcon before it moves to another screen.
        UIUtil.removeUI(this.gameObject);
    }
}
