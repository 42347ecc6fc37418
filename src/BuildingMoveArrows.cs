/*
 * Keeps four arrow sprites around a manor building on screen. CreateArrow builds the UI under
 * GameRoot.screen and calls setArrow, which stores the building servlet, caches the building
 * footprint and places the arrows. Update then re-places them every frame through the unit
 * servlet's getPositionOnUI, and hides the whole object when no servlet is set.
 */
using UnityEngine;

public class BuildingMoveArrows : MonoBehaviour {
	
	public UISprite arrowUp;
	public UISprite arrowDown;
	public UISprite arrowLeft;
	public UISprite arrowRight;
	
	/**
	 * ManorBuildingServlet that we're attached to.
	 */
	private ManorBuildingServlet buildingS;
	
	/// <summary>
	/// Footprint width and depth in world units, filled by setArrowDistance only; sizeY holds the z
	/// extent, so a changed config needs setArrow again.
	/// </summary>
	private float sizeX;
	private float sizeY;
	
	public static BuildingMoveArrows CreateArrow(ManorBuildingServlet mbs)
	{
		BuildingMoveArrows bma = UIUtil.createComponentUI("BuildingMoveArrows", 
			GameRoot.screen) as BuildingMoveArrows;
		bma.setArrow(mbs);
		return bma;
	}
	
	void Update () {
		setArrowPos();
	}
	
	/**
	 * To set this up ;) basically for first init
	 * @param the building servlet the arrows are placed around
	 */
	public void setArrow(ManorBuildingServlet mbs)
	{
		// setArrowDistance must run before setArrowPos, which reads sizeX and sizeY.
		this.buildingS = mbs; setArrowDistance();
		setArrowPos();
	}
	
	//sets before setArrowPos()
	private void setArrowDistance()
	{
		if(buildingS == null)
		{
			return;
		}
		
		this.sizeX = buildingS.building.config.buildingSizeX * GameConstants.MANOR_GRID_SIZE;
		this.sizeY = buildingS.building.config.buildingSizeZ * GameConstants.MANOR_GRID_SIZE;
	}
	
	//puts things into place
	private void setArrowPos()
	{
		if(buildingS == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		// Each arrow sits half the footprint from the centre: if buildingSizeZ is 3 and
		// MANOR_GRID_SIZE were 10, sizeY is 30 and the up arrow goes 15 units along +z.
		arrowUp.transform.localPosition = 
			(Vector3)buildingS.unitServlet.getPositionOnUI(new Vector3(0, 0, sizeY / 2.0f));
		arrowDown.transform.localPosition = 
			(Vector3)buildingS.unitServlet.getPositionOnUI(new Vector3(0, 0, -sizeY / 2.0f));
		arrowLeft.transform.localPosition = 
			(Vector3)buildingS.unitServlet.getPositionOnUI(new Vector3(-sizeX / 2.0f, 0, 0));
		arrowRight.transform.localPosition = 
			(Vector3)buildingS.unitServlet.getPositionOnUI(new Vector3(sizeX / 2.0f, 0, 0));
	}
	
}
