/*
 * Shows a row of function buttons for a selected building and turns clicks into building actions.
 * init stores the target building and, for a non-null one, first asks the server to view it. Its
 * callback releases a state machine in Update. That state machine works in steps: when the
 * building or its status has changed, it slides the grid down to y = -200, destroys the old
 * buttons, builds new ones from the status and config, and slides the grid back to y = 0.
 * addFunctionButton also works out the removal flags and cost icons that onFunctionClick later
 * reads. Actions that change a building end by viewing the manor and raising ManorManager's
 * needRefreshManor flag.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 处理建筑点击时弹出的各种button ui
 **/
public class BuildingWidget : MonoBehaviour
{
    /// <summary>
    /// Grid that parents every button; Update animates its local y between -200 (hidden) and 0
    /// (shown).
    /// </summary>
    public UIGrid buttonGrid;

    /// <summary>
    /// Status seen when the buttons were last built; state 0 compares it with the live status each
    /// frame to detect a change such as NORMAL turning into UPGRADING.
    /// </summary>
    private BuildingStatus currentBuildingStatus;

    /// <summary>
    /// Building the current buttons belong to; it lags behind building until state 0 notices a new
    /// target.
    /// </summary>
    private Building currentBuilding;

    /// <summary>
    /// Both flags are set only by addFunctionButton for REMOVE and are read by the REMOVE branch of
    /// onFunctionClick, so they describe the building the buttons were built for.
    /// </summary>
    private bool removeMoneyEnough;
    private bool removeLevelEnough;

    /**
     * -1 : don't refresh
     * 0 : need to refresh
     * 1 : close widget,
     * 2 : destroy widget,
     * 3 : create buttons,
     * 4 : open widget
     * 
     **/
    private int needRefreshButton = -1;

    /// <summary>
    /// Player level demanded by a LEVEL remove requirement, or -1 when there is none; it fills the
    /// LEVEL_NOT_ENOUGH tip.
    /// </summary>
    private int removeLevel = -1;

    /// <summary>
    /// Crystal shortfall for removal, computed as requirement minus current crystal: a requirement
    /// of 500 with 320 held gives 180, and it is negative when the player already has enough.
    /// </summary>
    private int removeNeedValue = -1;

    /// <summary>
    /// Created in state 3 and set to null in state 2; the order of entries is the order of
    /// getFuncButton indices.
    /// </summary>
    private List<NormalButton> buttons;

    /// <summary>
    /// Target building from init; null means the widget should hide and show no buttons.
    /// </summary>
    private Building building;

    void Start()
    {
    }

