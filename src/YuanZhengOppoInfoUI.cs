/*
 * Shows one expedition stage's opponent (name, level, alliance and mech icons) and lets the player
 * start a battle at the next unpassed stage. init stores the stage and the map screen and requests
 * opponent info. The callback fills the labels and builds the icons, using remaining HP for the
 * current stage or the opponent's defense mechs for others. After that, Update keeps the battle
 * button disabled for any stage other than lastPass + 1.
 */
using UnityEngine;

public class YuanZhengOppoInfoUI : PopFVUI
{
    
    public UISprite playerAvatar;
    public UILabel playerNameLabel;
    public UILabel playerVIPLevelLabel;
    public UILabel playerLevelLabel;
    public UILabel playerAllianceNameLabel;
    public UILabel stageOrderLabel;
    public UIGrid mechListGrid;
    public UIButton startBattleBtn;
    
    private YuanZhengMapUI mapUI;
    private SimpleJson.JsonObject infoList;
    
    private bool inited = false;
    private int currStageOrder;

    void Update()
    {
        if (!inited)
        {
            return;
        }
        if (currStageOrder != DataStore.currentPlayer.burningExpedition.lastPass + 1)
        {
            startBattleBtn.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    protected override void Awake()
    {
        inited = false;
    }

    public void init(string order, YuanZhengMapUI mapUI)
    {
        currStageOrder = int.Parse(order);
        this.mapUI = mapUI;
        // Orders are 0-based, so order 0 reads as (1/N), where N is the stage count.
        stageOrderLabel.text = "(" + (currStageOrder + 1) + "/" + GameConstants.YUAN_ZHENG_STAGE_COUNT + ")";
        BurningExpeditionAction.viewOpponInfo(order, viewOpponInfoCallback);
    }

    public void onClickBackBtn()
    {
        // The map refreshes before this popup closes, so it shows any progress made from here.
        mapUI.refreshStatus();
        removeUIWithTween();
    }

    public void onClickStartBattleBtn()
    {
        // Army selection opens only for stages beyond lastPass; the chosen army then starts the
        // battle in deleSelectArmyComplete.
        if (currStageOrder > DataStore.currentPlayer.burningExpedition.lastPass)
        {
            ArmyChoiceUI k = UIUtil.createComponentUI("ArmyChoiceUI") as ArmyChoiceUI;
            k.init(ArmyChoiceUI.SelectType.YUANZHENG_ATTACK_MECH, deleSelectArmyComplete, null, null);
        }
    }

    public void viewOpponInfoCallback(Result re)
    {
        Player p = null;
        BurningExpedition be = null;

        // The last Player and the last BurningExpedition in the result are the ones kept.
        foreach (object o in re.objects)
        {
            if (o is Player)
            {
                p = o as Player;
            }
            else if (o is BurningExpedition) {
                be = o as BurningExpedition;
            }
        }

        playerNameLabel.text = p.name;
        playerLevelLabel.text = p.level.ToString();
        if (p.alliance == null)
        {
            playerAllianceNameLabel.text = StringConstants.NO_ALLIANCE;
        }
        else
        {
            playerAllianceNameLabel.text = p.alliance.name;
        }
        
        // For the stage right after lastPass, opponInfos is parsed into infoList and the icons
        // come from curOpponBattleTeam with remaining HP. Any other stage shows the opponent's
        // defense army.
        if (currStageOrder != be.lastPass + 1)
        {
            initOppoMechWithU(p);            
        }
        else {
            string s = be.opponInfos;
            object o1;
            SimpleJson.SimpleJson.TryDeserializeObject(be.opponInfos, out o1);
            infoList = o1 as SimpleJson.JsonObject;

            BattleTeam bt = be.curOpponBattleTeam;
            initOppoMechWithBU(bt);
        }

        Debug.Log(be.opponInfos);

        mechListGrid.repositionNow = true;
        inited = true;
    }

    private void initOppoMechWithBU(BattleTeam obt) {
        if (obt != null && obt.battleMechList != null)
        {
            foreach (BattleMech m in obt.battleMechList)
            {
                float currHP = getCurrHPById(m.mechId);
                ArmorIcon ai = ArmorIcon.CreateArmorIcon(genTMS(m, currHP), mechListGrid.gameObject, false);
                // A remaining HP of exactly 0 marks the icon as dead.
                if (currHP == 0)
                {
                    ai.showDead = true;
                }

                ai.transform.localScale = Vector3.one * 0.8f;
            }

        }
    }

    private void initOppoMechWithU(Player oppo) { 
        if(oppo != null && oppo.defArmy != null){
            foreach (Mech m in oppo.defArmy.mechList)
            {
                ArmorIcon ai = ArmorIcon.CreateArmorIcon(m, mechListGrid.gameObject, false, false, true);
                ai.transform.localScale = Vector3.one * 0.8f;
            }
        }
    }

    

    /// <summary>
    /// Builds icon data from a battle mech. A negative currHP, which getCurrHPById returns when
    /// there is no saved info, becomes full HP; strengthen and color are set to 0.
    /// </summary>
    private ArmorIcon.TempMechStruct genTMS(BattleMech bm, float currHP) {
        ArmorIcon.TempMechStruct tms = new ArmorIcon.TempMechStruct();
        tms.avatar = bm.getMainBodyPrefab();
        tms.level = bm.level;
        tms.maxHP = bm.maxHp;
        tms.currHP = currHP;
        if(currHP < 0)
        {
            tms.currHP = tms.maxHP;
        }
        tms.strengthen = 0;
        tms.color = 0;
        tms.generation = bm.generation;

        return tms;
    }

    /// <summary>
    /// Looks up the id as a whole-number string, so 1234.0 becomes "1234". Returns the saved
    /// restHp, 0 when infoList has entries but not this id, and -1 when infoList is missing or
    /// empty or the entry has no restHp.
    /// </summary>
    private float getCurrHPById(double id) {
        string idStr = ((long)id) + "";

        if (infoList != null && infoList.Count > 0)
        {
            object o;
            if (infoList.TryGetValue(idStr, out o))
            {
                object o1;
                SimpleJson.JsonObject obj = o as SimpleJson.JsonObject;
                if (obj.TryGetValue("restHp", out o1))
                {
                    return float.Parse(o1.ToString());
                }
            }
            else
            {
                return 0;
            }
        }

        return -1;
    }

    /// <summary>
    /// Only the mech list, the command ship list and the stage order are passed on; the soldier and
    /// super mech lists are not used.
    /// </summary>
    private void deleSelectArmyComplete(string mechListStr, string soldierConfigListStr, string commandShipListStr, string superMechListStr)
    {
        GameManager.getInstance().startYuanZhengBattle(mechListStr, commandShipListStr,
                                                        currStageOrder.ToString());
    }
}
