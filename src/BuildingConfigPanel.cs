/*
 * The building shop popup. Start requests the shop list, and viewBuildingShopCallback puts the
 * base configs into the resource, army and defend tabs, shows their free counts and opens a tab.
 * Opening a tab only stores its list and sets refreshStep; Update then rebuilds the cards over
 * three frames. Clicking a card either asks to buy a missing resource, keeping currConfig until
 * confirmBuyResourceAndBuild runs, or places the building through ManorManager and closes the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingConfigPanel : PopFVUI
{
	public GameObject listPane;
	public UIGrid buildingConfigList; 
	public BackIcon closeButton;
	public List<BuildingConfigIcon> buildingConfigIconList;
	List<BuildingConfig> currentBuildingConfigList;

	public BuildingCategoryIcon resourceIcon, armyIcon, defendIcon;

	[HideInInspector]public
	BuildingCategory currentCategory;

	/// <summary>
	///  当资源不足时，点击开始建造，弹出‘使用钻石购买资源’的选择，所以要记录当前建造的建筑，
	/// 在资源买完后开始建造
	/// </summary>
	BuildingConfig currConfig;

	void Start ()
	{
		if (closeButton != null) {
			closeButton.onClick += onRemove;
		}
		BuildingAction.viewBuildingShop ("0", viewBuildingShopCallback);
		// The panel is scaled down by uiScaleWithDesign, and the clip width is the design width
		// times that factor, with a height of 400.
		transform.localScale = Vector3.one / GameRoot.uiScaleWithDesign;
		//频道的显示区域不是800×600 根据屏幕的比例做出调整
		UIPanel up = listPane.GetComponent<UIPanel> ();
		up.baseClipRegion = new Vector4 (0, 0, GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH * GameRoot.uiScaleWithDesign, 400);
	}

	/// <summary>
	/// -1 idle, 0 destroy old cards, 1 create new cards, 2 lay out. Unity's Destroy takes effect at
	/// the end of the frame, so old cards are gone before the grid is repositioned.
	/// </summary>
	int refreshStep = -1;

	void Update ()
	{
		if (refreshStep == 0) {
			if (buildingConfigIconList != null) {
				foreach (BuildingConfigIcon icon in buildingConfigIconList) {
					Destroy (icon.gameObject);
				}
			}
			refreshStep = 1;
		} else if (refreshStep == 1) {
			// Sorts in place, so the tab's own buildingConfigList is reordered too, since openList
			// stores that same list.
			currentBuildingConfigList.Sort ((BuildingConfig x, BuildingConfig y) => {
				return x.index.CompareTo (y.index);
			});
			List<BuildingConfig> sortedList = new List<BuildingConfig> ();
			List<BuildingConfig> unbuildableList = new List<BuildingConfig> ();
			foreach (BuildingConfig config in currentBuildingConfigList) {
				if (config.isCanBuild ()) {
					sortedList.Add (config);
				} else {
					unbuildableList.Add (config);
				}
			}
			// Buildable configs come first, each group in index order: indices 1 (blocked), 2 and
			// 3 become 2, 3, 1.
			sortedList.AddRange (unbuildableList);
			buildingConfigIconList = new List<BuildingConfigIcon> ();
			float delay = 0;
			foreach (BuildingConfig config in sortedList) {
				// Only labels containing "BC" get a card; each card starts fading in 0.1 seconds
				// after the previous one.
				if (config != null && config.getLabel ().Contains("BC")) {
					// 过滤掉XXX_Station这样的没有使用的建筑
					BuildingConfigIcon icon = BuildingConfigIcon.CreateBuildingConfigIcon (config, buildingConfigList.gameObject,false, delay);
					delay += 0.1f;
					icon.onClick += onIconClick;
					buildingConfigIconList.Add (icon);
				}
			}
			refreshStep = 2;
		} else if (refreshStep == 2) {
			UIScrollView us = listPane.GetComponent<UIScrollView> ();
			us.ResetPosition ();
			buildingConfigList.Reposition ();
			refreshStep = -1;
		}
	}

	public void onRemove ()
	{
		UIUtil.removeUI (gameObject);
	}

	private void openList (List<BuildingConfig> list)
	{
		currentBuildingConfigList = list;
		refreshStep = 0;
	}

	/// <summary>
	/// Checks army, resource and defend in that order and returns the tab holding the label, or
	/// null if that tab is already selected or no tab holds it.
	/// </summary>
	public BuildingCategoryIcon getCategoryIcon (string label)
	{
		if (armyIcon.buildingConfigList != null) {
			foreach (BuildingConfig bc in armyIcon.buildingConfigList) {
				if (bc.getLabel () == label) {
					return armyIcon.selected ? null : armyIcon;
				}
			}
		}
		if (resourceIcon.buildingConfigList != null) {
			foreach (BuildingConfig bc in resourceIcon.buildingConfigList) {
				if (bc.getLabel () == label) {
					return resourceIcon.selected ? null : resourceIcon;
				}
			}
		}
		if (defendIcon.buildingConfigList != null) {
			foreach (BuildingConfig bc in defendIcon.buildingConfigList) {
				if (bc.getLabel () == label) {
					return defendIcon.selected ? null : defendIcon;
				}
			}
		}
		return null;
	}

	public void viewBuildingShopCallback (Result res)
	{
		resourceIcon.init (BuildingCategory.RESOURCE, StringConstants.RESOURCES);
		armyIcon.init (BuildingCategory.ARMY, StringConstants.ARMY);
		defendIcon.init (BuildingCategory.DEFEND, StringConstants.DEFEND);

		foreach (BuildingConfig config in res.objects) {
			if (config != null) {
				// Only configs with no previous config are listed, and each category is checked on
				// its own.
				if (config.previousBuildingConfig == null) {
					if (config.buildingCategory == BuildingCategory.ARMY) {
						// 防止策划的配置表中出现ARMY对应Defend的情况
						armyIcon.buildingConfigList.Add (config);					
					}
					if (config.buildingCategory == BuildingCategory.RESOURCE) {
						// 防止策划的配置表中出现ARMY对应Defend的情况
						resourceIcon.buildingConfigList.Add (config);					
					}
					if (config.buildingCategory == BuildingCategory.DEFEND) {
						// 防止策划的配置表中出现ARMY对应Defend的情况
						defendIcon.buildingConfigList.Add (config);					
					}
				}
			}
		}

		resourceIcon.showAvailble ();
		armyIcon.showAvailble ();
		defendIcon.showAvailble ();

		resourceIcon.onClick += onCategoryClick;
		armyIcon.onClick += onCategoryClick;
		defendIcon.onClick += onCategoryClick;

		// Opens resource if it has free slots, else army, else defend whatever its count.
		if (resourceIcon.availableBuildingAmount > 0) {
			onCategoryClick (resourceIcon.gameObject);
		} else if (armyIcon.availableBuildingAmount > 0) {
			onCategoryClick (armyIcon.gameObject);	
		} else {
			onCategoryClick (defendIcon.gameObject);
		}
	}

	private void onCategoryClick (GameObject icon)
	{
		// Marks as selected just the tab whose gameObject was clicked.
		resourceIcon.selected = resourceIcon.gameObject == icon;
		armyIcon.selected = armyIcon.gameObject == icon;
		defendIcon.selected = defendIcon.gameObject == icon;
		BuildingCategoryIcon bci = icon.GetComponent<BuildingCategoryIcon> ();
		currentCategory = bci.buildingCategory;
		openList (bci.buildingConfigList);
	}

	public void onIconClick (GameObject gameobj)
	{
		BuildingConfigIcon icon = gameobj.GetComponent<BuildingConfigIcon> ();
		// 先检查是否需要购买资源
		for (int i = 0; i < icon.buildingConfig.requirementList.Length; i++) {
			BaseRequirement bcs = icon.buildingConfig.requirementList [i];
			if (bcs is PlayerAttributeReq) {
				PlayerAttributeReq par = bcs as PlayerAttributeReq;
				if (par.currentValue < par.value) {
					currConfig = icon.buildingConfig;
					UIUtil.buyResourcesWithTokenTip (par.value - par.currentValue, confirmBuyResourceAndBuild, par.paType);
					return;
				}
			}
		}
		// The two refinery stations use their own ManorManager calls, and everything else uses
		// createNewBuilding.
		if (icon.buildingConfig.getLabel () == "BC_GAS_REFINERY_STATION") {
			ManorManager.getInstance ().createNewGasStation (icon.buildingConfig);
		} else if (icon.buildingConfig.getLabel () == "BC_CRYSTAL_REFINERY_STATION") {
			ManorManager.getInstance ().createNewCrystalStation (icon.buildingConfig);
		} else {
			ManorManager.getInstance ().createNewBuilding (icon.buildingConfig);
		}
		onRemove ();
	}

	public bool showList ()
	{
		return listPane.activeSelf;
	}

	public BuildingCategoryIcon getCategoryIcon (BuildingCategory bc)
	{
		if (bc == BuildingCategory.RESOURCE) {
			return resourceIcon;
		} else if (bc == BuildingCategory.DEFEND) {
			return defendIcon;
		} else if (bc == BuildingCategory.ARMY) {
			return armyIcon;
		} else {
			return null;
		}
	}
	
	public void confirmBuyResourceAndBuild ()
	{
		// 资源已经购买成功，开始建造建筑
		if (currConfig != null) {
			if (currConfig.getLabel () == "BC_GAS_REFINERY_STATION") {
				ManorManager.getInstance ().createNewGasStation (currConfig);
			} else if (currConfig.getLabel () == "BC_CRYSTAL_REFINERY_STATION") {
				ManorManager.getInstance ().createNewCrystalStation (currConfig);
			} else {
				ManorManager.getInstance ().createNewBuilding (currConfig);
			}
			// Cleared so a second confirm does nothing.
			currConfig = null;
			onRemove ();
		}
	}


}