    void Update()
    {
        // State 0 is the idle watch: a refresh starts only when the target building or its status
        // differs from what the buttons show.
        if (needRefreshButton == 0)
        {
            // When building is null, only the identity test applies, so switching from a building
            // to null still starts a refresh that hides the grid.
            if (currentBuilding != building || (building != null && currentBuildingStatus != building.getBuildingStatus()))
            {
                needRefreshButton = 1;
                currentBuilding = building;
                if (building != null)
                {
                    currentBuildingStatus = building.getBuildingStatus();
                }
            }
        }
        else if (needRefreshButton == 1)
        {
            // State 1 moves the grid toward -200 with Util.pushTo each frame and goes on to state
            // 2 only once y equals -200 exactly.
            if (buttonGrid.transform.localPosition.y != -200f)
            {
                float newY;
                if (buttons != null)
                {
                    newY = Util.pushTo(buttonGrid.transform.localPosition.y, -200f, 2f, 1f);
                }
                else
                {
                    // With no buttons there is nothing visible to slide, so the grid jumps
                    // straight to the hidden position.
                    newY = -200f;
                }
                buttonGrid.transform.localPosition = new Vector3(0f, newY);
            }
            else
            {
                needRefreshButton = 2;
            }
        }
        else if (needRefreshButton == 2)
        {
            // State 2 detaches each button from the grid before destroying it. It then builds new
            // buttons for a building, or returns to idle when the target is null.
            if (buttons != null)
            {
                foreach (NormalButton btn in buttons)
                {
                    buttonGrid.RemoveChild(btn.transform);
                    Destroy(btn.gameObject);
                }
            }
            buttons = null;
            if (building != null)
            {
                needRefreshButton = 3;
            }
            else
            {
                needRefreshButton = 0;
            }
        }
        else if (needRefreshButton == 3)
        {
            // State 3 adds INFO first, then buttons by status. A NORMAL building at level 2 of
            // limit 5, with a produce speed above 0 and removeAble set, gets INFO, UPGRADE,
            // HARVEST and REMOVE in that order.
            buttons = new List<NormalButton>();
            // INFO is offered for every config label except the six listed here.
            if (building.config.getLabel() != "BC_SHI_TOU" &&
                building.config.getLabel () != "BC_SHI_TOU_2" &&
                building.config.getLabel () != "BC_SHI_TOU_3" &&
                building.config.getLabel () != "BC_SHI_TOU_4" &&
                building.config.getLabel () != "BC_SHI_TOU_5" &&
                building.config.getLabel () != "BC_SHI_TOU_6" )
            {
                addFunctionButton(BuildingFunction.INFO);
            }
            if (building.getBuildingStatus() == BuildingStatus.NORMAL)
            {
                if (building.level < building.config.levelLimit)
                {
                    addFunctionButton(BuildingFunction.UPGRADE);
                }
                // This chain is exclusive: a producing building only gets HARVEST. Otherwise the
                // research labels, the mech garrison, or an advance option are tried in that
                // order, and only the first match adds buttons.
                if (building.resourceProduceSpeed > 0)
                {
                    addFunctionButton(BuildingFunction.HARVEST);
                }
                else if (building.config.getLabel() == "BC_TRAINING_CAMP" || building.config.getLabel() == "BC_RESEARCH_INSTITUTE"
                    || building.config.getLabel() == "BC_HEAVY_FACTORY")
                {
                    addFunctionButton(BuildingFunction.RESERCH);
                    //练兵场在可以研究科技的同时还另外增加出兵的功能.
                    if (building.config.getLabel() == "BC_TRAINING_CAMP")
                    {
                        addFunctionButton(BuildingFunction.SOLDIER);
                    }
                }
                else if (building.config.getLabel() == "BC_MECH_GARRISON")
                {
                    addFunctionButton(BuildingFunction.SET_DEFEND_MECH);
                }

                else if (building.config.advancedAbleList.Length > 0)
                {
                    addFunctionButton(BuildingFunction.BUILDING_ADVANCE);
                }

                if (building.config.removeAble)
                {
                    addFunctionButton(BuildingFunction.REMOVE);
                }
            }
            else if (building.getBuildingStatus() == BuildingStatus.UPGRADING ||
                     building.getBuildingStatus() == BuildingStatus.CONSTRUCTING ||
                     building.getBuildingStatus() == BuildingStatus.TECH_RESERCHING)
            {
                // Buildings that are upgrading, constructing or researching can be finished or
                // cancelled; research additionally keeps the research entry, plus the soldier
                // entry for the training camp.
                addFunctionButton(BuildingFunction.COMPLETE);
                addFunctionButton(BuildingFunction.CANCEL);
                if (building.getBuildingStatus() == BuildingStatus.TECH_RESERCHING)
                {
                    addFunctionButton(BuildingFunction.RESERCH);
                    //练兵场在可以研究科技的同时还另外增加出兵的功能.
                    if (building.config.getLabel() == "BC_TRAINING_CAMP")
                    {
                        addFunctionButton(BuildingFunction.SOLDIER);
                    }
                }
            }
            // Reposition runs once after all children are added, so the grid lays them out before
            // state 4 slides it into view.
            buttonGrid.Reposition();
            needRefreshButton = 4;
        }
        else if (needRefreshButton == 4)
        {
            // State 4 slides the grid up to y = 0 and then returns to the idle state 0.
            if (buttonGrid.transform.localPosition.y != 0f)
            {
                float newY = Util.pushTo(buttonGrid.transform.localPosition.y, 0f, 2f, 1f);
                buttonGrid.transform.localPosition = new Vector3(0f, newY, 0f);
            }
            else
            {
                needRefreshButton = 0;
            }
        }
    }

