/*
 * Shows a soldier type's sprite. The two CreateSoldierIcon overloads build it from either a
 * SoldierConfig or a Soldier. A click forwards this GameObject to onClick when one is set, and
 * setSelectFlag shows or hides the selection marker.
 */
using UnityEngine;

public class SimpleSoldierIcon : MonoBehaviour 
{	
	public GameRoot.VOF onClick;
	public SoldierConfig localSoldierConfig;
	public UISprite souldier;
	
	public Soldier localSoldier;
	
	public UISprite selectedFlagSpr;

	public void Update() 
	{	
	}
	
	public void OnClick()
	{
		if(onClick != null)
		{
			onClick(this.gameObject);
		}
	}
	
	public static SimpleSoldierIcon CreateSoldierIcon(SoldierConfig soldier,GameObject parent=null)
	{
		SimpleSoldierIcon soldierIcon = UIUtil.createComponentUI("SimpleSoldierIcon", parent) as SimpleSoldierIcon;
		
		soldierIcon.SetSoldierIconData(soldier);
		
		return soldierIcon;
	}

	public static SimpleSoldierIcon CreateSoldierIcon(Soldier soldier,GameObject parent=null)
	{
		SimpleSoldierIcon soldierIcon = UIUtil.createComponentUI("SimpleSoldierIcon", parent) as SimpleSoldierIcon;
		
		soldierIcon.SetSoldierIconData(soldier.config,soldier);
		return soldierIcon;
	}
	
	/// <summary>
	/// A null soldier keeps any earlier localSoldier rather than clearing it. The sprite always
	/// comes from the config's prefab, so a null config fails here.
	/// </summary>
	public void SetSoldierIconData(SoldierConfig soldierConfig,Soldier soldier = null)
	{
		
		if(soldier != null)
		{
			localSoldier = soldier;
		}
		
		localSoldierConfig = soldierConfig;
		souldier.spriteName = localSoldierConfig.prefab;
	}
	
	public void setSelectFlag (bool select)
	{
		selectedFlagSpr.gameObject.SetActive(select);
	}
}
