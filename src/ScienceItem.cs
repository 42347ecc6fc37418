/*
 * Shows one root tech as a row in the tech tree. The row holds its name, level, research time and
 * resource cost, plus icons for its child techs. It turns grey when building level, resources or
 * the level cap block research. ScienceTechPanel builds it through createScienceItem, which calls
 * init and then refresh. Update watches the building's research timer, re-fetches the building
 * when the timer runs out and redraws through refresh. Clicking the row opens a SciencePane with
 * the same tech, building and child list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScienceItem : MonoBehaviour {

	public UILabel AttributeName;
	public UILabel Level;
	public UILabel value;
	public UILabel needTimes;
	public UILabel buildingLevel;
	public UISprite protrait;
    public UISprite back;
	public UILabel buildingName;
	public UIWidget mainInfoWidget;
	public BuildingTaskTimeBar timeBar;
	public UILabel timeReq;
	public UIGrid techButtonList;

	private float currentResource;
	public String tId;
	
	private String buttonName;
	public String buildingId;
	public Tech tech { get; private set; }
	private BuildingConfig buildingConfig;
	private string techPointName ;

	public double needValue;
	/// <summary>
	/// Guards Update so only one viewBuilding request goes out per expiry; refresh clears it when
	/// the reply arrives.
	/// </summary>
	bool isAction=false;
	private List<Tech> childTechList;
	private Building building;
	
	private AttributeIcon attributeIcon;

	private List<SpecialTechIcon> subTechButtonList ;
	
	public void Update()
	{
		// Polls every frame and needs init to have set building. It fires whenever the building's
		// research timer has run out, whichever tech is being researched.
		if(building.getBuildingStatus()==BuildingStatus.TECH_RESERCHING && building.expiredTime<=0 && !isAction)
        {
           
            BuildingAction.viewBuilding(building.getStringId(), new HttpCommand.success(refresh));
            isAction = true;
        }
	}
	
	//进入单个科技研究界面
	public void OnClickButton(){
		// Opens the detail pane for this row's tech and passes the same building and child list,
		// so both views describe the same data.
		SciencePane sp=UIUtil.createComponentUI("SciencePane",null,true,false,null) as SciencePane;
		sp.init(tech,building,childTechList);
	}
    	
	public static ScienceItem createScienceItem(GameObject parent,Tech tech,Building building,List<Tech> childTechList){
		ScienceItem si=UIUtil.createComponentUI("ScienceItem",parent,false,false,null) as ScienceItem ;
		si.init(tech,building,childTechList);
		return si;
	}
	
	public void init(Tech tech, Building building, List<Tech> childTechList)
    {
		this.tech=tech;
		this.building=building;
		this.childTechList=childTechList;
        refresh();
    }

	/// <summary>
	/// The default null lets this serve both as a direct call and as the HttpCommand success
	/// callback, and the result is ignored.
	/// </summary>
	public void refresh(Result r=null)
    {
		 isAction = false;
		TechConfig tc= tech.config;
		AttributeName.text=tc.name;
		Level.text=tech.level>0?tech.level+StringConstants.LEVEL:StringConstants.NOT_RESEARCH;
		tId=tech.getStringId();
		protrait.spriteName=tc.getLabel();
		// Requirements are read by position: index 1 as the building-level requirement and index 0
		// as the resource requirement. The 'as' casts give null for any other type.
		BuildingLevelReq b1r=tc.requirementList[1] as  BuildingLevelReq;
		PlayerAttributeReq b2r=tc.requirementList[0] as  PlayerAttributeReq;
		buildingConfig=b1r.config as BuildingConfig;
		
		// Removes the cost icon from an earlier refresh, so repeated refreshes don't stack icons.
		if(attributeIcon!=null){
			GameObject.Destroy(this.attributeIcon.gameObject);
		}
		attributeIcon=null;
		
		// Starts true and is cleared by any blocking condition below; here it only decides the
		// grey tint.
		bool isResearchThisTech=true;
		//未开始研究
		if(building.getBuildingStatus()!=BuildingStatus.TECH_RESERCHING || building.researchingTechId!=tech.getId())
        {
            //隐藏任务时间条
            timeBar.gameObject.SetActive(false);

            //建造建筑的等级不符合要求，建筑等级限制非当前建筑等级（因为在教学中起初指挥中心是0级的，与建筑等级限制相同，科学研究不能被打开）
			if(b1r.currentValue!=building.config.levelLimit && b1r.currentValue< b1r.value)
            {
				// Example: building level 3, required 5, building level limit 10 gives 3 != 10 and
				// 3 < 5, so the row shows the unlock text. With current 0 equal to a limit of 0,
				// it falls through to the else branch.
				buildingName.gameObject.SetActive(true);
                // The [7f7f7f] prefix is an NGUI colour tag that greys the label text.
                buildingName.text = "[7f7f7f]" + buildingConfig.name +string.Format( StringConstants.ACHIEVE, b1r.value) + StringConstants.LEVEL_UNLOCK;
				timeReq.gameObject.SetActive(false);
				
				isResearchThisTech=false;
			}
            else //建筑等级符合要求
            {
				buildingName.gameObject.SetActive(false);
				
				// Time and cost are shown only while the tech is below its max level. At max, the
				// row is just marked as not researchable.
				if(tc.levelLimit>tech.level)
                {
					timeReq.gameObject.SetActive(true);
					timeReq.text=String.Empty+StringConstants.getTime(tech.levelUpTimeCost,2,true);
					
					if(attributeIcon!=null){
						GameObject.Destroy(this.attributeIcon.gameObject);
					}
					attributeIcon=AttributeIcon.CreateAttributeIcon((float)b2r.value,(PlayerAttribute)b2r.paType,gameObject,0);
					attributeIcon.transform.localPosition=new UnityEngine.Vector3(160,-190,0);
						
					//资源不足
					UILabel num=attributeIcon.GetComponentInChildren<UILabel>();
					// Red or green shows whether the player currently holds enough of the resource
					// in requirement 0.
					if(b2r.currentValue<b2r.value){

						num.color=UnityEngine.Color.red;
						isResearchThisTech=false;
					}
                    else
                    {
						num.color=UnityEngine.Color.green;
					}
				}
                else
                {
					timeReq.gameObject.SetActive(false);
					isResearchThisTech=false;
				}
			}

			if(!isResearchThisTech)
            {
                back.color = new Color(0.5f, 0.5f, 0.5f, 0.78f);//灰色
                protrait.color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
		}
        else if(building.getBuildingStatus()==BuildingStatus.TECH_RESERCHING && building.researchingTechId==tech.getId())
        {//此刻正在研究
            // This tech is the one being researched, so only the timer bar is shown; the cost icon
            // was already removed above.
            timeBar.gameObject.SetActive(true);
            timeBar.init(building);
        }//正在研究其他科技
        else if (building.getBuildingStatus() == BuildingStatus.TECH_RESERCHING && building.researchingTechId != tech.getId())
        {
            isResearchThisTech = false;
        }



        // Child icons are created once, on the first refresh. Later refreshes only update them, so
        // the child list given to the first init decides which icons exist.
        if(subTechButtonList==null)
        {
            subTechButtonList = new List<SpecialTechIcon>();
            foreach (Tech st in childTechList)
            {
                SpecialTechIcon stb = SpecialTechIcon.createSpecialTechIcon(techButtonList.gameObject, st, building);
                subTechButtonList.Add(stb);
            }
        }
        else
        {
            foreach (SpecialTechIcon stb in subTechButtonList)
            {
                stb.refresh(null);
            }
        }
	}
	
	public void initTechButtonList(List<Tech> childTechList)
    {
        foreach (Tech t in childTechList)
        {
		}
	}
	
	//点击绿色球体时所做的响应
	public void viewScienceTechInfoPanel(String tId){
		// The info panel reads tId and buildingId in its Start, so they must be set right after
		// creation.
		ScienceTechInfoPanel stip=UIUtil.createComponentUI("ScienceTechInfoPanel",null,true,false,null) as ScienceTechInfoPanel;
		stip.tId=tId;
		stip.buildingId=buildingId;
	}

    public void setTcheSprite(string typeName)
    {
		// Maps a building config name to a tech-point name; an unmatched name leaves the earlier
		// value in place.
		switch(typeName)
        {
		case "Barracks":
			techPointName="soldierPoint";
			break;
		case "Heavy Factory":
			techPointName="mechPoint";
			break;
		case "Research Center":
			techPointName="buildingPoint";
			break;
		default:
			break;
		}
	}
	
}