    /// <summary>
    /// With a building, the state is parked at -1 so Update does nothing until viewBuilding
    /// answers; the buttons are then built from the data that request returned. With null, the
    /// state goes straight to 0 so the next frame starts hiding.
    /// </summary>
    public void init(Building building)
    {
        this.building = building;
        if (building != null)
        {
            needRefreshButton = -1;
            BuildingAction.viewBuilding(building.getStringId(), onViewCallBack);
        }
        else
        {
            needRefreshButton = 0;
        }
    }

    /// <summary>
    /// The result is not read; the callback only lets the Update state machine run.
    /// </summary>
    private void onViewCallBack(Result ret)
    {
        needRefreshButton = 0;
    }

    /// <summary>
    /// Builds one button whose label comes from BUILDING_FUNCTION_NAME indexed by the enum's int
    /// value. It keeps the function in obj for onFunctionClick and getButton, and turns on the icon
    /// for that function. It needs buttons to be non-null, which holds only while state 3 runs.
    /// </summary>
    private void addFunctionButton(BuildingFunction fun)
    {
        NormalButton button = NormalButton.CreateNormalButton();
        buttonGrid.AddChild(button.transform);
        button.labelText = StringConstants.BUILDING_FUNCTION_NAME[(int) fun];
        button.obj = fun;
        UIEventListener.Get(button.gameObject).onClick = onFunctionClick;
        buttons.Add(button);
        //处理显示icon
        if (fun == BuildingFunction.BUILDING_ADVANCE)
        {
            button.enhanceIcon.gameObject.SetActive(true);
        }
        else if (fun == BuildingFunction.UPGRADE)
        {
            button.upogradeIcon.gameObject.SetActive(true);
        }
        else if (fun == BuildingFunction.INFO)
        {
            button.infoIcon.gameObject.SetActive(true);
        }
        else if (fun == BuildingFunction.SET_DEFEND_MECH)
        {
            button.zhushouIcon.gameObject.SetActive(true);
        }
        else if (fun == BuildingFunction.COMPLETE)
        {
            button.completeIcon.gameObject.SetActive(true);
        }
        else if (fun == BuildingFunction.HARVEST)
        {
            button.harvestIcon.gameObject.SetActive(true);
        }
        else if (fun == BuildingFunction.SOLDIER)
        {
            button.soldierIcon.gameObject.SetActive(true);
        }
        else if (fun == BuildingFunction.RESERCH)
        {
            button.researchIcon.gameObject.SetActive(true);
        }
        else if (fun == BuildingFunction.CANCEL)
        {
            button.cancelIcon.gameObject.SetActive(true);
        }
        else if (fun == BuildingFunction.REMOVE)
        {
            button.chaichuIcon.gameObject.SetActive(true);
        }

        // removeMoneyEnough and removeLevelEnough start as satisfied and are lowered only when a
        // matching requirement is not met.
        if (fun == BuildingFunction.REMOVE)
        {
            // removeLevel and removeNeedValue are also reset here, so values left from a
            // previously shown building do not leak into the REMOVE click.
            removeMoneyEnough = true;
            removeLevelEnough = true;
            removeLevel = -1;
            removeNeedValue = 0;
            // Only PlayerAttributeReq entries of type CRYSTAL or LEVEL affect removal; if several
            // CRYSTAL entries exist, the last one decides the flag and the shortfall.
            if (building != null && building.removeRequirementList != null)
            {
                for (int i = 0; i < building.removeRequirementList.Length; i++)
                {
                    BaseRequirement req = building.removeRequirementList[i];
                    if (req is PlayerAttributeReq)
                    {
                        //礼金需求显示
                        PlayerAttributeReq pr = req as PlayerAttributeReq;
                        if (pr.paType == (int) PlayerAttribute.CRYSTAL)
                        {
                            // The cost icon sits at (-55, 60) on the button, and its collider is
                            // disabled so the icon itself takes no clicks.
                            AttributeIcon icon = AttributeIcon.CreateAttributeIcon(pr.value, (PlayerAttribute) pr.paType, button.gameObject);
                            icon.transform.localPosition = new Vector3(-55f, 60f, 0f);
                            if (DataStore.currentPlayer.crystal >= pr.value)
                            {
                                removeMoneyEnough = true;
                            }
                            else
                            {
                                removeMoneyEnough = false;
                            }

                            // Traced: a requirement of 500 with 320 crystal gives 180, the amount
                            // later converted to gems when the player chooses to pay.
                            removeNeedValue = (int) pr.value - DataStore.currentPlayer.crystal;
                            icon.setSatisfied(DataStore.currentPlayer.crystal >= pr.value);
                            icon.collider.enabled = false;
                        }

                        if (pr.paType == (int) PlayerAttribute.LEVEL)
                        {
                            // For a requirement of level 10 with the player at level 8,
                            // removeLevelEnough becomes false and the tip shows 10.
                            removeLevel = (int) pr.value;
                            if (DataStore.currentPlayer.level >= pr.value)
                            {
                                removeLevelEnough = true;
                            }
                            else
                            {
                                removeLevelEnough = false;
                            }
                        }
                    }
                }
            }
        }

        // For UPGRADE the requirements are read from building.config itself; for BUILDING_ADVANCE
        // they come from the first advanced config. LEVEL requirements get no icon, and each other
        // attribute requirement gets one at the same spot, marked satisfied when pr.currentValue
        // >= pr.value.
        if (fun == BuildingFunction.UPGRADE || fun == BuildingFunction.BUILDING_ADVANCE)
        {
            BuildingConfig nextBuildingConfig = building.config;
            if (fun == BuildingFunction.BUILDING_ADVANCE)
            {
                nextBuildingConfig = building.config.advancedAbleList[0];
            }

            if (nextBuildingConfig != null && nextBuildingConfig.requirementList != null)
            {
                for (int i = 0; i < nextBuildingConfig.requirementList.Length; i++)
                {
                    BaseRequirement req = nextBuildingConfig.requirementList[i];
                    if (req is PlayerAttributeReq)
                    {
                        PlayerAttributeReq pr = req as PlayerAttributeReq;
                        if (pr.paType != (int) PlayerAttribute.LEVEL)
                        {
                            AttributeIcon icon = AttributeIcon.CreateAttributeIcon(pr.value, (PlayerAttribute) pr.paType, button.gameObject);
                            icon.transform.localPosition = new Vector3(-55f, 60f, 0f);
                            icon.setSatisfied(pr.currentValue >= pr.value);
                            icon.collider.enabled = false;
                        }
                    }
                }
            }
        }
        else if (fun == BuildingFunction.COMPLETE)
        {
            //完成升级需要的礼金
            AttributeIcon icon = AttributeIcon.CreateAttributeIcon(building.accelerateCost, PlayerAttribute.CREDIT, button.gameObject);
            icon.transform.localPosition = new Vector3(-55f, 60f, 0f);
            // Satisfied when the player's token count covers accelerateCost, the same cost that
            // confirmComplete checks through Util.playerCreditEnough.
            icon.setSatisfied(DataStore.currentPlayer.token >= building.accelerateCost);
            icon.collider.enabled = false;
        }
    }

