/*
 * Shows a popup with the details of one tech: level, effect percentage, time, resource cost, and
 * an upgrade button. Depending on the building's state, the button starts research, pays a
 * resource shortfall with tokens, or finishes the running research at once for tokens. init stores
 * the tech, building and children, then calls refresh. Every server action comes back through
 * doneAction, which clears isAction and redraws. The click handler reads needValue, resourceType,
 * capacityNotBig and reason, which only refresh writes, so a click acts on the state from the last
 * refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SciencePane : PopFVUI {
	
	public UILabel AttributeName;
	public UILabel Level;
	public UILabel value;
	public UILabel needTimes;
	public UILabel buildingLevel;
	public UISprite protrait;
	public UILabel buildingName;
	public UILabel timeReq;
	public UIWidget mainInfoWidget;
	public GameObject timeBar;
	public UIButton upgradeButton;
	public UIGrid techButtonList;
	
	private float currentResource;
	public String tId;
	
	private String buttonName;
	public String buildingId;
	public Tech tech;
	private BuildingConfig buildingConfig;
	private string techPointName ;
	public double needValue;
	/// <summary>
	/// True while a timer-expiry viewBuilding request is pending; doneAction resets it.
	/// </summary>
	public bool isAction= false;

	/// <summary>
	/// These three are written in refresh's researchable branch and read by OnClickUpgradeButton to
	/// decide between a token purchase and a refusal tip.
	/// </summary>
	private int resourceType;
	private bool capacityNotBig;
	private string reason;

	public Building building;
	private List<Tech> childTechList;
	
	private AttributeIcon attributeIcon;
	
	private List<SpecialTechButton> subTechButtonList ;
	// Use this for initialization
	public void Start () {
		UIUtil.addBGCB(gameObject,removeUIWithoutTween);
	}
	public void Update()
	{
		// Same expiry polling as the tree row, but the redraw goes through doneAction.
		if(building.getBuildingStatus()==BuildingStatus.TECH_RESERCHING && building.expiredTime<=0 && !isAction)
		{
			BuildingAction.viewBuilding(building.getStringId(), new HttpCommand.success(doneAction));
			isAction = true;
		}
	}

	public void OnClickUpgradeButton(){

		// New research can start only while the building is idle; a building busy with anything
		// else falls through to the next check.
		if(building.getBuildingStatus()==BuildingStatus.NORMAL)//升级科技
		{
			// needValue > 0 means refresh found a shortfall. The shortfall is offered for tokens
			// unless storage can't hold the full cost; then the stored reason is shown and no
			// request is sent.
			if(needValue>0){

				if(capacityNotBig){
					TipUtil.createInfoTip(reason,null);
					return;
				}
				UIUtil.buyResourcesWithTokenTip(needValue,new UIUtil.Confirm(buyTokenToUpgrade),resourceType);
			}else{
				// Nothing is missing, so research is requested directly and the pane redraws from
				// the reply.
				BuildingAction.researchBuildingTech(building.getStringId(), tech.getStringId(), new HttpCommand.success(doneAction));
			}
			
	        
			
		}
        else if (building.getBuildingStatus() == BuildingStatus.TECH_RESERCHING && building.researchingTechId == tech.getId())
        {//加速研究
            // Checks tokens against the local player data first. If enough, the server is asked to
            // complete the running research, and doneAction redraws.
            if (DataStore.currentPlayer.token >= building.accelerateCost)
            {
                BuildingAction.doneRightAway(building.getStringId(), new HttpCommand.success(doneAction));
			}else{
				TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO,RechargeUI.openRechargeUI,null,null,null);
			}
		}
	}

	public void doneAction(Result res){
		isAction= false;
		
		refresh();

   
	}
	
	public void buyTokenToUpgrade(){
		// Same research request with an extra argument of "True" (true.ToString()), the variant
		// used when the shortfall is paid in tokens.
		BuildingAction.researchBuildingTech(building.getStringId(), tech.getStringId(), true.ToString(),new HttpCommand.success(doneAction));
	}
    //初始化
    public void init(Tech tech, Building building, List<Tech> childTechList)
    {
        this.tech = tech;
        this.building = building;
        this.childTechList = childTechList;
        refresh();
    }

    void refresh()
    {

		// Level 0 shows the unlock text instead of a number.
		Level.text=tech.level>0?tech.level+StringConstants.LEVEL:StringConstants.UNLOCK;
		tId=tech.getStringId();
		// Only the first effect is displayed. finalValue is shown as a percentage and cut by the
		// long cast: 0.15 gives "15%", 0.155 gives 15.
		Effect e=tech.effects[0];

			value.text=StringConstants.ATTACK_BLOOD_DEFEND_UPGRADE+(long)(e.finalValue*100)+"%";
		
		if(attributeIcon!=null){
			GameObject.Destroy(this.attributeIcon.gameObject);
		}
		attributeIcon=null;
		TechConfig tc=tech.config;
		AttributeName.text=tc.name;
		// Same positional requirement layout as the tree row: index 1 is the building level, index
		// 0 is the resource cost.
		BuildingLevelReq b1r=tc.requirementList[1] as  BuildingLevelReq;
		PlayerAttributeReq b2r=tc.requirementList[0] as  PlayerAttributeReq;
		buildingConfig=b1r.config as BuildingConfig;
		protrait.spriteName=tc.getLabel();
		//已经到最高等级
		if(tc.levelLimit==tech.level)
		{
			// At max level the button is disabled and relabelled, and the timer and requirement
			// texts are hidden.
			upgradeButton.isEnabled=false;
			upgradeButton.GetComponentInChildren<UILabel>().text=StringConstants.FULL_LEVEL;
			timeBar.SetActive(false);
			buildingName.gameObject.SetActive(false);
			timeReq.gameObject.SetActive(false);
			timeReq.text=String.Empty;
		}
		else{
			//未开始研究
			if(building.getBuildingStatus()!=BuildingStatus.TECH_RESERCHING || building.researchingTechId!=tech.getId()){
				// Covers an idle building, one that is upgrading, and one researching a different
				// tech.
				timeBar.SetActive(false);
				upgradeButton.GetComponentInChildren<UILabel>().text=StringConstants.UPGRADE;

					//建筑科技升级
					if(building.getBuildingStatus()!=BuildingStatus.NORMAL){
						// The building is busy (upgrading, or researching another tech), so
						// research is blocked with a message naming the building.
						buildingName.gameObject.SetActive(true);
						buildingName.text=string.Format( StringConstants.UPGRADING_NO_RESEARCH, buildingConfig.name);
						upgradeButton.isEnabled=false;
						timeReq.gameObject.SetActive(false);
					}else if(b1r.currentValue<b1r.value){
						// Building level is too low; the message names the building and the
						// required level.
						buildingName.gameObject.SetActive(true);
						buildingName.text=string.Format( StringConstants.NEED_ACHIEVE__LEVEL, buildingConfig.name,b1r.value);
						upgradeButton.isEnabled=false;
						timeReq.gameObject.SetActive(false);
					}else{ //建筑等级符合要求
						buildingName.gameObject.SetActive(false);
						timeReq.gameObject.SetActive(true);
						timeReq.text=String.Empty+StringConstants.getTime(tech.levelUpTimeCost,2,true);//显示需要的时间
						// Kept so a token purchase buys the right resource type.
						resourceType= b2r.paType;
						
						attributeIcon=AttributeIcon.CreateAttributeIcon((float)b2r.value,(PlayerAttribute)b2r.paType,gameObject,0);
						attributeIcon.transform.localPosition=new UnityEngine.Vector3(-70,145,0);
						
						//资源不足

						UILabel num=attributeIcon.GetComponentInChildren<UILabel>();
						// Reset before recomputing, so a shortfall from an earlier refresh can't
						// carry into the click handler.
						needValue=0;
						capacityNotBig=false;
						if(b2r.currentValue<b2r.value){
							
							num.color=UnityEngine.Color.red;
							// Example: cost 500 and 320 held gives needValue 180.
							needValue=b2r.value-b2r.currentValue;

							// Type 13 is checked against crystal capacity and type 14 against gas
							// capacity. If capacity is below the whole cost, buying is refused.
							// Other types never set capacityNotBig.
							if(resourceType==13){
								if(DataStore.currentPlayer.crystalCapacity<b2r.value){
									
									capacityNotBig=true;
									reason=StringConstants.CANT_BUILD_CRYSTAL_RESOURCECAPACITY;	
								}
							}else if(resourceType==14){
								if(DataStore.currentPlayer.gasCapacity<b2r.value){
									capacityNotBig=true;
									reason=StringConstants.CANT_BUILD_GAS_RESOURCECAPACITY;
								}
							}
							
						}
						else{
							num.color=UnityEngine.Color.green;
						}
						upgradeButton.isEnabled=true;

						if(tc.levelLimit==tech.level){
							upgradeButton.isEnabled=false;
							upgradeButton.GetComponentInChildren<UILabel>().text=StringConstants.FULL_LEVEL;
							timeReq.text=string.Empty;
						}

					}
				
			}else if(building.getBuildingStatus()==BuildingStatus.TECH_RESERCHING && building.researchingTechId==tech.getId())
			{
				
				// This tech is being researched: the icon shows the token price of finishing now,
				// and the button becomes the instant-complete action.
				attributeIcon=AttributeIcon.CreateAttributeIcon((float)building.accelerateCost,PlayerAttribute.CREDIT,gameObject,0);
				attributeIcon.transform.localPosition=new UnityEngine.Vector3(-30,140,0);

				
				upgradeButton.GetComponentInChildren<UILabel>().text=StringConstants.IMMEDIATELY_COMPLETE;
				timeBar.SetActive(true);

				timeBar.GetComponent<BuildingTaskTimeBar>().init(building);
			
			}

		}
		
		// Child buttons are built on the first refresh only; later refreshes update the existing
		// ones.
		if(subTechButtonList==null)
		{
			subTechButtonList = new List<SpecialTechButton>();
			foreach (Tech st in childTechList)
			{
				SpecialTechButton stb=SpecialTechButton.createSpecialTechButton(techButtonList.gameObject,st,building);
				subTechButtonList.Add(stb);
			}
		}
		else
		{
			foreach(SpecialTechButton stb in subTechButtonList)
			{
				stb.refresh(null);
			}
		}


	}
	
	
	public void initTechButtonList(List<Tech> childTechList)
    {
	}
}
