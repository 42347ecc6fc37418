/*
 * Builds a pop-up where the player picks units for a battle: regular mechs, at most one command
 * ship, at most one super mech, and soldier configurations, with limits that depend on the mode
 * passed to init. init resets the state and loads mech data straight away, then asks for the
 * unlocked soldiers through a callback. Update waits until both data flags are set, builds the
 * grids once, and exposes inited one frame later. Clicking an icon toggles its unit, keeping the
 * unit's selected flag, the selected dictionaries or single fields, and the paired icons in the
 * stored and selected grids in step. Confirming checks the minimum counts and saves the chosen ids
 * to PlayerPrefs for the next opening. It may then ask for confirmation while slots are still
 * free, and finally passes comma-separated strings to the caller's delegate and removes the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ArmyChoiceUI : PopFVUI
{

    /// <summary>
    /// Battle mode the window is opened for. init takes the limits, button label and title from it,
    /// initGrids takes the layout from it, and it picks which PlayerPrefs key holds the saved
    /// lineup.
    /// </summary>
    public enum SelectType
    {
        PVE_ATTACK_ARMY = 0,
        PVP_ATTACK_ARMY = 1,
        DUEL_TOWER_DEFEND_MECH = 2,
        DUEL_TOWER_ATTACK_MECH = 3,
        BASE_DEFEND_MECH = 4,
        YUANZHENG_ATTACK_MECH = 5,
        CARGO_SHIP_MECH = 6
    }

    /// <summary>
    /// Orders units in the stored mech grid: super mechs before all others, then higher generation
    /// first, then higher level first. Example: generation 3 as x against generation 2 as y gives 2
    /// - 3 = -1, so the generation 3 unit is placed first.
    /// </summary>
    public class MechComparer : IComparer<Mech>
    {
        //指挥机排在最前面
        public int Compare(Mech x, Mech y)
        {
            if (x.isSuperMech() && !y.isSuperMech())
                return -1;
            if (y.isSuperMech() && !x.isSuperMech())
                return 1;

            int comparedValue = y.generation - x.generation;
            if (comparedValue != 0)
                return comparedValue;

            // Reached only when both or neither are super mechs and their generations match; equal
            // levels return 0.
            return y.level - x.level;
        }
    }

    /// <summary>
    /// Set on the frame initView runs. The next Update turns it into inited, so inited becomes true
    /// one frame after the icons are created.
    /// </summary>
    private bool readyToInited = false;

    public GameObject choiceFR;

    public UIWidget selectWidgetNormal;
    public UIWidget selectWidgetArena;
    public UIWidget selectWidgetBaseDefence;
    public UIWidget storedSoldierListView;
    public UIWidget storedMechListView;
    public UIWidget storedCommandShipListView;

    private UIWidget selectedSoldierListView;
    private UIWidget selectedMechListView;
    private UIWidget selectedCommandShipListView;
    private UIWidget selectedSuperMechListView;

    //UIGrid
    private UIGrid selectedMechGrid;
    private UIGrid storedMechGrid;
    private UIGrid selectedSoldierGrid;
    private UIGrid storedSoldierGrid;
    private UIGrid selectedShipGrid;
    private UIGrid storedShipGrid;
    private UIGrid selectedSuperMechGrid;
    private UIGrid storedSuperMechGrid;

    public UIButton confirmButton;
    public UILabel titleLabel;

    /// <summary>
    /// Guards the public getters, which return 0, null or false until it is true.
    /// </summary>
    public bool inited { get; private set; }

    /// <summary>
    /// Every branch of init overwrites all eight min and max fields, so these defaults only hold
    /// before init has run.
    /// </summary>
    private int minCommandShipNum = 0;
    private int minSuperMechNum = 0;
    //max select number.

    private int maxSoldierNum = 3;
    private int maxMechNum = 3;
    private int maxCommandShipNum = 1;
    private int maxSuperMechNum = 1;

    //min select number
    private int minSoldierNum = 1;
    private int minMechNum = 1;

    public delegate void selectMechAndSoldierDelegate(string mechListStr, string soldierConfigListStr, string commandShipListStr, string superMechListStr);

    /// <summary>
    /// Caller's callback. confirmSelection invokes it with the regular mech ids, the soldier
    /// labels, the command ship id and the super mech id, passing null for an absent ship or super
    /// mech.
    /// </summary>
    private selectMechAndSoldierDelegate selDel;

    private ArmyChoiceUI.SelectType selectType;
    //all soldiers and mechs in store
    private Dictionary<string, SoldierConfig> storedSoldierConfigList;
    private Dictionary<string, Mech> storedMechList;
    private Dictionary<string, Mech> storedCommandShipList;
    private Dictionary<string, Mech> storedSuperMechList;

    //selected soldiers and mechs.
    private Dictionary<string, SoldierConfig> selectedSoldierConfigList;
    /// <summary>
    /// Regular mechs and soldiers can have several entries. The command ship and the super mech are
    /// single fields, so no more than one of each can be chosen.
    /// </summary>
    private Dictionary<string, Mech> selectedMechList;
    private Mech selectedCommandShip;
    private Mech selectedSuperMech;

    private MechComparer comparer = new MechComparer();
    /// <summary>
    /// Set by init to true only in expedition mode and passed to every ArmorIcon this class
    /// creates.
    /// </summary>
    private bool showHP = false;

    protected override void Update() {
        base.Update();
        if (readyToInited)
            inited = true;
        if (!inited && mechDataReady && soldierDataReady)
        {
            initView();
            readyToInited = true;
        }
    }

    /// <summary>
    /// Both must be true before Update builds the view. The mech flag is set at the end of
    /// initMechData and the soldier flag at the end of viewUnlockSoldierListCallback, or directly
    /// in init when that data is not needed.
    /// </summary>
    private bool mechDataReady = false;
    private bool soldierDataReady = false;

    /// <summary>
    /// PlayerPrefs keys for the last confirmed lineup of each mode. Mech entries hold comma-joined
    /// ids and soldier entries hold comma-joined labels.
    /// </summary>
    public static readonly string LOCAL_INFO_PVE_ATTACK_SOLDIER = "PVEAttackSoldierConfig";
    public static readonly string LOCAL_INFO_PVE_ATTACK_MECH = "PVEAttackMechID";

    public static readonly string LOCAL_INFO_PVP_ATTACK_MECH = "PVPAttackMechID";
    public static readonly string LOCAL_INFO_PVP_ATTACK_SOLDIER = "PVEAttackSoldierConfig";

    public static readonly string LOCAL_INFO_DUEL_TOWER_MECH = "DuelTowerAttackMechID";

    public static readonly string LOCAL_INFO_EXPEDITION_MECH = "ExpeditionAttackMechID";

    public static readonly string LOCAL_INFO_CARGO_SHIP_MECH = "CargoShipAttackShipID";

    //buffer for call back ,get value when call back. 
    private string tempMechStr=string.Empty;
    private string tempSoldierStr=string.Empty;
    private string tempAllMechStr = string.Empty;

    /// <summary>
    /// Entry point, to be called before the view can build. Per mode it sets: duel tower and cargo
    /// ship modes, 1 to 4 mechs plus an optional ship and super mech with no soldiers; base
    /// defence, 0 to 1 mech only; expedition, 1 to 4 mechs plus an optional ship; PVE and PVP, 1 to
    /// 3 mechs, 1 to 3 soldiers and an optional ship. Non-null selectedMechs replaces the saved
    /// mech lineup. Soldiers fall back to the saved lineup whenever no configs are passed.
    /// </summary>
    public void init(ArmyChoiceUI.SelectType selType, selectMechAndSoldierDelegate confirmBtnCallback, Mech[] selectedMechs = null, SoldierConfig[] selectedSoldierConfigs = null)
    {
        //init the local variables.
        this.selectType = selType;
        selDel = confirmBtnCallback;

        //reset status.
        inited = false;
        soldierDataReady = false;
        mechDataReady = false;

        if (selectType == SelectType.DUEL_TOWER_ATTACK_MECH ||
           selectType == SelectType.DUEL_TOWER_DEFEND_MECH ||
           selectType == SelectType.CARGO_SHIP_MECH)
        {
            minMechNum = 1;
            maxMechNum = 4;

            minSoldierNum = 0;
            maxSoldierNum = 0;

            maxCommandShipNum = 1;
            minCommandShipNum = 0;

            maxSuperMechNum = 1;
            minSuperMechNum = 0;

            // Among the three modes of this branch, only duel tower defence gets the confirm text
            // and the defend title. The other two get the fight text and title.
            if (selectType == SelectType.DUEL_TOWER_DEFEND_MECH)
            {
                confirmButton.transform.Find("AttackLabel").GetComponent<UILabel>().text = StringConstants.SURE;
                titleLabel.text = StringConstants.DEFEND_LINEUP;
            }else if (selectType == SelectType.CARGO_SHIP_MECH)
            {
                confirmButton.transform.Find("AttackLabel").GetComponent<UILabel>().text = StringConstants.FIGHT;
                titleLabel.text = StringConstants.FIGHT_LINEUP;
            }
            else
            {
                confirmButton.transform.Find("AttackLabel").GetComponent<UILabel>().text = StringConstants.FIGHT;
                titleLabel.text = StringConstants.FIGHT_LINEUP;
            }
        }else if (selectType == SelectType.BASE_DEFEND_MECH)
        {
            minMechNum = 0;
            maxMechNum = 1;

            maxCommandShipNum = 0;
            minCommandShipNum = 0;
            minSoldierNum = 0;
            maxSoldierNum = 0;
            maxSuperMechNum = 0;
            minSuperMechNum = 0;

            confirmButton.transform.Find("AttackLabel").GetComponent<UILabel>().text = StringConstants.SURE;
            titleLabel.text = StringConstants.BASE_DEFEND_LINEUP;
        }
        else if (selectType == ArmyChoiceUI.SelectType.YUANZHENG_ATTACK_MECH) {
            minMechNum = 1;
            maxMechNum = 4;

            maxCommandShipNum = 1;
            minCommandShipNum = 0;

            minSoldierNum = 0;
            maxSoldierNum = 0;
            maxSuperMechNum = 0;
            minSuperMechNum = 0;

            confirmButton.transform.Find("AttackLabel").GetComponent<UILabel>().text = StringConstants.EXPEDITION;
            titleLabel.text = StringConstants.FIGHT_LINEUP;
        }
        else
        {
            minMechNum = 1;
            maxMechNum = 3;
            maxCommandShipNum = 1;
            minCommandShipNum = 0;

            minSoldierNum = 1;
            maxSoldierNum = 3;
            maxSuperMechNum = 0;
            minSuperMechNum = 0;

            confirmButton.transform.Find("AttackLabel").GetComponent<UILabel>().text = StringConstants.EXPEDITION;
            titleLabel.text = StringConstants.FIGHT_LINEUP;
        }

        showHP = selectType == SelectType.YUANZHENG_ATTACK_MECH;
        // Every branch above leaves this sum above zero, so initMechData always runs here. The
        // else branch still marks the data ready so that Update is not left waiting.
        if (maxMechNum + maxCommandShipNum + maxSuperMechNum > 0)
            initMechData(selectedMechs);
        else
            mechDataReady = true;

        //init the soldier data.
        if (needSelectSoldier())
            initSoldierData(selectedSoldierConfigs);
        else
            soldierDataReady = true;
    }

    /// <summary>
    /// Reads the saved mech ids for the current mode. Modes without a key (base defence, duel tower
    /// defence) keep the empty string and return an empty array. Example: "12,34," splits into
    /// "12", "34" and an empty entry, and that empty entry later matches no stored key and is
    /// skipped.
    /// </summary>
    private string[] getLocalMechIDList() {
        string localMechIDListStr = string.Empty;
        if (selectType == SelectType.DUEL_TOWER_ATTACK_MECH)
            localMechIDListStr = PlayerPrefs.GetString(LOCAL_INFO_DUEL_TOWER_MECH);
        else if (selectType == SelectType.PVE_ATTACK_ARMY)
            localMechIDListStr = PlayerPrefs.GetString(LOCAL_INFO_PVE_ATTACK_MECH);
        else if (selectType == SelectType.PVP_ATTACK_ARMY)
            localMechIDListStr = PlayerPrefs.GetString(LOCAL_INFO_PVP_ATTACK_MECH);
        else if (selectType == SelectType.YUANZHENG_ATTACK_MECH)
            localMechIDListStr = PlayerPrefs.GetString(LOCAL_INFO_EXPEDITION_MECH);
        else if (selectType == SelectType.CARGO_SHIP_MECH)
            localMechIDListStr = PlayerPrefs.GetString(LOCAL_INFO_CARGO_SHIP_MECH);

        string[] localMechIDList = null;
        if (localMechIDListStr != null && localMechIDListStr.Length > 0)
        {
            // IndexOf must be above 0, so a string that starts with a comma is kept whole as a
            // single id.
            if (localMechIDListStr.IndexOf(",") > 0)
                localMechIDList = localMechIDListStr.Split(',');
            else
                localMechIDList = new string[] { localMechIDListStr };//only one.
        }
        else
        {
            localMechIDList = new string[0];
        }
        return localMechIDList;
    }

    /// <summary>
    /// Same parsing as getLocalMechIDList. Only PVE and PVP have soldier keys, so every other mode
    /// returns an empty array.
    /// </summary>
    private string[] getLocalSoldierConfigs()
    {
        string localSoldierConfigListStr = string.Empty;
        if (selectType == SelectType.PVE_ATTACK_ARMY)
            localSoldierConfigListStr = PlayerPrefs.GetString(LOCAL_INFO_PVE_ATTACK_SOLDIER);
        else if (selectType == SelectType.PVP_ATTACK_ARMY)
            localSoldierConfigListStr = PlayerPrefs.GetString(LOCAL_INFO_PVP_ATTACK_SOLDIER);
        string[] localSoldierConfigs = null;
        if (localSoldierConfigListStr != null && localSoldierConfigListStr.Length > 0)
        {
            if (localSoldierConfigListStr.IndexOf(",") > 0)
                localSoldierConfigs = localSoldierConfigListStr.Split(',');
            else
                localSoldierConfigs = new string[] { localSoldierConfigListStr };//only one.
        }
        else
        {
            localSoldierConfigs = new string[0];
        }
        return localSoldierConfigs;
    }

    /// <summary>
    /// Called once from Update after both data sets are ready. initGrids must run first because the
    /// list-view methods read the selected widgets it looks up.
    /// </summary>
    private void initView()
    {
        initGrids();

        //filling the mech icons.
        if (maxMechNum > 0)
            initMechListView();

        if (maxSoldierNum > 0)
        {
            initSoldierListView();
        }
        else
        {
            storedSoldierListView.gameObject.SetActive(false);
        }

        // Hides the stored ship list in modes with no ship slot. Only base defence sets
        // maxCommandShipNum to 0.
        if (maxCommandShipNum <= 0)
        {
            storedCommandShipListView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows one of three selected-unit panels. Base defence and the arena-style modes (duel tower,
    /// cargo ship, expedition) move the stored mech list 443 units left, widen it to 875 and allow
    /// six icons per row. The normal panel (PVE, PVP) keeps the list as placed and also looks up
    /// the soldier slot. Widgets that are not looked up stay null; later code avoids them only
    /// because the matching limits are zero.
    /// </summary>
    private void initGrids() {
        if (selectType == SelectType.BASE_DEFEND_MECH)
        {
            selectWidgetNormal.gameObject.SetActive(false);
            selectWidgetArena.gameObject.SetActive(false);
            selectWidgetBaseDefence.gameObject.SetActive(true);
            var selectWidgetTemp = selectWidgetBaseDefence;
            selectedMechListView = selectWidgetTemp.transform.FindChild("SelectedWidgetMech").GetComponent<UIWidget>();
            storedMechListView.transform.localPosition += new Vector3(-443, 0, 0);
            storedMechListView.width = 875;

            //grids
            this.storedMechGrid = storedMechListView.GetComponentInChildren<UIGrid>();
            this.storedMechGrid.maxPerLine = 6;

        }
        else if (selectType == SelectType.DUEL_TOWER_ATTACK_MECH ||
                 selectType == SelectType.DUEL_TOWER_DEFEND_MECH ||
                 selectType == SelectType.CARGO_SHIP_MECH ||
                 selectType == SelectType.YUANZHENG_ATTACK_MECH)
        {
            selectWidgetNormal.gameObject.SetActive(false);
            selectWidgetArena.gameObject.SetActive(true);
            selectWidgetBaseDefence.gameObject.SetActive(false);
            var selectWidgetTemp = selectWidgetArena;
            selectedMechListView = selectWidgetTemp.transform.FindChild("SelectedWidgetMech").GetComponent<UIWidget>();
            selectedCommandShipListView = selectWidgetTemp.transform.FindChild("SelectedWidgetShip").GetComponent<UIWidget>();
            selectedSuperMechListView = selectWidgetTemp.transform.FindChild("SelectedWidgetSuperMech").GetComponent<UIWidget>();
            storedMechListView.transform.localPosition += new Vector3(-443, 0, 0);
            storedMechListView.width = 875;

            //grids
            this.storedMechGrid = storedMechListView.GetComponentInChildren<UIGrid>();
            this.storedMechGrid.maxPerLine = 6;
        }
        else
        {
            selectWidgetNormal.gameObject.SetActive(true);
            selectWidgetArena.gameObject.SetActive(false);
            selectWidgetBaseDefence.gameObject.SetActive(false);
            //widgets
            var selectWidgetTemp = selectWidgetNormal;
            selectedMechListView = selectWidgetTemp.transform.FindChild("SelectedWidgetMech").GetComponent<UIWidget>();
            selectedCommandShipListView = selectWidgetTemp.transform.FindChild("SelectedWidgetShip").GetComponent<UIWidget>();
            selectedSoldierListView = selectWidgetTemp.transform.FindChild("SelectedWidgetSoldier").GetComponent<UIWidget>();
        }
    }

    /// <summary>
    /// Fetches the grids and creates one stored icon per unit, plus a second icon in the selected
    /// grid for each unit that starts out selected. Both icons of a pair get the select flag. Ship
    /// and super mech grids are fetched only when their limit is positive. When the limit is zero
    /// the matching stored dictionary is empty, so the loops below never touch a null grid.
    /// </summary>
    private void initMechListView()
    {
        this.selectedMechGrid = selectedMechListView.GetComponentInChildren<UIGrid>();
        this.storedMechGrid = storedMechListView.GetComponentInChildren<UIGrid>();
        if (maxCommandShipNum > 0)
        {
            this.selectedShipGrid = selectedCommandShipListView.GetComponentInChildren<UIGrid>();
            this.storedShipGrid = storedCommandShipListView.GetComponentInChildren<UIGrid>();
        }

        if (maxSuperMechNum > 0)
        {
            this.selectedSuperMechGrid = selectedSuperMechListView.GetComponentInChildren<UIGrid>();
        }
        else if (selectedSuperMechListView!=null)
        {
            selectedSuperMechListView.gameObject.SetActive(false);
        }

        foreach (Mech mech in storedMechList.Values)
        {
            mech.selected = false;
            ArmorIcon icon = addArmorIcon(mech, false);
            // Regular mechs are matched by string id, so a selected mech only needs the same id as
            // the stored one, not the same object.
            if (selectedMechList.ContainsKey(mech.getStringId()))
            {
                ArmorIcon selectedIcon = addArmorIcon(mech, true);
                mech.selected = true;
                icon.setSelectFlag(true);
                selectedIcon.setSelectFlag(true);
            }
        }

        foreach (Mech titan in storedSuperMechList.Values)
        {
            titan.selected = false;
            ArmorIcon icon = addArmorIcon(titan, false);
            // Super mechs and command ships are matched by reference. A selected unit that is not
            // the same object as a stored one gets no icon.
            if (titan == selectedSuperMech)
            {
                ArmorIcon selectedIcon = addSuperMechIcon(titan, true);
                titan.selected = true;
                icon.setSelectFlag(true);
                selectedIcon.setSelectFlag(true);
            }
        }

        foreach (Mech ship in storedCommandShipList.Values)
        {
            ArmorIcon icon = addCommandShipIcon(ship, false);
            if (ship == selectedCommandShip)
            {
                ArmorIcon selectedIcon = addCommandShipIcon(selectedCommandShip, true);
                ship.selected = true;
                icon.setSelectFlag(true);
                selectedIcon.setSelectFlag(true);
            }
        }

        // Only the stored grid is custom sorted, through sortByOrder and MechComparer. The
        // selected grid keeps the order in which icons are created.
        storedMechGrid.sorting = UIGrid.Sorting.Custom;
        storedMechGrid.onCustomSort = sortByOrder;

        storedMechGrid.repositionNow = true;
        selectedMechGrid.repositionNow = true;
    }

    /// <summary>
    /// Mirrors the mech part for soldiers: one stored icon each, plus a selected icon when the
    /// label is in selectedSoldierConfigList.
    /// </summary>
    private void initSoldierListView()
    {
        //grids
        this.selectedSoldierGrid = selectedSoldierListView.GetComponentInChildren<UIGrid>();
        this.storedSoldierGrid = storedSoldierListView.GetComponentInChildren<UIGrid>();
        //soldier icons.

        foreach (SoldierConfig soldierConfig in storedSoldierConfigList.Values)
        {
            soldierConfig.selected = false;
            SimpleSoldierIcon storeSoldierIcon = addSoldierIcon(soldierConfig, false);
            if (selectedSoldierConfigList.ContainsKey(soldierConfig.getLabel()))
            {
                
                SimpleSoldierIcon selectedIcon = addSoldierIcon(soldierConfig, true);
                soldierConfig.selected = true;
                storeSoldierIcon.setSelectFlag(true);
                
                selectedIcon.setSelectFlag(true);
            }
        }

        storedSoldierGrid.repositionNow = true;
        selectedSoldierGrid.repositionNow = true;
    }

    //mech icon click delegate
    private void onClickMechIcon(GameObject mechaIcon)
    {
        GameRoot.cameraSound.playAudio(GameRoot.cameraSound.equiptAccessory);
        Mech mech = null;
        if (mechaIcon.GetComponent<ArmorIcon>() != null)
            mech = mechaIcon.GetComponent<ArmorIcon>().lochMech;
        else if (mechaIcon.GetComponent<DepotServlet>() != null)
            mech = mechaIcon.GetComponent<DepotServlet>().mech;
        else
            return;

        // The destroyed-unit tip blocks selecting the unit. An already selected unit can still be
        // unselected.
        if (selectType == SelectType.YUANZHENG_ATTACK_MECH && mech.restHp <= 0f && !mech.selected)
        {
            TipUtil.createInfoTip(StringConstants.DESTROYED_MECH_NOT_BATTLE);
            return;
        }

        // Dispatches on the unit's kind and toggles on mech.selected. Both icons of a pair share
        // that flag, so clicking either the stored or the selected icon unselects the unit.
        if (mech.isCommandShip())
        {
            if (!mech.selected)
            {
                selectCommandShip(mech);
            }
            else
            {
                unselectCommandShip(mech);
            }
        }
        else if (mech.isSuperMech())
        {
            if (!mech.selected)
            {
                selectSuperMech(mech);
            }
            else
            {
                unselectSuperMech(mech);
            }
        }
        else
        {
            if (!mech.selected)
            {
                selectMech(mech);
            }
            else
            {
                unselectMech(mech);
            }
        }
    }

    /// <summary>
    /// Same toggle for soldiers, driven by SoldierConfig.selected, which is shared by both icons of
    /// a pair.
    /// </summary>
    private void onClickSoldierIcon(GameObject soldierIcon)
    {
        GameRoot.cameraSound.playAudio(GameRoot.cameraSound.selectSoldier);
        SoldierConfig soldierConfig = null;
        if (soldierIcon.GetComponent<SimpleSoldierIcon>() != null)
            soldierConfig = soldierIcon.GetComponent<SimpleSoldierIcon>().localSoldierConfig;
        else if (soldierIcon.GetComponent<DepotServlet>() != null)
            soldierConfig = soldierIcon.GetComponent<DepotServlet>().soldierConfig;
        if (!soldierConfig.selected)
        {
            selectSoldier(soldierConfig);
        }
        else
        {
            unselectSoldier(soldierConfig);
        }
    }

    /// <summary>
    /// Validates the lineup, builds the strings for the callback and the saved lineup, then either
    /// confirms directly or opens a dialog while slots remain free. Any failed minimum shows a tip
    /// and returns before anything is saved or sent.
    /// </summary>
    private void onClickConfirmBtn()
    {


        //temp str   .
        tempMechStr = string.Empty;
        tempSoldierStr = string.Empty;
        tempAllMechStr = string.Empty;

        if (maxMechNum > 0)
        {
            int commandshipNum = 0;
            if (selectedCommandShip != null)
                commandshipNum = 1;
            // Only expedition counts the command ship toward the mech minimum. Example: with
            // minMechNum 1, minCommandShipNum 0 and just a ship selected, 0 + 1 is not below 1, so
            // expedition passes while the other modes show MECH_NOT_ENOUGH.
            if (!isDivideCommandShip())
            {
                if ((selectedMechList.Count + commandshipNum) < minMechNum + minCommandShipNum)
                {
                    TipUtil.createInfoTip(StringConstants.MECH_NOT_ENOUGH);
                    return;
                }
            }
            else
            {
                if (selectedMechList.Count < minMechNum)
                {
                    TipUtil.createInfoTip(StringConstants.MECH_NOT_ENOUGH);
                    return;
                }
            }

            // Example: mechs with ids 12 and 34 give tempAllMechStr "12,34,", and tempMechStr
            // drops the last comma to become "12,34".
            if (selectedMechList.Count > 0)
            {
                foreach (Mech mech in selectedMechList.Values)
                {
                    long id = (long)mech.getId();
                    tempAllMechStr += id + ",";
                }
                tempMechStr = tempAllMechStr.Substring(0, tempAllMechStr.Length - 1);
            }

            // The ship and super mech ids are added only to the saved string, each with a trailing
            // comma. With ship 56 the saved value becomes "12,34,56,". They reach the callback as
            // separate arguments instead.
            if (selectedCommandShip != null)
            {
                tempAllMechStr += (long)selectedCommandShip.getId();
                tempAllMechStr += ",";
            }
            if (selectedSuperMech != null)
            {
                tempAllMechStr += (long)selectedSuperMech.getId();
                tempAllMechStr += ",";
            }
            // Base defence and duel tower defence save nothing, which matches getLocalMechIDList
            // reading no key for them.
            if (selectType == SelectType.DUEL_TOWER_ATTACK_MECH)
                PlayerPrefs.SetString(LOCAL_INFO_DUEL_TOWER_MECH, tempAllMechStr);
            else if (selectType == SelectType.PVE_ATTACK_ARMY)
                PlayerPrefs.SetString(LOCAL_INFO_PVE_ATTACK_MECH, tempAllMechStr);
            else if (selectType == SelectType.PVP_ATTACK_ARMY)
                PlayerPrefs.SetString(LOCAL_INFO_PVP_ATTACK_MECH, tempAllMechStr);
            else if (selectType == SelectType.YUANZHENG_ATTACK_MECH)
                PlayerPrefs.SetString(LOCAL_INFO_EXPEDITION_MECH, tempAllMechStr);
            else if (selectType == SelectType.CARGO_SHIP_MECH)
                PlayerPrefs.SetString(LOCAL_INFO_CARGO_SHIP_MECH, tempAllMechStr);
        }

        if (maxSoldierNum > 0)
        {
            // The soldier count and order come from the children of the selected grid, not from
            // selectedSoldierConfigList. Labels are joined without a trailing comma, for example
            // "a,b".
            if (selectedSoldierGrid.GetChildList().Count < minSoldierNum)
            {
                TipUtil.createInfoTip(StringConstants.SOLDIERS_NOT_ENOUGH);
                return;
            }
            for (int i = 0; i < selectedSoldierGrid.GetChildList().Count; i++)
            {
                tempSoldierStr += selectedSoldierGrid.GetChild(i).gameObject.GetComponent<SimpleSoldierIcon>().localSoldierConfig.getLabel();
                if (i + 1 < selectedSoldierGrid.GetChildList().Count)
                {
                    tempSoldierStr += ",";
                }
            }
            if (selectType == SelectType.PVE_ATTACK_ARMY)
                PlayerPrefs.SetString(LOCAL_INFO_PVE_ATTACK_SOLDIER, tempSoldierStr);
            else if (selectType == SelectType.PVP_ATTACK_ARMY)
                PlayerPrefs.SetString(LOCAL_INFO_PVP_ATTACK_SOLDIER, tempSoldierStr);
        }

        // If more units could still be added, the player is asked first. Either answer clears
        // tipping, but only the confirm answer goes on to the callback.
        if (armyNotFull())
        {
            string tip;
            if (selectType == SelectType.BASE_DEFEND_MECH)
            {
                tip = StringConstants.MECH_PLACE_EMPTY_SURE;
            }
            else if (selectType == SelectType.DUEL_TOWER_DEFEND_MECH)
            {
                tip = StringConstants.CONFIRM_ARMY_NOT_FULL;
            }
            else
            {
                tip = StringConstants.MORE_FIGHT_UNIT_ATTACK;
            }
            tipping = true;
            TipUtil.createCommonTip(tip, confirmSelection, cancelSelection, null, null);
        }
        else
        {
            confirmSelection();
        }
    }
    //true for in confirming.
    public bool tipping = false;
    private void cancelSelection()
    {
        tipping = false;
    }

    /// <summary>
    /// Sends the prepared strings to the caller and then closes the window. The ship and super mech
    /// ids are converted to strings here, or sent as null when that slot is empty.
    /// </summary>
    private void confirmSelection()
    {
        tipping = false;
        selDel(tempMechStr, tempSoldierStr,
            selectedCommandShip==null?null:"" + (long)selectedCommandShip.getId(),
            selectedSuperMech==null?null:"" + (long)selectedSuperMech.getId());
        RemoveUI();
    }
    public void RemoveUI()
    {
        UIUtil.removeUI(this.gameObject);

    }
    /// <summary>
    /// These report whether the mode requires at least one unit of the kind. needSelectSoldier also
    /// decides in init whether the soldier list is requested at all.
    /// </summary>
    public bool needSelectMech()
    {
        return minMechNum > 0 ;
    }

    public bool needSelectSoldier()
    {
        return minSoldierNum > 0;
    }

    public bool needSelectShip()
    {
        return minCommandShipNum > 0;
    }

    public bool needSelectSuperMech()
    {
        return minSuperMechNum > 0;
    }

    /// <summary>
    /// Returns false only in expedition mode. In that case onClickConfirmBtn checks the command
    /// ship and the mechs against one combined minimum.
    /// </summary>
    public bool isDivideCommandShip()
    {
        if (selectType == SelectType.YUANZHENG_ATTACK_MECH)
            return false;
        return true;
    }

    /// <summary>
    /// Allows one command ship. Clicking a different ship while one is selected shows a tip and
    /// changes nothing. Any existing selected icon for this ship is destroyed before a new one is
    /// added, so the selected grid never shows it twice.
    /// </summary>
    private void selectCommandShip(Mech mech)
    {
        if (maxCommandShipNum <= 0)
        {
            TipUtil.createInfoTip(StringConstants.BAN_CONFIGURE_SHIP);
        }
        if (selectedCommandShip != null && selectedCommandShip != mech)
        {
            TipUtil.createInfoTip(StringConstants.ONE_COMMANDER_SHIP_BATTLE);
            return;
        }
        mech.selected = true;
        selectedCommandShip = mech;
        ArmorIcon selectedIcon = getIconByShip(mech, true);
        ArmorIcon storedIcon = getIconByShip(mech, false);
        storedIcon.setSelectFlag(true);
        if (selectedIcon != null)
            Destroy(selectedIcon.gameObject);
        selectedIcon = addCommandShipIcon(mech, true);
        selectedShipGrid.repositionNow = true;
    }

    /// <summary>
    /// Clears the single ship slot, removes the selected icon and unmarks the stored icon.
    /// </summary>
    private void unselectCommandShip(Mech mech)
    {
        mech.selected = false;
        selectedCommandShip = null;
        ArmorIcon selectedIcon = getIconByShip(mech, true);
        ArmorIcon storedIcon = getIconByShip(mech, false);
        storedIcon.setSelectFlag(false);
        if (selectedIcon != null)
            Destroy(selectedIcon.gameObject);
    }

    /// <summary>
    /// Same rules as selectCommandShip, applied to the single super mech slot.
    /// </summary>
    private void selectSuperMech(Mech mech)
    {
        if (maxSuperMechNum <= 0)
        {
            TipUtil.createInfoTip(StringConstants.BAN_CONFIGURE_MECH);
        }
        if (selectedSuperMech != null && selectedSuperMech != mech)
        {
            TipUtil.createInfoTip(StringConstants.ONE_COMMANDER_MECH_BATTLE);
            return;
        }
        mech.selected = true;
        selectedSuperMech = mech;
        ArmorIcon selectedIcon = getIconBySuperMech(mech, true);
        ArmorIcon storedIcon = getIconBySuperMech(mech, false);
        storedIcon.setSelectFlag(true);
        if (selectedIcon != null)
            Destroy(selectedIcon.gameObject);
        selectedIcon = addSuperMechIcon(mech, true);
        selectedSuperMechGrid.repositionNow = true;
    }

    private void unselectSuperMech(Mech mech)
    {
        mech.selected = false;
        selectedSuperMech = null;
        ArmorIcon selectedIcon = getIconBySuperMech(mech, true);
        ArmorIcon storedIcon = getIconBySuperMech(mech, false);
        storedIcon.setSelectFlag(false);
        if (selectedIcon != null)
            Destroy(selectedIcon.gameObject);
    }

    /// <summary>
    /// The limit counts only regular mechs; the ship and super mech have their own slots. Example:
    /// with maxMechNum 4 and four mechs chosen, a fifth click shows MECH_NUM_TOLIMIT. The
    /// ContainsKey check keeps Add from throwing on an id that is already present.
    /// </summary>
    private void selectMech(Mech mech)
    {
        if (selectedMechList.Count >= maxMechNum)
        {
            TipUtil.createInfoTip(StringConstants.MECH_NUM_TOLIMIT);
            return;
        }

        mech.selected = true;
        if (!selectedMechList.ContainsKey(mech.getStringId()))
            selectedMechList.Add(mech.getStringId(), mech);
        ArmorIcon selectedIcon = getIconByMech(mech, true);
        ArmorIcon storedIcon = getIconByMech(mech, false);
        if (selectedIcon != null)
            Destroy(selectedIcon.gameObject);
        selectedIcon = addArmorIcon(mech, true);
        selectedIcon.setSelectFlag(true);
        storedIcon.setSelectFlag(true);
    }

    /// <summary>
    /// Dictionary.Remove returns false for a missing id, so unselecting a mech that is not in the
    /// list just updates its flags and icons.
    /// </summary>
    private void unselectMech(Mech mech)
    {
        mech.selected = false;
        selectedMechList.Remove(mech.getStringId());
        ArmorIcon selectedIcon = getIconByMech(mech, true);
        ArmorIcon storedIcon = getIconByMech(mech, false);
        storedIcon.setSelectFlag(false);
        if (selectedIcon != null)
            Destroy(selectedIcon.gameObject);
        selectedMechGrid.repositionNow = true;
    }

    /// <summary>
    /// Creates the selected icon directly instead of through addSoldierIcon, wiring the same click
    /// handler. Any earlier selected icon for the same soldier is destroyed first.
    /// </summary>
    private void selectSoldier(SoldierConfig soldier)
    {
        if (selectedSoldierConfigList.Count >= maxSoldierNum)
        {
            TipUtil.createInfoTip(StringConstants.SOLDIERS_NUM_TOLIMIT);
            return;
        }
        soldier.selected = true;
        if (!selectedSoldierConfigList.ContainsKey(soldier.getLabel()))
            selectedSoldierConfigList.Add(soldier.getLabel(), soldier);
        SimpleSoldierIcon selectedIcon = getIconBySoldierConfig(soldier, true);
        SimpleSoldierIcon storedIcon = getIconBySoldierConfig(soldier, false);
        if (selectedIcon != null)
            Destroy(selectedIcon.gameObject);
        selectedIcon = SimpleSoldierIcon.CreateSoldierIcon(soldier, selectedSoldierGrid.gameObject);
        selectedIcon.onClick += onClickSoldierIcon;
        selectedSoldierGrid.repositionNow = true;
        selectedIcon.setSelectFlag(true);
        storedIcon.setSelectFlag(true);
    }

    /// <summary>
    /// Mirrors unselectMech for soldiers. The grid is repositioned so the remaining selected icons
    /// close the gap.
    /// </summary>
    private void unselectSoldier(SoldierConfig soldier)
    {
        soldier.selected = false;
        selectedSoldierConfigList.Remove(soldier.getLabel());
        SimpleSoldierIcon selectedIcon = getIconBySoldierConfig(soldier, true);
        SimpleSoldierIcon storedIcon = getIconBySoldierConfig(soldier, false);
        if (selectedIcon != null)
            Destroy(selectedIcon.gameObject);
        selectedSoldierGrid.repositionNow = true;
        storedIcon.setSelectFlag(false);
    }

    /// <summary>
    /// Linear search over the chosen grid's icons, comparing soldier objects by reference. Returns
    /// null when no icon holds that config.
    /// </summary>
    private SimpleSoldierIcon getIconBySoldierConfig(SoldierConfig soldier, bool selected)
    {
        SimpleSoldierIcon[] icons = null;
        if (selected)
            icons = selectedSoldierGrid.GetComponentsInChildren<SimpleSoldierIcon>();
        else
            icons = storedSoldierGrid.GetComponentsInChildren<SimpleSoldierIcon>();
        foreach (SimpleSoldierIcon icon in icons)
        {
            if (icon.localSoldierConfig == soldier)
                return icon;
        }
        return null;
    }

    /// <summary>
    /// Same search for regular mechs, comparing each icon's getMech result by reference.
    /// </summary>
    private ArmorIcon getIconByMech(Mech mech, bool selected)
    {
        ArmorIcon[] icons = null;
        if (selected)
            icons = selectedMechGrid.GetComponentsInChildren<ArmorIcon>();
        else
            icons = storedMechGrid.GetComponentsInChildren<ArmorIcon>();

        foreach (ArmorIcon icon in icons)
        {
            if (icon.getMech() == mech)
                return icon;
        }
        return null;
    }

    /// <summary>
    /// Stored super mech icons sit in storedMechGrid, because initMechListView creates them with
    /// addArmorIcon, so the unselected search looks there.
    /// </summary>
    private ArmorIcon getIconBySuperMech(Mech titan, bool selected)
    {
        ArmorIcon[] icons = null;
        if (selected)
            icons = selectedSuperMechGrid.GetComponentsInChildren<ArmorIcon>();
        else
            icons = storedMechGrid.GetComponentsInChildren<ArmorIcon>();

        foreach (ArmorIcon icon in icons)
        {
            if (icon.getMech() == titan)
                return icon;
        }
        return null;
    }

    private ArmorIcon getIconByShip(Mech ship, bool selected)
    {
        ArmorIcon[] icons = null;
        if (selected)
            icons = selectedShipGrid.GetComponentsInChildren<ArmorIcon>();
        else
            icons = storedShipGrid.GetComponentsInChildren<ArmorIcon>();

        foreach (ArmorIcon icon in icons)
        {
            if (icon.getMech() == ship)
                return icon;
        }
        return null;
    }

    /// <summary>
    /// These getters give other code a read-only view of the window. Each one returns 0, null or
    /// false until inited is set.
    /// </summary>
    public int getSelectedSoldierAmount()
    {
        if (!inited)
            return 0;
        return selectedSoldierConfigList.Count;
    }

    public int getSelectedMechAmount()
    {
        if (!inited)
            return 0;
        return selectedMechList.Count;
    }

    public int getStoreMechAmount()
    {
        if (!inited)
            return 0;
        return storedMechList.Count;
    }

    /// <summary>
    /// Returns the stored icon of the first unselected mech in the dictionary's enumeration order,
    /// or null when every mech is selected.
    /// </summary>
    public ArmorIcon getUnselectedMechIcon()
    {
        if (!inited)
            return null;
        foreach (Mech mech in storedMechList.Values)
        {
            if (!mech.selected)
                return getIconByMech(mech, false);
        }
        return null;
    }

    public SimpleSoldierIcon getUnselectedSoldierIcon()
    {
        if (!inited)
            return null;
        foreach (SoldierConfig soldier in storedSoldierConfigList.Values)
        {
            if (!soldier.selected)
                return getIconBySoldierConfig(soldier, false);
        }
        return null;
    }

    public bool shipSelected()
    {
        if (!inited)
            return false;
        return selectedCommandShip != null;
    }

    public ArmorIcon getUnselectedShipIcon()
    {
        if (!inited)
            return null;
        foreach (Mech commandShipConfig in storedCommandShipList.Values)
        {
            if (!commandShipConfig.selected)
                return getIconByShip(commandShipConfig, false);
        }
        return null;
    }

    /// <summary>
    /// Returns true when another unit could still be added. When minMechNum is 0 (base defence) the
    /// mech, ship and super mech checks are skipped. Example: with maxMechNum 4, three usable mechs
    /// in store and all three selected, the mech check passes, because the selection already equals
    /// the usable count.
    /// </summary>
    public bool armyNotFull()
    {
        //check the mech num.
        if (needSelectMech())
        {
            int targetNum = 0;
            // Expedition counts only units with restHp above 0 as available, matching the rule
            // that destroyed units cannot be picked there.
            if (selectType == SelectType.YUANZHENG_ATTACK_MECH)//暗黑机关战不允许选残血机甲
            {
                foreach (Mech m in storedMechList.Values)
                {
                    if (m.restHp > 0f)
                        targetNum++;
                }
            }
            else
                targetNum = storedMechList.Count;
            if (selectedMechList.Count < maxMechNum && selectedMechList.Count < targetNum)
                return true;
            if (maxCommandShipNum > 0)
            {
                int targetShipNum = 0;
                if (selectType == SelectType.YUANZHENG_ATTACK_MECH)//暗黑机关战不允许选残血机甲
                {
                    foreach (Mech m in storedCommandShipList.Values)
                    {
                        if (m.restHp > 0f)
                            targetShipNum++;
                    }
                }
                else
                    targetShipNum = storedCommandShipList.Count;

                if (selectedCommandShip == null && targetShipNum > 0)
                    return true;
            }

            if (maxSuperMechNum > 0)
            {
                int superMechCount = 0;
                if (selectType == SelectType.YUANZHENG_ATTACK_MECH)//暗黑机关战不允许选残血机甲
                {
                    foreach (Mech m in storedSuperMechList.Values)
                    {
                        if (m.restHp > 0f)
                            superMechCount++;
                    }
                }
                else
                    superMechCount = storedSuperMechList.Count;

                if (selectedSuperMech == null && superMechCount>0)
                    return true;
            }
        }
        // Soldiers count as not full only when fewer than the maximum are chosen and unchosen ones
        // remain in store.
        if (needSelectSoldier() && selectedSoldierConfigList.Count < maxSoldierNum && selectedSoldierConfigList.Count < storedSoldierConfigList.Count)
            return true;
        return false;
    }

    /// <summary>
    /// Fills the stored dictionaries from the player's mechs and then decides the starting
    /// selection. Units below the expedition level limit are skipped in expedition mode. Command
    /// ships and super mechs are kept only when their limit is positive, so in other modes they
    /// appear nowhere. mechDataReady is set at the end in every case.
    /// </summary>
    private void initMechData(Mech[] selectedMechs)
    {
        //1. init all mech in store.
        storedMechList = new Dictionary<string, Mech>();
        storedCommandShipList = new Dictionary<string, Mech>();
        storedSuperMechList = new Dictionary<string, Mech>();
        foreach (Mech mech in DataStore.currentPlayer.mechs)
        {
            if (selectType == SelectType.YUANZHENG_ATTACK_MECH && mech.level < DataStore.gameConfiguration.mechJoinburningExpeditionLevelLimit)
                continue;
            if (selectType == SelectType.BASE_DEFEND_MECH && mech.isCommandShip())
                continue;
            if (mech.isCommandShip())
            {
                if (maxCommandShipNum > 0)
                {
                    storedCommandShipList.Add(mech.getStringId(), mech);
                    mech.selected = false;
                }
            }
            else if (mech.isSuperMech())
            {
                if (maxSuperMechNum > 0)
                {
                    storedSuperMechList.Add(mech.getStringId(), mech);
                    mech.selected = false;
                }
            }
            else
            {
                storedMechList.Add(mech.getStringId(), mech);
                mech.selected = false;
            }
        }
        // When nothing is usable, the tip closes the window through RemoveUI. The method still
        // carries on and marks the data ready.
        if (storedMechList.Count+ storedCommandShipList.Count+storedSuperMechList.Count <= 0)
        {
            string tip;
            if (selectType == SelectType.YUANZHENG_ATTACK_MECH)
                tip = StringConstants.LEVE_NOT_ACHIEVE + DataStore.gameConfiguration.mechJoinburningExpeditionLevelLimit + StringConstants.MECH_UPGRADE;
            else
                tip = StringConstants.NO_USE_MECH;
            TipUtil.createInfoTip(tip, RemoveUI);
        }

        //2. add the selected mechs
        selectedMechList = new Dictionary<string, Mech>();
        selectedCommandShip = null;
        selectedSuperMech = null;
        // Mechs passed in by the caller are taken without filtering; if several ships or super
        // mechs are passed, the last one wins. Only those that also appear among the stored units
        // get icons later.
        if (selectedMechs != null)
        {
            foreach (Mech mech in selectedMechs)
            {
                if (mech.isCommandShip())
                {
                    selectedCommandShip = mech;
                }
                else if (mech.isSuperMech())
                {
                    selectedSuperMech = mech;
                }
                else
                {
                    if (!selectedMechList.ContainsKey(mech.getStringId()))
                        selectedMechList.Add(mech.getStringId(), mech);
                }
            }
        }
        else {
            //get mechs from local
            string[] localMechIDList = getLocalMechIDList();
            // Saved ids are matched against the stored dictionaries, so units filtered out above
            // cannot return. Empty entries left by a trailing comma simply match nothing.
            foreach (string mechId in localMechIDList)
            {
                Mech mech;
                if (storedCommandShipList.TryGetValue(mechId, out mech))
                {
                     if (selectType == SelectType.YUANZHENG_ATTACK_MECH && mech.restHp <= 0f)//暗黑机关战不允许选残血机甲
                        continue;
                    selectedCommandShip = mech;
                }
                else if (storedSuperMechList.TryGetValue(mechId, out mech))
                {
                    if (selectType == SelectType.YUANZHENG_ATTACK_MECH && mech.restHp <= 0f)//暗黑机关战不允许选残血机甲
                        continue;
                    selectedSuperMech = mech;    
                }
                else if (storedMechList.TryGetValue(mechId, out mech))
                {
                    if (selectType == SelectType.YUANZHENG_ATTACK_MECH && mech.restHp <= 0f)//暗黑机关战不允许选残血机甲
                        continue;
                    if (!selectedMechList.ContainsKey(mechId))
                        selectedMechList.Add(mechId, mech);
                }
            }
        }


        mechDataReady = true;
    }

    /// <summary>
    /// Collects the soldiers the caller passed as selected, then requests the unlocked soldier
    /// list. soldierDataReady is left false until that callback runs.
    /// </summary>
    private void initSoldierData(SoldierConfig[] selectedSoldierConfigs)
    {
        storedSoldierConfigList = new Dictionary<string, SoldierConfig>();
        selectedSoldierConfigList = new Dictionary<string, SoldierConfig>();

        //get selected soldiers.
        if (selectedSoldierConfigs != null)
        {
            foreach (SoldierConfig soldier in selectedSoldierConfigs)
            {
                if (!selectedSoldierConfigList.ContainsKey(soldier.getLabel()))
                    selectedSoldierConfigList.Add(soldier.getLabel(), soldier);
            }
        }
        //get stored soldiers.
        SoldierAction.viewUnlockSoldierList(viewUnlockSoldierListCallback);
    }

    //soldier callback
    private void viewUnlockSoldierListCallback(Result re)
    {
        foreach (System.Object obj in re.objects)
        {
            SoldierConfig sconfig = obj as SoldierConfig;
            if (sconfig != null)
            {
                storedSoldierConfigList.Add(sconfig.getLabel(), sconfig);
                sconfig.selected = false;
            }
        }

        //get local army.
        if (selectedSoldierConfigList != null && selectedSoldierConfigList.Count == 0)
        {
            string[] localSoldierConfigs = getLocalSoldierConfigs();
            foreach (string ssconfig in localSoldierConfigs)
            {
                SoldierConfig ss;
                if (storedSoldierConfigList.TryGetValue(ssconfig, out ss) && !selectedSoldierConfigList.ContainsKey(ssconfig))
                    selectedSoldierConfigList.Add(ssconfig, ss);
            }
        }

        soldierDataReady = true;
    }

    /***
     * methods of add armor icons
     * **/
    private ArmorIcon addArmorIcon(Mech mech, bool select)
    {
        UIGrid grid = null;
        if (select)
            grid = selectedMechGrid;
        else
            grid = storedMechGrid;
        ArmorIcon armorIcon = ArmorIcon.CreateArmorIcon(mech, grid.gameObject, true, false, showHP);
        armorIcon.showRedPoint = false;
        if (selectType == SelectType.YUANZHENG_ATTACK_MECH && mech.restHp <= 0f)
            armorIcon.showDead = true;
        armorIcon.onClick += onClickMechIcon;
        armorIcon.transform.localScale = Vector3.one*.8f;

        grid.repositionNow = true;

        return armorIcon;
    }

    /// <summary>
    /// Same as addArmorIcon, but uses the ship grids. It needs selectedShipGrid and storedShipGrid,
    /// which are fetched only when ships are allowed.
    /// </summary>
    private ArmorIcon addCommandShipIcon(Mech mech, bool select)
    {
        UIGrid grid = null;
        if (select)
            grid = selectedShipGrid;
        else
            grid = storedShipGrid;
        ArmorIcon armorIcon = ArmorIcon.CreateArmorIcon(mech, grid.gameObject, true, false, showHP);
        armorIcon.showRedPoint = false;
        if (selectType == SelectType.YUANZHENG_ATTACK_MECH && mech.restHp <= 0f)
            armorIcon.showDead = true;
        armorIcon.onClick += onClickMechIcon;
        armorIcon.transform.localScale = Vector3.one * .8f;
        grid.repositionNow = true;

        return armorIcon;
    }

    /// <summary>
    /// The selected icon goes to the super mech slot. The unselected icon goes to storedMechGrid,
    /// shared with regular mechs, where MechComparer places super mechs first.
    /// </summary>
    private ArmorIcon addSuperMechIcon(Mech mech, bool select)
    {
        UIGrid grid = null;
        if (select)
            grid = selectedSuperMechGrid;
        else
            grid = storedMechGrid;

        ArmorIcon armorIcon = ArmorIcon.CreateArmorIcon(mech, grid.gameObject, true, false, showHP);
        armorIcon.showRedPoint = false;
        if (selectType == SelectType.YUANZHENG_ATTACK_MECH && mech.restHp <= 0f)
            armorIcon.showDead = true;
        armorIcon.onClick += onClickMechIcon;
        armorIcon.transform.localScale = Vector3.one * .8f;
        grid.repositionNow = true;

        return armorIcon;
    }

    /***
     * methods of add soldier icons
     * **/
    private SimpleSoldierIcon addSoldierIcon(SoldierConfig scon, bool select)
    {
        UIGrid grid = null;
        if (select)
            grid = selectedSoldierGrid;
        else
            grid = storedSoldierGrid;

        SimpleSoldierIcon soldierIcon = SimpleSoldierIcon.CreateSoldierIcon(scon, grid.gameObject);
        soldierIcon.onClick += onClickSoldierIcon;

        grid.repositionNow = true;

        return soldierIcon;
    }

    /// <summary>
    /// Custom sort for storedMechGrid. It reads each child's ArmorIcon, so every child of that grid
    /// is expected to carry one.
    /// </summary>
    private int sortByOrder(Transform x, Transform y)
    {
        Mech lhs = x.GetComponent<ArmorIcon>().getMech();
        Mech rhs = y.GetComponent<ArmorIcon>().getMech();

        return comparer.Compare(lhs, rhs);
    }
}