    /// <summary>
    /// Reads the function back from the clicked button's obj. UPGRADE and INFO open the same
    /// BuildingInfoPanel and differ only in the boolean passed to its init.
    /// </summary>
    private void onFunctionClick(GameObject btn)
    {
        BuildingFunction fun = (BuildingFunction) btn.GetComponent<NormalButton>().obj;
        if (fun == BuildingFunction.UPGRADE)
        {
            BuildingInfoPanel bip = UIUtil.createComponentUI("BuildingInfoPanel", null, true) as BuildingInfoPanel;
            bip.init(building, true);
            UIUtil.addBGCB(bip.gameObject, bip.onRemove);
        }
        else if (fun == BuildingFunction.INFO)
        {
            BuildingInfoPanel bip = UIUtil.createComponentUI("BuildingInfoPanel", null, true) as BuildingInfoPanel;
            bip.init(building, false);
            UIUtil.addBGCB(bip.gameObject, bip.onRemove);
        }
        else if (fun == BuildingFunction.COMPLETE)
        {
            confirmComplete();
        }
        else if (fun == BuildingFunction.CANCEL)
        {
            TipUtil.createCommonTip(StringConstants.CANCEL_BUILDING_UPGRADE, confirmCancel);
        }
        else if (fun == BuildingFunction.HARVEST)
        {
            // Gathering is requested only while the stock of the building's resource type is below
            // its capacity; a full store gets an info tip instead.
            if (DataStore.currentPlayer.getResource((PlayerAttribute) building.config.resourceType) < DataStore.currentPlayer.getResourceCapacity((PlayerAttribute) building.config.resourceType))
            {
                BuildingAction.gatherResource(building.getStringId(), onCallback);
            }
            else
            {
                TipUtil.createInfoTip(StringConstants.WAREHOUSE_FULL_NO_GAIN);
            }
        }
        else if (fun == BuildingFunction.RESERCH)
        {
            ScienceTechPanel panel = UIUtil.createComponentUI("ScienceTechPanel", null, true) as ScienceTechPanel;
            // The research panel receives currentBuilding, the building these buttons were built
            // for, not the latest init target.
            panel.init(currentBuilding);
        }
        else if (fun == BuildingFunction.SET_DEFEND_MECH)
        {
            ArmyChoiceUI armychoiceUI = UIUtil.createComponentUI("ArmyChoiceUI") as ArmyChoiceUI;
            // An existing defence mech is passed in as the current selection.
            if (building.defenceMech != null)
            {
                armychoiceUI.init(ArmyChoiceUI.SelectType.BASE_DEFEND_MECH, onSelectDenfedMechComplete, new Mech[] {building.defenceMech});
            }
            else
            {
                armychoiceUI.init(ArmyChoiceUI.SelectType.BASE_DEFEND_MECH, onSelectDenfedMechComplete);
            }
        }
        else if (fun == BuildingFunction.BUILDING_ADVANCE)
        {
            BuildingAdvancePanel bap = UIUtil.createComponentUI("BuildingAdvancePanel") as BuildingAdvancePanel;
            bap.init(building);
            UIUtil.addBGCB(bap.gameObject, bap.onClickCloseButton);
        }
        else if (fun == BuildingFunction.SOLDIER)
        {
            var panel = UIUtil.createComponentUI("SoldierListPanel", null, true) as SoldierListPanel;
            UIUtil.addBGCB(panel.gameObject, panel.removeUIWithoutTween);
        }
        else if (fun == BuildingFunction.REMOVE)
        {
            // Checks run in order: both requirements met removes at once, and a level shortfall
            // only shows a tip. A crystal shortfall offers to pay gems: a shortfall of 180 is
            // converted by Util.calcResourceToGems, and if the player's tokens cover that and
            // crystal capacity is at least 180, a confirm tip leads to removeByCrystal.
            if (removeMoneyEnough && removeLevelEnough)
            {
                BuildingAction.removeBuilding(building.getStringId(), removeBuildingCallback);
            }
            else if (!removeLevelEnough)
            {
                TipUtil.createInfoTip(string.Format(StringConstants.LEVEL_NOT_ENOUGH, removeLevel));
            }
            else if (!removeMoneyEnough)
            {
                int cost = Util.calcResourceToGems(removeNeedValue);

                if (cost <= DataStore.currentPlayer.token)
                {
                    //condition re-check, the maximum storage which can be stored || can affort to pay			
                    if (DataStore.currentPlayer.getResourceCapacity(PlayerAttribute.CRYSTAL) >= removeNeedValue)
                    {
                        string tipString = StringConstants.replace(StringConstants.CANT_BUILD_RESOURCE_NOT_ENOUGH, cost + string.Empty, removeNeedValue + StringConstants.PLAYER_ATTRIBUTE_NAME[(int) PlayerAttribute.CRYSTAL]);
                        TipUtil.createCommonTip(tipString, removeByCrystal);
                    }
                    else
                    {
                        TipUtil.createInfoTip(StringConstants.CANT_BUILD_RESOURCECAPACITY);
                    }
                }
                else
                {
                    TipUtil.createInfoTip(StringConstants.DAIMOND_NOT_ENOUGH_NOT_REMOVE);
                }
            }
            else
            {
                TipUtil.createInfoTip(string.Format(StringConstants.LEVEL_NOT_ENOUGH, removeLevel));
            }
        }
    }

