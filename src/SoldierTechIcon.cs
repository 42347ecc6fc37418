/*
 * Tech entry for the soldier panel: init shows a tech only when its levelLimit is 1, sets its name
 * and grays the frame below level 1, and hides the icon for any other tech.
 */
using UnityEngine;

public class SoldierTechIcon : MonoBehaviour {
	
	/**
	 * 科技名
	 */
	public UILabel name = null;
	
	/**
	 * 科技等级
	 */
	public UILabel level = null;
	
	/**
	 * 科技图标灰
	 */
	public UISprite iconFrame = null;
	
	public static SoldierTechIcon createSoldierTechIcon(Tech tech, GameObject parent)
	{
		SoldierTechIcon soldierTech = UIUtil.createComponentUI("SoldierTechIcon", parent, false, false) as SoldierTechIcon;
		soldierTech.init(tech);
		return soldierTech;
	}
	
	public void init(Tech tech)
	{
		if(tech.config.levelLimit == 1)
		{
			name.text = tech.config.name;
			gameObject.SetActive(true);
			if(tech.level < 1)
			{
				iconFrame.color = Color.gray;
			}
			else
			{
				// White is set again so that a reused icon loses an earlier gray.
				iconFrame.color = Color.white;
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
