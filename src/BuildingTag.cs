using UnityEngine;

/// <summary>
/// Tag over a manor building: its name and level, and the countdown bar while it is being built,
/// upgraded or researching. showResource tells the building servlet to show the harvest model.
/// </summary>
public class BuildingTag : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public BuildingTaskTimeBar timeBar;

	public bool showResource;

	private ManorBuildingServlet buildingServlet;

	public static BuildingTag CreateBuildingTag(GameObject parent = null)
	{
		BuildingTag tag = UIUtil.createComponentUI("BuildingTag", parent, false) as BuildingTag;
		return tag;
	}

	public void init(ManorBuildingServlet bms)
	{
		buildingServlet = bms;
	}

	// Update is called once per frame
	void Update()
	{
		// The servlet's building is read every frame, since it may be replaced by a newer copy.
		Building building = buildingServlet.building;
		timeBar.init(building);
		nameLabel.text = building.config.name;
		levelLabel.text = StringConstants.LEVEL + " " + building.level;

		BuildingStatus status = building.getBuildingStatus();
		timeBar.gameObject.SetActive(status == BuildingStatus.NONE || status == BuildingStatus.UPGRADING || status == BuildingStatus.TECH_RESERCHING);

		// The same test the servlet uses for a harvestable building: resource in store, produced
		// here, not unbuilt or timed out, and the player's stock below capacity.
		showResource = building.resource > 0 && building.resourceProduceSpeed > 0 && status != BuildingStatus.NONE && status != BuildingStatus.OUT_TIME && DataStore.currentPlayer.getResource((PlayerAttribute)building.config.resourceType) < DataStore.currentPlayer.getResourceCapacity((PlayerAttribute)building.config.resourceType);
	}

	public void setTimeBarColor(Color color)
	{
		timeBar.timeSlider.foregroundWidget.color = color;
	}
}