    /// <summary>
    /// Sends the same removal request with an extra "true" argument; this path is reached only
    /// after the gem-payment confirmation.
    /// </summary>
    private void removeByCrystal()
    {
        BuildingAction.removeBuilding(building.getStringId(), "true", removeBuildingCallback);
    }

    /// <summary>
    /// Shows the reward window built from the server result, clears building selection, then
    /// reloads the manor so the removed building disappears.
    /// </summary>
    private void removeBuildingCallback(Result r)
    {
        MissionAwardUI missionAwardUI = UIUtil.createComponentUI("MissionAwardUI") as MissionAwardUI;
        missionAwardUI.setShowChestData(r, StringConstants.REMOVE_REWARD, "huo_de_jiang_li");
        UIUtil.addBGCB(missionAwardUI.gameObject, missionAwardUI.fanhui);

        ManorManager.getInstance().unselectAllBuilding();
        ManorAction.viewManor(DataStore.currentPlayer.manor.getStringId(), viewManorCallback);
    }

    /// <summary>
    /// Runs only after the player confirms the CANCEL_BUILDING_UPGRADE tip.
    /// </summary>
    private void confirmCancel()
    {
        BuildingAction.cancelCurrentOperation(building.getStringId(), onCallback);
    }

    /// <summary>
    /// When Util.playerCreditEnough returns false, no request is sent from here.
    /// </summary>
    private void confirmComplete()
    {
        if (Util.playerCreditEnough((int) building.accelerateCost))
        {
            BuildingAction.doneRightAway(building.getStringId(), onCallback);
        }
    }

