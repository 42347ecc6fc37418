/*
 * Shows a popup for one tech with its name, description and two resource requirements. Callers
 * must set tId and buildingId before Start, which looks up the open ScienceTechPanel and requests
 * the tech from the server. viewTechCallBack draws the icons and disables upgrading when a
 * resource is short; for a tech below max level it also checks the building status. An upgrade
 * sends a research request, keeps the returned building and re-fetches the tech, which also
 * switches the tree panel to that building's tab.
 */
using System;
using UnityEngine;

public class ScienceTechInfoPanel : PopFVUI {
	
	public UILabel name;
	public UILabel description;
	public UIButton upgradeButton;
	public UILabel descriptionLevel;
	public UILabel buttonLabel;
	private Tech tech;
	public String tId;
	public String buildingId;
	private Building building;
	private ScienceTechPanel scienceTechPanel;
	PlayerAttributeReq playerAttributeReq;
	PlayerAttributeReq playerAtrributeReq2;
	private AttributeIcon iconOne;
	private AttributeIcon iconTwo;
	
	// Use this for initialization
	public void Start () {
		// Needs the tree panel at this exact hierarchy path; setButtonType later calls into it.
		scienceTechPanel=GameObject.Find("Anchor/Panel/ScienceTechPanel(Clone)").gameObject.GetComponent<ScienceTechPanel>();
		TechAction.viewTech(tId,new HttpCommand.success(viewTechCallBack));
	}

	public void upgradeButtonOnClick(){
		BuildingAction.researchBuildingTech(buildingId,tId, new HttpCommand.success(researchBuildingTechCallBack));
	}
	public void researchBuildingTechCallBack(Result res){
		// The research reply carries the building at objects[1]. Storing it makes the next
		// viewTechCallBack switch the tree tab.
		building=res.objects[1] as Building;
		TechAction.viewTech(tId,new HttpCommand.success(viewTechCallBack));
	}
	public void viewTechCallBack(Result res){

		// building is still null on the fetch from Start, so the tab switch only happens after an
		// upgrade.
		if(building!=null){
			BuildingConfig bc=building.config;
			setButtonType(bc.name);
		}

		tech=res.objects[0] as Tech ;
		name.text=tech.config.name;
		description.text=getDescription();
		// The resource requirements sit at the end of the list: indexes 1–2 when there are three
		// entries, 2–3 when there are four. Other lengths keep the values from an earlier call.
		if(tech.config.requirementList.Length==3)
		{
			playerAttributeReq=tech.config.requirementList[1] as PlayerAttributeReq;
			playerAtrributeReq2=tech.config.requirementList[2] as PlayerAttributeReq;
		}else if(tech.config.requirementList.Length==4)
		{
			playerAttributeReq=tech.config.requirementList[2] as PlayerAttributeReq;
			playerAtrributeReq2=tech.config.requirementList[3] as PlayerAttributeReq;
		}
		// Removes icons from an earlier callback before drawing new ones.
		if(iconOne!=null) UnityEngine.Object.Destroy(iconOne.gameObject);
		if(iconTwo!=null) UnityEngine.Object.Destroy(iconTwo.gameObject);
		AttributeIcon one=AttributeIcon.CreateAttributeIcon((float)playerAttributeReq.value,(PlayerAttribute)playerAttributeReq.paType,transform.gameObject,0);
		iconOne=one;
		one.transform.localPosition=new UnityEngine.Vector3(0,-150,0);
		
		UILabel l1=one.GetComponentInChildren<UILabel>();
		AttributeIcon two=AttributeIcon.CreateAttributeIcon((float)playerAtrributeReq2.value,(PlayerAttribute)playerAtrributeReq2.paType,transform.gameObject,0);
		iconTwo=two;
		two.transform.localPosition=new UnityEngine.Vector3(0,-120,0);
		UILabel l2=two.GetComponentInChildren<UILabel>();
		l1.text=playerAttributeReq.value+string.Empty;
		l2.text=playerAtrributeReq2.value+string.Empty;
		// Either shortfall disables the button, and each label is coloured by its own check.
		if(playerAttributeReq.currentValue<playerAttributeReq.value || playerAtrributeReq2.currentValue<playerAtrributeReq2.value)
		{
			upgradeButton.isEnabled=false;
			if(playerAttributeReq.currentValue<playerAttributeReq.value){
				l1.color=Color.red;
			}else{
				l1.color=Color.green;
			}
			if(playerAtrributeReq2.currentValue<playerAtrributeReq2.value){
				l2.color=Color.red;
			}else{
				l2.color=Color.green;
			}
		}else{
			l1.color=Color.green;
			l2.color=Color.green;
		}
		if(tech.level==tech.config.levelLimit)
		{
			upgradeButton.isEnabled=false;
			buttonLabel.text=StringConstants.IS_OPEN;
			descriptionLevel.text=StringConstants.CURRENT_TECHNOLOGY_OPEN;
		}
		else
		{
			// The status request only runs below max level; its callback disables the button when
			// the building isn't idle.
			BuildingAction.viewBuildingStatus(buildingId,new HttpCommand.success(viewBuildingStatusCallBack));
		}
	}
	
	public void viewBuildingStatusCallBack(Result res)
    {
		Building building=res.objects[0] as Building;
		if(building.getBuildingStatus()!=BuildingStatus.NORMAL)
		{
			upgradeButton.isEnabled=false;
			descriptionLevel.text=StringConstants.TECHNOLOGY_UPGRADE_NO_MORE_OPEN;
		}
	}
	
	public  String getDescription(){
		String descriptionNone=tech.config.getDescription();
		// Keeps the text after the last colon: "Attack: +5%" gives " +5%". With no colon,
		// LastIndexOf returns -1, so index 0 keeps the whole string.
		int descriptionIndex=descriptionNone.LastIndexOf(":")+1;
		return descriptionNone.Substring(descriptionIndex);
	}

	public void  setButtonType(string typeName){
		// Switches the tree panel to the tab that matches the building name; unknown names do
		// nothing.
		switch(typeName)
		{
		case "Barracks":
			scienceTechPanel.SoldierTechButtonOnClick();
			break;
		case "Heavy Factory":
			scienceTechPanel.MechTechButtonOnClick();
			break;
		case "Research Center":
			scienceTechPanel.BulidingTechButtonOnClick();
			break;
		default:
			break;
		}
	}
}
