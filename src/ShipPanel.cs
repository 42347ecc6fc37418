/*
 * Shows an alliance's technologies as icons. init stores the alliance and requests its tech list.
 * When the reply holds an Alliance, the icons are rebuilt from the stored alliance's techList
 * after any previous icons are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipPanel : MonoBehaviour
{
	private Alliance alliance;
	private List<ShipTechIcon> techList;
	
	private void Start () 
	{
	}
	
	public void init(Alliance alliance)
	{
		this.alliance = alliance;
		AllianceAction.viewAllianceTechList(alliance.getStringId(),onViewCallback);	
	}
	
	private void onViewCallback(Result r)
	{
		if(r!=null)
		{
			foreach(object obj in r.objects)
			{
				if(obj is Alliance)
				{
					refreshTech();
				}
			}
		}	
	}
	
	private void refreshTech()
	{
		if(techList!=null)
		{
			foreach(ShipTechIcon icon in techList)
			{
				Destroy(icon.gameObject);
			}
		}
		
		techList = new List<ShipTechIcon>();
		
		foreach(Tech tech in alliance.techList)
		{
			ShipTechIcon icon = ShipTechIcon.CreateShipTechIcon(tech,gameObject);
			techList.Add(icon);	
		}
	}
	
	private void Update () 
	{
	
	}
}
