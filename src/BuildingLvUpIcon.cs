using UnityEngine;

public class BuildingLvUpIcon : MonoBehaviour {
	
	private ManorBuildingServlet buildingServlet;	//first, we need knowledge of the buildingServlet we're attached to

	public UISprite levelupSprite;//this guy supplies the actual button of levelup
	private TweenPosition levelupTween;//and this is his tweenPosition
	
	/// <summary>
	/// Creates the icon from the "BuildingLvUpIcon" prefab and binds it to the building before
	/// returning.
	/// </summary>
	public static BuildingLvUpIcon CreateLvUpIcon(ManorBuildingServlet bms, GameObject parent = null)
	{
		BuildingLvUpIcon bui = UIUtil.createComponentUI("BuildingLvUpIcon", 
			parent) as BuildingLvUpIcon;
		bui.init(bms);
		return bui;
	}
	
	// Update is called once per frame
	void Update () {
		// Once the main camera is left of x = -200 the sign is hidden each frame; checkStatus can
		// show it again.
		if(GameRoot.mainCamera.transform.position.x < -200){levelupSprite.gameObject.SetActive(false);}
	}
	
	
	/**
	 * Setup of buttons and tweens and so forth and so on, called mainly in
	 * the creation function of this class
	 * 
	 * @param ManorBuildingServlet to combine with, and show our upgrade symbol
	 */
	private void init(ManorBuildingServlet bms)
	{
		buildingServlet = bms;
		
		levelupSprite.gameObject.SetActive(true); 
		levelupTween = levelupSprite.GetComponent<TweenPosition>();//get our Tweener
	}
	
	/**
	 * To check if this button should be shown, and if so, whether it should be clickable
	 */
	public void checkStatus()
	{
		// Does nothing when not bound, so the sign keeps whatever state it had.
		if(buildingServlet == null || buildingServlet.building == null)
		{ 
			return;
		}
		BuildingLevelUpStatus bluStatus = buildingServlet.building.getLevelUpStatus();
		
		// Shown only if levelling up has some condition met, a free scv exists, the building is in
		// normal state and is not newly placed.
		if(bluStatus != BuildingLevelUpStatus.NO_CONDITION && DataStore.currentPlayer.scvFree > 0 &&
			buildingServlet.building.getBuildingStatus() == BuildingStatus.NORMAL && 
			!buildingServlet.newBuilding)	//WE SHOULD PUT UP THE SIGN!!
		{
			levelupSprite.gameObject.SetActive(true); 
			
			if(bluStatus == BuildingLevelUpStatus.ALLOW_NO_RES)
			{ 
				levelupSprite.color = Color.yellow; 
				// Stopping the tween leaves the sign still, marking it as not clickable.
				levelupTween.enabled = false;
			}//part 1, (yellow == no resource, !clickable)
			else
			{
				levelupSprite.color = Color.green;
				levelupTween.enabled = true; 
			}//part 2, (green == with Resources, clickable)
			
			// Offset is 0.3 of the building depth in grid units; a depth of 4 gives 1.2 grid sizes
			// toward negative z.
			float bPos = buildingServlet.building.config.buildingSizeZ * 0.3f * GameConstants.MANOR_GRID_SIZE;
			Vector3 newPos = (Vector3)buildingServlet.unitServlet.getPositionOnUI(new Vector3(0, 0, -bPos));
			transform.localPosition = newPos;
			
		}
		else
		{//NO! Don't show it all!!1 ><
			levelupSprite.gameObject.SetActive(false);
		}
	}
	
}
