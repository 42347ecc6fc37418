/*
 * A card in the building shop for one BuildingConfig. init makes the building icon, the amount and
 * time labels and a cost icon. It also checks the requirement list and, when the building can't be
 * built, greys the card and stores a reason. Update fades the card in after a per-card delay.
 * Clicking a buildable card calls onClick, or first goes through a gem prompt when no SCV is free;
 * clicking any other card shows the reason as a tip.
 */
using UnityEngine;

public class BuildingConfigIcon : MonoBehaviour
{
	public UILabel buildingName;
	public UILabel buildingAmountLabel;
	public UILabel buildingStatus;
	public UILabel timeRequire;
	public Transform attributeIconTransform;
	public BuildingConfig buildingConfig;

	AttributeIcon attributeIcon;

	/// <summary>
	/// Becomes true only when a config is given, and is cleared by a reached maximum, an energy
	/// shortfall or a building level shortfall.
	/// </summary>
	bool canBuild = false;
	string reason;
	BuildingIcon buildingIcon;
	float delay;
	UISprite sprite;

	bool resourceNotEnougn = false;
	/// <summary>
	/// Shortfall of the last unmet player attribute requirement; OnClick turns it into gems.
	/// </summary>
	double needValue = 0;
	int resouceType = -1;

	public GameRoot.VOF onClick;

	public static BuildingConfigIcon CreateBuildingConfigIcon (BuildingConfig buildingConfig, GameObject parent = null, bool advanceBuilding = false, float delay = 0)
	{
		BuildingConfigIcon instance = UIUtil.createComponentUI ("BuildingConfigIcon", parent) as BuildingConfigIcon;
		instance.init (buildingConfig, advanceBuilding, delay);
		return instance;
	}

	public void init (BuildingConfig buildingConfig, bool advanceBuilding, float delay)
	{
		sprite = GetComponent<UISprite> ();
		// Alpha 0 makes the card start invisible; Update raises it after the delay.
		sprite.color = new Color (1, 1, 1, 0);
		this.delay = delay;
		if (buildingConfig != null) {
			canBuild = true;
			buildingIcon = BuildingIcon.CreateBuildingIcon (gameObject, buildingConfig);
			buildingIcon.transform.localPosition = new Vector3 (118, 0, 0);
			this.buildingConfig = buildingConfig;
			buildingName.text = buildingConfig.name;
			// With advanceBuilding true, the count, the maximum check and the time label are
			// skipped.
			if (!advanceBuilding) {
				buildingAmountLabel.color = Color.white;
				buildingAmountLabel.text = buildingConfig.shortInfo + "\n(" + buildingConfig.currentAmount + "/" + buildingConfig.maxAmount + ")";
				if (buildingConfig.currentAmount >= buildingConfig.maxAmount) {
					// A negative level means no control center level unlocks more, so the fixed
					// "can't build more" text is used.
					if (buildingConfig.controlCenterLevelForMore >= 0) {
						reason = StringConstants.replace (StringConstants.NEED_CC_LEVEL_TO_BUILD, new string[]{ buildingConfig.controlCenterLevelForMore.ToString () });
					} else {
						reason = StringConstants.CANT_BUILD_MORE;
					}
					buildingStatus.color = Color.white;
					buildingStatus.text = reason;
					canBuild = false;
				}
				timeRequire.text = StringConstants.getTime (buildingConfig.createTimeCost, 2, true);
			}
			// Later failing requirements overwrite reason, so the tip shows the last one that
			// failed.
			for (int i = 0; i < buildingConfig.requirementList.Length; i++) {
				BaseRequirement bcs = buildingConfig.requirementList [i];
				if (bcs is PlayerAttributeReq) {
					PlayerAttributeReq par = bcs as PlayerAttributeReq;
					attributeIcon = AttributeIcon.CreateAttributeIcon ((float)par.value, (PlayerAttribute)par.paType, gameObject);
					if (attributeIcon != null) {
						attributeIcon.init ((float)par.value, -1);
						attributeIcon.transform.localPosition = new Vector3 (40, -213, 0);
						attributeIcon.setSatisfied (par.currentValue >= par.value);
						// With value 800 and 500 current, needValue is 300. An unmet resource
						// leaves canBuild as it is, so the card stays clickable and the buy prompt
						// comes later.
						if (par.currentValue < par.value) {
							resouceType = par.paType;
							resourceNotEnougn = true;
							needValue = par.value - par.currentValue;
						}
						attributeIcon.gameObject.SetActive (true);
					}
				} else if (bcs is EnergyReq) {
					// 对能源要求的判断
					if (bcs.value > bcs.currentValue) {
						canBuild = false;
						reason = StringConstants.CANT_BUILD_ENERGY;
					}
				} else if (bcs is BuildingLevelReq) {
					// 判断前置建筑的等级达到
					if (bcs.value > bcs.currentValue) {
						canBuild = false;
						reason = bcs.getDescription ();
						buildingAmountLabel.color = Color.white;
						buildingAmountLabel.text = buildingConfig.shortInfo;
						buildingStatus.text = reason;
						buildingStatus.color = Color.white;
					}
				}
			}
			// The cost icon and the time label show only on buildable cards.
			if (attributeIcon != null) {		
				attributeIcon.gameObject.SetActive (canBuild);
			}
			if (timeRequire != null) {
				timeRequire.gameObject.SetActive (canBuild);
			}
			GetComponent<UISprite> ().spriteName = canBuild ? "BuildingCard" : "BuildingCard_grey";
		}
	}

	void Start ()
	{
	
	}

	void Update ()
	{
		if (delay > 0) {
			delay -= Time.deltaTime;
			return;
		}
		// Alpha rises by 3 per second, so the card is fully shown about a third of a second after
		// its delay ends.
		if (sprite.color.a < 1) {
			sprite.color = new Color (1, 1, 1, sprite.color.a + 3f * Time.deltaTime);
		}
	}

	public void OnClick ()
	{
		if (canBuild) {
			// Zero free SCVs means no builder is free, so the player is first offered gems to
			// finish time on a building.
			if (DataStore.currentPlayer.scvFree == 0) {
				// 建造队列已经满了不允许继续添加
				int lackGems = Util.calcResourceToGems (needValue);
				UIUtil.buyTokenToCDBuildingTime (lackGems, buyTokenToBuildBuilding);

			} else {
				if (onClick != null) {
					onClick (gameObject);
				}
			}

		} else {
			TipUtil.createInfoTip (reason);
		}
	}

	public void buyTokenToBuildBuilding (string buildingNeedCDToken)
	{
		// "true" finishes UIUtil.getMinBuilding at once and continues in the callback, "false"
		// continues directly, and any other string does nothing.
		if ("true".Equals (buildingNeedCDToken)) {
			string buildingId = UIUtil.getMinBuilding ().getStringId ();
			BuildingAction.doneRightAway (buildingId, doneRightAwayCallBack);
		} else if ("false".Equals (buildingNeedCDToken)) {
			doneRightAwayCallBack ();
		}
	}

	public void doneRightAwayCallBack (Result res = null)
	{
		if (onClick != null) {
			onClick (gameObject);
		}
	}

	public void isDoneCallBack (Result res = null)
	{
		if (onClick != null) {
			onClick (gameObject);
		}

	}
}
