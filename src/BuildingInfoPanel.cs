/*
 * Panel that either describes a building or lists what its next level needs, and lets the player
 * start the upgrade. init fills the labels and attribute rows. In upgrade mode it also walks the
 * config's requirement list to set canBuild, reason, needToken, isCommomTip and tokenEnough.
 * onUpgradeClick reads those flags to choose one of three paths: buy tokens to cut build time,
 * confirm paying tokens for missing resources, or upgrade directly. refresh destroys the generated
 * icons and rows and reruns init in upgrade mode for the stored building, so init must have run
 * once before it.
 */
using UnityEngine;

public class BuildingInfoPanel : FVUI
{
    public GameObject infoPane;
    public UILabel infoLabel;
    public GameObject upgradePane;
    public UILabel upgradeTimeLabel;
	public UILabel upgradeReqLabel;
    public UILabel upgradeReqLabel1;
    public GameObject BaseDefendMechs;
    public UIGrid BaseDefendMechsList;
    public BackIcon closeButton;
	public UIButton upgradeButton;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UIGrid attributeGrid;

	/// <summary>
	/// Set by init when a resource requirement fits the capacity but current stock falls short. It
	/// routes the upgrade through a confirm tip and makes buyTokenToUpgradeBuilding send "true" as
	/// the second argument.
	/// </summary>
	private bool isCommomTip = false;
	/// <summary>
	/// True when the running needToken is at most the player's token count. It is recomputed after
	/// each short resource, so the final value covers the whole shortfall.
	/// </summary>
	private bool tokenEnough = false;
	//是否可以开始建造
	private bool canBuild;
	//不能建造的原因
	private string reason;
	/// <summary>
	/// Sum of Util.calcResourceToGems over every resource shortfall. It is also the amount handed
	/// to UIUtil.buyTokenToCDBuildingTime when scvFree is 0. Reset to 0 at the start of each
	/// upgrade-mode init.
	/// </summary>
	private int needToken = 0;
	/// <summary>
	/// Stores init's mode argument; false shows the info pane, true shows the upgrade pane and
	/// next-level values.
	/// </summary>
	private bool upgrade = false;

    private Building building;
 
    /// <summary>
    /// Created anew by each init; refresh destroys the old one first so repeated calls don't stack
    /// icons.
    /// </summary>
    private BuildingIcon buildingIcon;

    void Start()
    {
        UIUtil.extendBg("ArenaBG", true, true);
        closeButton.onClick += onRemove;
		// Assigning with = replaces any earlier onClick delegate on the upgrade button instead of
		// adding another.
		UIEventListener.Get (upgradeButton.gameObject).onClick = onUpgradeClick;
    }

    /// <summary>
    /// The checks run in a fixed order. A blocking requirement (capacity, energy, building level or
    /// a non-resource attribute) stops everything and shows reason. Next, scvFree 0 leads to the
    /// token purchase. Only after that does a resource shortfall show the confirm tip.
    /// </summary>
    void onUpgradeClick(GameObject button)
    {
		if (!canBuild)
        {
			TipUtil.createInfoTip (reason);
            return; 
        }

		if (DataStore.currentPlayer.scvFree == 0) {
			// The dialog is given needToken and calls buyTokenToUpgradeBuilding with a string,
			// which is passed on unchanged.
			UIUtil.buyTokenToCDBuildingTime(needToken, buyTokenToUpgradeBuilding);
		} else {
			if (isCommomTip) {
				TipUtil.createCommonTip (reason, sureButtonOnClick);
			} else {
				// Direct upgrade: every requirement is met and scvFree is not 0. All UI is closed
				// right after sending the request, before the reply arrives.
				BuildingAction.levelUpBuilding (building.getStringId (), onUpgradeOK);
				UIUtil.removeAllUI();
			}
		}
    }

