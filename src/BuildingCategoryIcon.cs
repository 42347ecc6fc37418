/*
 * A category tab in the building shop. It holds the configs of one BuildingCategory and shows how
 * many more buildings they still allow. Each frame it mirrors the selected flag onto a highlight
 * sprite, and it passes clicks on to onClick.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingCategoryIcon : MonoBehaviour
{
	public GameObject availbleAmountBG;
	public UILabel availbleAmount, name;
	public UISprite selectedIcon;
	public bool selected;

	[HideInInspector]public
	BuildingCategory buildingCategory;
	public List<BuildingConfig> buildingConfigList;
	public int availableBuildingAmount;

	public GameRoot.VOF onClick;

	public static BuildingCategoryIcon CreateBuildingCategoryIcon (BuildingCategory buildingCategory, string name, GameObject parent = null)
	{
		BuildingCategoryIcon instance = UIUtil.createComponentUI ("BuildingCategoryIcon", parent) as BuildingCategoryIcon;
		instance.init (buildingCategory, name);
		return instance;
	}

	/// <summary>
	/// Starts buildingConfigList empty; the owner fills it and then calls showAvailble.
	/// </summary>
	public void init (BuildingCategory buildingCategory, string name)
	{
		this.name.text = name;
		this.buildingCategory = buildingCategory;
		buildingConfigList = new List<BuildingConfig> ();
	}

	public void showAvailble ()
	{
		int amount = 0;
		foreach (BuildingConfig config in buildingConfigList) {
			// Sums the free slots: configs at 3/5 and 1/1 give 2 + 0 = 2, so the badge shows 2; a
			// total of 0 or less hides the badge.
			amount += config.maxAmount - config.currentAmount;
		}
		if (amount > 0) {
			availbleAmountBG.SetActive (true);
			availbleAmount.text = amount + "";
		} else {
			availbleAmountBG.SetActive (false);
		}
		availableBuildingAmount = amount;
	}

	void Awake ()
	{
		availbleAmount.text = StringConstants.MANOR_BUILDING_CATEGORY_COUNT_ICON;
		name.text = StringConstants.MANOR_BUILDING_CATEGORY_NAME_ICON;
	}

	void Update ()
	{
		if (selected != selectedIcon.gameObject.activeSelf) {
			selectedIcon.gameObject.SetActive (selected);
		}
	}

	/// <summary>
	/// A handler must have been added to onClick before the first click.
	/// </summary>
	public void OnClick ()
	{
		onClick (gameObject);
	}
}
