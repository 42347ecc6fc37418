/*
 * Shows a building's sprite. CreateBuildingIcon creates the "BuildingIcon" UI component under a
 * parent through UIUtil, then init stores the config and sets the object's UISprite to the
 * config's prefab name.
 */
using UnityEngine;

public class BuildingIcon : MonoBehaviour
{
	private BuildingConfig buildingConfig;
	private GameObject building;

	public static BuildingIcon CreateBuildingIcon(GameObject parent, BuildingConfig buildingConfig)
	{
        BuildingIcon buildingIcon = UIUtil.createComponentUI("BuildingIcon", parent) as BuildingIcon;
		buildingIcon.init(buildingConfig);
		return buildingIcon;
	}

	void Awake()
	{
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
    public void init(BuildingConfig bc)
    {
        buildingConfig = bc;

		UISprite spri=GetComponent<UISprite>();
		spri.spriteName=bc.prefab;
    }
}