	/// <summary>
	/// Callback from the buy-token dialog. It forwards the dialog's string as the fourth argument,
	/// and passes "true" as the second only when init found a resource shortfall.
	/// </summary>
	void buyTokenToUpgradeBuilding(string buildingNeedCDToken)
	{
		if (isCommomTip) { 
			BuildingAction.levelUpBuilding (building.getStringId (), "true",buildingNeedCDToken, onUpgradeOK);
			UIUtil.removeAllUI();
		} else {
			BuildingAction.levelUpBuilding (building.getStringId (), "false",buildingNeedCDToken, onUpgradeOK);
			UIUtil.removeAllUI();
		}
	}

	/// <summary>
	/// Confirm handler of the shortfall tip. When tokenEnough, it upgrades with "true","false" and
	/// closes all UI; otherwise it opens a second tip that leads to the recharge UI.
	/// </summary>
	public void sureButtonOnClick()
	{
		if (tokenEnough) {
			BuildingAction.levelUpBuilding (building.getStringId (), "true", "false", onUpgradeOK);
			UIUtil.removeAllUI();
		} else {
			TipUtil.createCommonTip (StringConstants.TOEKN_NOTENOUGH_INFO, RechargeUI.openRechargeUI);
		}
	}

	/// <summary>
	/// Plays the start-building sound when the server replies; the Result itself is not read.
	/// </summary>
	void onUpgradeOK(Result res){
		GameRoot.cameraSound.playAudio(GameRoot.cameraSound.startBuilding, -1);
	}

    // Update is called once per frame
    void Update()
    {
    }

	public void refresh()
	{
		// Only these two flags are reset here; canBuild and needToken are reset inside init's
		// upgrade branch.
		isCommomTip = false;
		tokenEnough = false;
		if (buildingIcon != null) {
			GameObject.Destroy (buildingIcon.gameObject);
		}
		// Walks attributeGrid's children backwards. Unity's Destroy takes effect at the end of the
		// frame, so the old objects still exist while init builds new ones.
		for (int i = attributeGrid.transform.childCount - 1; i >= 0; i--) {
			GameObject.Destroy (attributeGrid.transform.GetChild (i).gameObject);
		}
		// The requirement AttributeIcons are parented to upgradePane by init, not to
		// attributeGrid, so they are found separately; passing true includes inactive ones.
		foreach (AttributeIcon icon in upgradePane.GetComponentsInChildren<AttributeIcon> (true)) {
			GameObject.Destroy (icon.gameObject);
		}
		init (building, true);
	}

    public void onRemove()
    {
        UIUtil.removeUI(gameObject);
    }