    /// <summary>
    /// Shared completion path for harvest, cancel, complete and defence-mech changes: the result is
    /// ignored and the manor is fetched again.
    /// </summary>
    private void onCallback(Result res)
    {
        ManorAction.viewManor(DataStore.currentPlayer.manor.getStringId(), viewManorCallback);
    }

    /// <summary>
    /// Only raises the flag; the rebuild itself is left to ManorManager.
    /// </summary>
    private void viewManorCallback(Result res)
    {
        //For so many reasons, we need re-initialize myBuildings array
        ManorManager.getInstance().needRefreshManor = true;
    }

    /// <summary>
    /// Only mechListStr is forwarded; the soldier, command ship and super mech strings from the
    /// selection are ignored.
    /// </summary>
    public void onSelectDenfedMechComplete(string mechListStr, string soldierConfigListStr, string commandShipStr, string superMechStr)
    {
        BuildingAction.appointDefenceMech(building.getStringId(), mechListStr, onCallback);
    }

    /// <summary>
    /// Indices follow the order in which addFunctionButton created the buttons; an index at or past
    /// Count logs and returns null.
    /// </summary>
    public UIWidget getFuncButton(int index)
    {
        if (index >= buttons.Count)
        {
            Debug.Log("index out of range:" + index + "/" + buttons.Count);
            return null;
        }
        NormalButton nb = buttons[index];
        return nb.GetComponent<UIWidget>();
    }

    /// <summary>
    /// Returns the first button carrying the given function, or null when none matches or while
    /// buttons is null between destroy and rebuild.
    /// </summary>
    public UIWidget getButton(BuildingFunction fun)
    {
        if (buttons != null)
        {
            foreach (NormalButton btn in buttons)
            {
                BuildingFunction bf = (BuildingFunction) btn.obj;
                if (bf == fun)
                {
                    return btn.GetComponent<UIWidget>();
                }
            }
        }
        return null;
    }
}
