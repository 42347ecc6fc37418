/*
 * Shows the upgrade from a building's current config to the first non-null entry of its
 * advancedAbleList. init stores the building and calls BuildingAction.viewBuilding, and the panel
 * is filled only when viewBuildingCallback runs: cost, tech and name and description labels, the
 * confirm button state and two building icons. onIconClick then either asks ManorManager to
 * advance the building right away or, when crystal was short, opens a tip that offers gems. The
 * tip's confirm runs commonTipCallback, which advances with a last argument of true. needValue is
 * the state shared by these steps.
 */
using UnityEngine;

public class BuildingAdvancePanel : MonoBehaviour
{
	public UIWidget widCurr;
	public UIWidget widNext;
	public BackIcon closeButton;
	public UIButton confirmBtn;
	public UILabel labelCostCrystal;
	public UILabel labelCostTime;
	public UILabel labelNeedTech;
	public UILabel labelCurrName;
	public UILabel labelNextName;
	public UILabel labelCurrDesc;
	public UILabel labelNextDesc;

	private Building relatedBuilding;
	private BuildingConfig currConfig;
	private BuildingConfig nextConfig;
	/// <summary>
	/// Stays -1 unless the crystal requirement is higher than the player's crystal; onIconClick
	/// uses it to choose between advancing directly and offering gems.
	/// </summary>
	private double needValue = -1;

	private void Start ()
	{
		closeButton.onClick += onClickCloseButton;
	}

	public void onClickCloseButton ()
	{
		UIUtil.removeUI (gameObject);
	}

	public void init (Building building)
	{
		relatedBuilding = building;
		BuildingAction.viewBuilding (building.getStringId (), viewBuildingCallback);
	}

	/// <summary>
	/// The Result is not read; all data comes from relatedBuilding's config, so init must have set
	/// relatedBuilding first.
	/// </summary>
	private void viewBuildingCallback (Result re)
	{
		BuildingConfig[] advanList = relatedBuilding.config.advancedAbleList;
		currConfig = relatedBuilding.config;
		foreach (BuildingConfig item in advanList) {
			if (item != null) {
				nextConfig = item;
				break;
			}
		}

		if (nextConfig != null && nextConfig.requirementList != null) {
			// Each crystal or tech requirement sets confirmBtn.isEnabled in turn, so the last such
			// requirement in the list decides the final state.
			for (int i = 0; i < nextConfig.requirementList.Length; i++) {
				BaseRequirement bcs = nextConfig.requirementList [i];
				if (bcs is PlayerAttributeReq) {
					PlayerAttributeReq par = bcs as PlayerAttributeReq;
					if (par.paType == (int)PlayerAttribute.CRYSTAL) {
						labelCostCrystal.text = par.value + "";
						// With value 500 and 300 crystal, needValue becomes 500, the label turns
						// red and confirm is disabled.
						if (par.value > DataStore.currentPlayer.crystal) {
							needValue = par.value;
							labelCostCrystal.color = Color.red;
							confirmBtn.isEnabled = false;
						} else {
							labelCostCrystal.color = Color.green;
							confirmBtn.isEnabled = true;
						}
					}
				}
				if (bcs is TechReq) {
					TechConfig tc = (bcs as TechReq).techConfig;
					labelNeedTech.text = StringConstants.NEED_RESEARCH_TECHNOLOGY + tc.name;
					if (bcs.currentValue < bcs.value) {
						labelNeedTech.color = Color.red;
						confirmBtn.isEnabled = false;
					} else {
						labelNeedTech.color = Color.green;
						confirmBtn.isEnabled = true;
					}
				}
			}
		}

		labelCostTime.text = StringConstants.getTime (nextConfig.createTimeCost, 2, true);
		labelCurrName.text = currConfig.name;
		labelNextName.text = nextConfig.name;
		labelCurrDesc.text = currConfig.info;
		labelNextDesc.text = nextConfig.info;

		initBuildingIcon (currConfig, nextConfig, widCurr.gameObject);
		// Both icons are placed at the same fixed local offset under their own widget by
		// initBuildingIcon.
		initBuildingIcon (nextConfig, nextConfig, widNext.gameObject);
	}

	public void onIconClick (GameObject gameobj)
	{
		if (needValue == -1) {
			ManorManager.getInstance ().advanceBuilding (relatedBuilding.getStringId (), nextConfig.getLabel (), false);
		} else {
			// 钻石买水晶
			double lackValue = needValue - DataStore.currentPlayer.crystal;
			int lackGems = Util.calcResourceToGems (lackValue);
			string lackStr = StringConstants.CANT_BUILD_RESOURCE_NOT_ENOUGH;
			lackStr = StringConstants.replace (lackStr, new string[]{lackGems + "",needValue+StringConstants.PLAYER_ATTRIBUTE_NAME [(int)PlayerAttribute.CRYSTAL]});
			TipUtil.createCommonTip (lackStr, commonTipCallback);
		}
		// Runs in both branches, right after the advance request or the tip is created.
		onClickCloseButton ();
	}

	/// <summary>
	/// Runs when the gem tip is confirmed; the true last argument is the only difference from the
	/// direct call in onIconClick.
	/// </summary>
	public void commonTipCallback ()
	{
		// 升级
		ManorManager.getInstance ().advanceBuilding (relatedBuilding.getStringId (), nextConfig.getLabel (), true);
	}

	private void initBuildingIcon (BuildingConfig config, BuildingConfig configRef, GameObject parentObj)
	{
		BuildingIcon icon = BuildingIcon.CreateBuildingIcon (parentObj, config);
		icon.transform.localPosition = new Vector3 (125, -64, 0);
	}
}
