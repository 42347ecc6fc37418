/*
 * A UI button that shows a building config's name on its child label and, when clicked, asks the
 * ManorManager singleton to create that building.
 */
using UnityEngine;

public class BuildingButton : MonoBehaviour {	
	private BuildingConfig buildingConfig;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void init(BuildingConfig buildingConfig) {
		this.buildingConfig = buildingConfig;
		UILabel label = GetComponentInChildren<UILabel>();
		label.text = buildingConfig.name;
	}
	
	/// <summary>
	/// Passes whatever init stored, so init must run first.
	/// </summary>
	public void OnClick() {
		ManorManager.getInstance().createNewBuilding(buildingConfig);
	}	
	
	private void OnEnable()
	{	
	}
	
	private void OnDisable()
	{		
	}
}