    /// <summary>
    /// Builds the panel for a building. Every attribute row gets three values. In upgrade mode the
    /// first is the next-level value; in info mode it is 0. The second is the current value, and
    /// the third is always three times the current value.
    /// </summary>
    public void init(Building building, bool upgrade = false)
    {
        this.building = building;
        this.upgrade = upgrade;
		nameLabel.text = building.config.name;
		levelLabel.text = building.level + StringConstants.LEVEL;
        buildingIcon = BuildingIcon.CreateBuildingIcon(gameObject, building.config);
        if (upgrade)
        {
			// Starts as buildable; each failing requirement clears canBuild and overwrites reason,
			// so when several fail, the last one in list order supplies the message.
			canBuild = true;
			needToken = 0;
            infoPane.SetActive(false);
            upgradePane.SetActive(true);
			// At or above levelLimit the button is disabled and no requirement is checked; reason
			// keeps whatever text it already had.
			if (building.level >= building.config.levelLimit) {
				canBuild = false;
				upgradeButton.isEnabled = false;
				upgradeReqLabel.text = StringConstants.BUILDING_FULL_LEVEL;
			} else {
	            for (int i = 0; i < building.config.requirementList.Length; i++)
	            {
	                BaseRequirement br = building.config.requirementList[i];
					if (br is PlayerAttributeReq)
					{
						PlayerAttributeReq reqAttr = br as PlayerAttributeReq;

						// A non-zero paType makes this a resource requirement shown as an icon;
						// paType 0 goes to the plain value check below, which can only block.
						if (reqAttr.paType != 0)
						{
							AttributeIcon attrIcon = AttributeIcon.CreateAttributeIcon((float)reqAttr.value, 
							                        (PlayerAttribute) reqAttr.paType, upgradePane.gameObject);
							attrIcon.init((float)reqAttr.value, -1);
							// Resource icons use this fixed spot, and the energy icon sits above
							// it at y 88. The icon's satisfied state compares current stock, not
							// capacity.
							attrIcon.transform.localPosition = new Vector3(-67, 42, 0);
							attrIcon.setSatisfied(reqAttr.currentValue >= reqAttr.value);

							Player player = DataStore.currentPlayer;
							// Capacity below the required amount blocks the upgrade outright. A
							// stock shortfall within capacity is instead priced in tokens in the
							// next branch.
							if (player.getResourceCapacity((PlayerAttribute) reqAttr.paType) < reqAttr.value) {
								canBuild = false;
								reason = StringConstants.CANT_BUILD_RESOURCECAPACITY;
							} else if(reqAttr.currentValue < reqAttr.value) {
								isCommomTip = true;
								// Example: value 500 and currentValue 300 give temp 200. needToken
								// then grows by calcResourceToGems(200) and keeps adding up across
								// later resources.
								double temp = reqAttr.value - reqAttr.currentValue;
								needToken += Util.calcResourceToGems(temp);
								// reason is rebuilt only for paType 14 and 13, from the running
								// needToken and this resource's shortfall with its name. For any
								// other paType, isCommomTip is still set but reason keeps its
								// earlier text.
								if (reqAttr.paType == 14) {
									reason = StringConstants.replace (StringConstants.CANT_BUILD_RESOURCE_NOT_ENOUGH, new string[2] {needToken + "", temp + StringConstants.PLAYER_ATTRIBUTE_NAME [reqAttr.paType]});
								} else if (reqAttr.paType == 13) {
									reason = StringConstants.replace (StringConstants.CANT_BUILD_RESOURCE_NOT_ENOUGH, new string[2] {needToken + "", temp + StringConstants.PLAYER_ATTRIBUTE_NAME [reqAttr.paType]});
								}
								tokenEnough = needToken <= player.token;
							}
						}
						else if (reqAttr.value > reqAttr.currentValue)
						{
							// A non-resource attribute requirement can't be covered with tokens.
							// The NGUI markup shows the reason in red while the label's own colour
							// is set to white.
							canBuild = false;
							reason = reqAttr.getDescription();
							upgradeReqLabel.text = "[ff0000]" + reason + "[-]";
							upgradeReqLabel.color = Color.white;
						}
					}
						
	                else if (br is EnergyReq)
	                {
	                    // Energy requirement: its icon sits above the resource icon. A shortfall
	                    // blocks the upgrade; unlike resources, it has no token path.
	                    AttributeIcon attrIcon = AttributeIcon.CreatePowerAttributeIcon((float)br.value, upgradePane.gameObject);
	                    attrIcon.init((float)br.value, -1);
	                    attrIcon.transform.localPosition = new Vector3(-67, 88, 0);
	                    attrIcon.setSatisfied(br.currentValue >= br.value);

						if(br.currentValue < br.value){
							canBuild = false;
							reason = StringConstants.CANT_BUILD_ENERGY;
						}
	                }
					 else if (br is BuildingLevelReq) {
						if(br.value > br.currentValue){
							canBuild = false;
							reason = br.getDescription();
							upgradeReqLabel.text = "[ff0000]" + reason + "[-]";
							upgradeReqLabel.color = Color.white;
						}
					}
	            }
			}
            // The time cost is shown for every upgrade-mode call, including at the level limit.
            upgradeTimeLabel.text = StringConstants.getTime(building.levelUpTimeCost);
        }
        else
        {
            upgradePane.SetActive(false);
            infoPane.SetActive(true);
            string battleInfoStr = string.Empty;
            // Each armor bonus above zero appends one formatted text. With none, infoLabel shows
            // the config info followed by an empty line.
            if (building.battleData.m_attr_attack._bvAttackBonusVsLightArmor > 0)
            {
                battleInfoStr += StringConstants.replace(StringConstants.ATTACK_SPECIAL_LIGHT, new string[1] {string.Empty + building.battleData.m_attr_attack._bvAttackBonusVsLightArmor});
            }
            if (building.battleData.m_attr_attack._bvAttackBonusVsMediumArmor > 0)
            {
                battleInfoStr += StringConstants.replace(StringConstants.ATTACK_SPECIAL_MEDIUM, new string[1] { string.Empty + building.battleData.m_attr_attack._bvAttackBonusVsMediumArmor });
            }
            if (building.battleData.m_attr_attack._bvAttackBonusVsHeavyArmor > 0)
            {
                battleInfoStr += StringConstants.replace(StringConstants.ATTACK_SPECIAL_HEAVY, new string[1] { string.Empty + building.battleData.m_attr_attack._bvAttackBonusVsHeavyArmor });
            }
            infoLabel.text = building.config.info + "\n" + battleInfoStr;
        }

        // DEFEND buildings add attack, attack type, attack speed and splash range rows. RESOURCE
        // buildings add production rows. Every building then gets defence, defence type, HP and,
        // when _shieldMax is above 0, a shield row.
        if (building.config.buildingCategory == BuildingCategory.DEFEND)
        {
            AttributeLabel attr_atk = AttributeLabel.CreateAttributeLabel(StringConstants.ATTACK, attributeGrid.gameObject);
            if (upgrade)
            {
                attr_atk.setAmount(building.nextLevelBattleData.m_attr_attack._bvAttackDamageBasic, building.battleData.m_attr_attack._bvAttackDamageBasic, building.battleData.m_attr_attack._bvAttackDamageBasic * 3);
            }
            else
            {
                attr_atk.setAmount(0, building.battleData.m_attr_attack._bvAttackDamageBasic, building.battleData.m_attr_attack._bvAttackDamageBasic * 3);
            }

            AttributeLabel attr_atk_type = AttributeLabel.CreateAttributeLabel(StringConstants.ATTACK_TYPE, attributeGrid.gameObject);
            attr_atk_type.setString(StringConstants.ATTACK_TYPE_NAME[building.battleData.m_attr_attack._attackType]);

            AttributeLabel attr_atk_speed = AttributeLabel.CreateAttributeLabel(StringConstants.ATTACK_SPEED, attributeGrid.gameObject);
            // Attacks per minute from the maximum cooldown, rounded to one decimal. For example,
            // _bvAttackCDMax 2.5 gives 60 / 2.5 = 24. A cooldown of 0 or less shows 0 instead of
            // dividing.
            double attackCount = building.battleData.m_attr_attack._bvAttackCDMax > 0 ? System.Math.Round(60 / building.battleData.m_attr_attack._bvAttackCDMax, 1) : 0;
            attr_atk_speed.setString(attackCount + StringConstants._MINUTE);
            
            AttributeLabel attr_atk_range = AttributeLabel.CreateAttributeLabel(StringConstants.SPLASH_RANGE, attributeGrid.gameObject);
            if (upgrade)
            {
                attr_atk_range.setAmount(building.nextLevelBattleData.m_attr_attack._bvAttackSplashRange, building.battleData.m_attr_attack._bvAttackSplashRange, building.battleData.m_attr_attack._bvAttackSplashRange * 3);
            }
            else
            {
                attr_atk_range.setAmount(0, building.battleData.m_attr_attack._bvAttackSplashRange, building.battleData.m_attr_attack._bvAttackSplashRange * 3);
            }
        }
        else if(building.config.buildingCategory == BuildingCategory.RESOURCE)
        {
            // A resource building with a production speed above 0 gets a speed row and a capacity
            // row; one with speed 0 or less gets only the capacity row.
            if (building.resourceProduceSpeed > 0)
            {
				// resourceType indexes the same name table that the requirement messages use for
				// player attributes.
				string resourceName = StringConstants.PLAYER_ATTRIBUTE_NAME[building.config.resourceType];
                AttributeLabel attr_speed = AttributeLabel.CreateAttributeLabel(resourceName + StringConstants.RESOURCE_SPEED, attributeGrid.gameObject);
                if (upgrade)
                {
                    attr_speed.setAmount(building.resourceProduceSpeedNextLevel, building.resourceProduceSpeed, building.resourceProduceSpeed * 3);
                }
                else
                {
                    attr_speed.setAmount(0, building.resourceProduceSpeed, building.resourceProduceSpeed * 3);
                }

                AttributeLabel attr_capacity = AttributeLabel.CreateAttributeLabel(resourceName + StringConstants.CAPACITY, attributeGrid.gameObject);
                if (upgrade)
                {
                    attr_capacity.setAmount(building.resourceCapacityNextLevel, building.resourceCapacity, building.resourceCapacity * 3);
                }
                else 
                {
                    attr_capacity.setAmount(0, building.resourceCapacity, building.resourceCapacity * 3);
                }
            }
            else
            {
                string resourceName = StringConstants.PLAYER_ATTRIBUTE_NAME[building.config.resourceType];
                AttributeLabel attr_capacity = AttributeLabel.CreateAttributeLabel(resourceName + StringConstants.CAPACITY, attributeGrid.gameObject);
                if (upgrade)
                {
                    attr_capacity.setAmount(building.resourceCapacityNextLevel, building.resourceCapacity, building.resourceCapacity * 3);
                }
                else
                {
                    attr_capacity.setAmount(0, building.resourceCapacity, building.resourceCapacity * 3);
                }
            }
        }

        AttributeLabel attr_def = AttributeLabel.CreateAttributeLabel(StringConstants.DEFENCE, attributeGrid.gameObject);
        if (upgrade)
        {
            attr_def.setAmount(building.nextLevelBattleData.m_attr_basic._defend, building.battleData.m_attr_basic._defend, building.battleData.m_attr_basic._defend * 3);
        }
        else
        {
            attr_def.setAmount(0, building.battleData.m_attr_basic._defend, building.battleData.m_attr_basic._defend * 3);
        }

        AttributeLabel attr_def_type = AttributeLabel.CreateAttributeLabel(StringConstants.DEFENCE_TYPE, attributeGrid.gameObject);
        // _defendType is cast to int to index DEFENCE_TYPE_NAME.
        attr_def_type.setString(StringConstants.DEFENCE_TYPE_NAME[(int)building.battleData.m_attr_basic._defendType]);

        AttributeLabel attr_hp = AttributeLabel.CreateAttributeLabel(StringConstants.HP, attributeGrid.gameObject);
        if (upgrade)
        {
            attr_hp.setAmount(building.nextLevelBattleData.m_attr_basic._hpMax, building.battleData.m_attr_basic._hpMax, building.battleData.m_attr_basic._hpMax * 3);
        }
        else
        {
            attr_hp.setAmount(0, building.battleData.m_attr_basic._hpMax, building.battleData.m_attr_basic._hpMax * 3);
        }

        if (building.battleData.m_attr_basic._shieldMax > 0)
        {
            AttributeLabel attr_shield = AttributeLabel.CreateAttributeLabel(StringConstants.SHIELD, attributeGrid.gameObject);
            if (upgrade)
            {
                attr_shield.setAmount(building.nextLevelBattleData.m_attr_basic._shieldMax, building.battleData.m_attr_basic._shieldMax, building.battleData.m_attr_basic._shieldMax * 3);
            }
            else
            {
                attr_shield.setAmount(0, building.battleData.m_attr_basic._shieldMax, building.battleData.m_attr_basic._shieldMax * 3);
            }
        }

        // The icon is placed at its fixed local position only after all rows exist.
        buildingIcon.transform.localPosition = new Vector3(-280, 130, 0);
    }
}
