/*
 * A compact icon for one building tech that shows the tech's label sprite and a check mark only at
 * the tech's level limit. A click sends a research request for the stored building and refreshes
 * from the callback. init must run first so that the tech and building are set.
 */
using UnityEngine;
public class SpecialTechIcon:MonoBehaviour
{
	public UISprite gou;
	public UISprite protrait;
	
	private Tech childTech;
	private Building building;
	public void OnClick()
	{
		BuildingAction.researchBuildingTech (building.getStringId (),childTech.getStringId (),new HttpCommand.success(refresh));
	}

	public static SpecialTechIcon createSpecialTechIcon(GameObject parent,Tech childTech, Building building)
	{
		SpecialTechIcon stb = UIUtil.createComponentUI("SpecialTechIcon",parent,false,false) as SpecialTechIcon;
		stb.init(childTech, building);
		return stb;
	}
	
	
	public void init(Tech childTech, Building building)
	{
		this.childTech = childTech;
		this.building = building;
		refresh();
	}
	
	public void refresh(Result result = null)
	{
		protrait.spriteName = childTech.config.getLabel();
		if(childTech.level == childTech.config.levelLimit)
		{
			gou.gameObject.SetActive(true);
		}else
		{
			gou.gameObject.SetActive(false);
		}

	}
	
}
