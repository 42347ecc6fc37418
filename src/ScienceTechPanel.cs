/*
 * Shows the tech-tree window, with one tab each for the research institute, training camp and
 * heavy factory buildings. initData finds those buildings in the player's manor. A tab click
 * clears the grid and calls init, which refuses while the building is being built or upgraded, and
 * otherwise requests the building's techs. The reply is split into root techs, which have no
 * TechReq, and child techs. Both are sorted by description through this class's Compare, and one
 * ScienceItem is created per root together with its children. Update redraws point labels and red
 * dots each frame, and onReview refreshes every row when the panel returns to view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ScienceTechPanel : PopFVUI,IComparer<Tech> {

	public UIGrid scienceTechItemList;
	private Building buildingTechBuilding;
	private Building soldierTechBuilding;
	private Building mechTechBuilding;
	private UILabel upgradeLabel;
	private UISlider slider;
	private UILabel timeLabel;
	private UILabel CostLabel;
	
	private Building currentBuilding;
	
	/// <summary>
	/// Each flag is set together with its building in initData; Update and the tab handlers check
	/// it before using that building.
	/// </summary>
	private bool hasBuildingTechBuilding=false;
	private bool hasSoldierTechBuilding=false;
	private bool hasMechTechBuilding=false;
	
	public UIToggle soldierTechButton;
	public UIToggle mechTechButton;
	public UIToggle buildingTechButton; 
	public UILabel noBuildingLabel;
	
	public UILabel MechTechPointLabel;
	public UILabel SoldierTechPointLabel;
	public UILabel BuildingTechPointLabel;
	public GameObject mechTechPoint;
	public GameObject soldierTechPoint;
	public GameObject buildingTechPoint;
	public GameObject techPointPosition;

	/// <summary>
	/// Set before Start to open on the research institute tab.
	/// </summary>
	public bool showDefaultBuildingTech;

	public UISprite soldierBuildingRedPoint;
	public UISprite mechBuildingRedPoint;
	public UISprite reseachBuilidngRedPoint;
	
	/// <summary>
	/// Last red-dot state shown; Update toggles the GameObject only when the building's flag
	/// differs from it.
	/// </summary>
	private bool showSoldierBuildingRedPoing = false;
	private bool showMechBuildingRedPoint = false;
	private bool showReseachBuildingRedPoint = false;

	public UIWidget closeBtnWidget;

	private Player player;
	// Use this for initialization

	public void Awake(){

	}
	public void Start () {
		UIUtil.extendBg("ArenaBG",true,true);
		initData();
	}

	/// <summary>
	/// Hides the shared background and refreshes each row; grid children without a ScienceItem are
	/// skipped.
	/// </summary>
	public override void onReview(){
		base.onReview();
		GameRoot.uibg.SetActive(false);
		for(int i=0;i<scienceTechItemList.transform.childCount;i++){
			ScienceItem si=scienceTechItemList.transform.GetChild(i).GetComponent<ScienceItem>();
			if(si!=null){
				si.refresh();
			}
		}
	}

	// Update is called once per frame
	public void Update () {
		// Point totals are read from the current player every frame, so they follow server updates
		// without a callback.
		player= DataStore.currentPlayer;
		MechTechPointLabel.text=player.mechTechPoint+string.Empty;
		SoldierTechPointLabel.text=player.soldierTechPoint+string.Empty;
		BuildingTechPointLabel.text=player.buildingTechPoint+string.Empty;
		// Example: the flag turns true while the dot is off, so the dot is shown once; later
		// frames with the same value do nothing.
		if (hasBuildingTechBuilding&&buildingTechBuilding.isAbleToResearchTech != showReseachBuildingRedPoint) {
			showReseachBuildingRedPoint = buildingTechBuilding.isAbleToResearchTech;
			reseachBuilidngRedPoint.gameObject.SetActive(showReseachBuildingRedPoint);
		}
		
		if (hasMechTechBuilding &&mechTechBuilding.isAbleToResearchTech != showMechBuildingRedPoint) {
			showMechBuildingRedPoint = mechTechBuilding.isAbleToResearchTech;
			mechBuildingRedPoint.gameObject.SetActive(showMechBuildingRedPoint);
		}
		
		if (hasSoldierTechBuilding&&   soldierTechBuilding.isAbleToResearchTech != showSoldierBuildingRedPoing) {
			showSoldierBuildingRedPoing =  soldierTechBuilding.isAbleToResearchTech;
			soldierBuildingRedPoint.gameObject.SetActive(showSoldierBuildingRedPoing);
		}
	}

	public void initData(){

		// Each building matches at most one label; if a label occurs twice, the later building is
		// kept.
		Building[] buildings=DataStore.currentPlayer.manor.buildings;
		for(int i=0;i<buildings.Length;i++){	
			if("BC_RESEARCH_INSTITUTE".Equals(buildings[i].config.getLabel())){
				hasBuildingTechBuilding=true;
				buildingTechBuilding=buildings[i];
			}else if("BC_TRAINING_CAMP".Equals(buildings[i].config.getLabel())){
				hasSoldierTechBuilding=true;
				soldierTechBuilding=buildings[i];
			}else if("BC_HEAVY_FACTORY".Equals(buildings[i].config.getLabel()))
            {
				hasMechTechBuilding=true;
				mechTechBuilding=buildings[i];
			}
		}
		//默认显示研究中心科技树
		if(showDefaultBuildingTech)
		{
			// Selects the tab first. Without the building, only the label text is set and its
			// visibility is left unchanged.
			buildingTechButton.value=true;
			if(buildingTechBuilding!=null){
				init(buildingTechBuilding);
			}
			else
			{
				noBuildingLabel.text=StringConstants.NO_BUILDING_NO_RESEARCH;
			}
		}
		
	}
	

	//进入训练所科技树
	public void SoldierTechButtonOnClick()
    {
		// Clears the old rows first so trees from different buildings don't mix.
		destoryScienceTechList();
		noBuildingLabel.gameObject.SetActive(false);
		if (hasSoldierTechBuilding) { //建造了训练所
			init(soldierTechBuilding);
		}
        else
        {
			noBuildingLabel.gameObject.SetActive(true);
			noBuildingLabel.text = StringConstants.NO_BUILDING_NO_RESEARCH;
		}
		
	}
	
	//进入重工厂科技树
	public  void MechTechButtonOnClick()
    {
		destoryScienceTechList();
		noBuildingLabel.gameObject.SetActive(false);
		if (hasMechTechBuilding)
        {
			init(mechTechBuilding);
		}
        else
        {
			noBuildingLabel.gameObject.SetActive(true);
			noBuildingLabel.text = StringConstants.NO_BUILDING_NO_RESEARCH;
		}
	}
	
	//进入研究中心
	public  void BulidingTechButtonOnClick()
    {
		destoryScienceTechList();
		noBuildingLabel.gameObject.SetActive(false);
		if (hasBuildingTechBuilding)
        {
			init(buildingTechBuilding);
			
		}
        else
        {
			noBuildingLabel.gameObject.SetActive(true);
			noBuildingLabel.text = StringConstants.NO_BUILDING_NO_RESEARCH;
		}
	}
	
	/// <summary>
	/// viewButtonStatue also selects the matching toggle; the tab handlers leave it false because
	/// their toggle is already selected.
	/// </summary>
	public void init(Building techBuilding, bool viewButtonStatue = false){
		currentBuilding = techBuilding;
		// A building being built or upgraded shows a message and requests nothing, so the grid
		// stays empty.
		if(currentBuilding.getBuildingStatus()==BuildingStatus.UPGRADING)
        {
			noBuildingLabel.gameObject.SetActive(true);
			noBuildingLabel.text = StringConstants.BUILDING_UPGRADE_NO_RESEARCH;
		}else if(currentBuilding.getBuildingStatus()==BuildingStatus.BUILDING){
			noBuildingLabel.gameObject.SetActive(true);
			noBuildingLabel.text =StringConstants.BUILDING_ING_NO_RESEARCH;
		}else
        {
            if (viewButtonStatue)
            {
                viewSelectedButton();
            }
			showTechPoint(currentBuilding.config.getLabel());
			BuildingAction.viewBuildingTechs(currentBuilding.getStringId(),new HttpCommand.success(viewBuildingTechsCallBack));
			
		}
	}

	public void showTechPoint(string label){
		
		if("BC_RESEARCH_INSTITUTE".Equals(label)){
			mechTechPoint.SetActive(false);
			soldierTechPoint.SetActive(false);
			buildingTechPoint.SetActive(true);
			// Only the group for the current building is shown; each check is separate, so an
			// unknown label leaves all groups as they were.
			buildingTechPoint.GetComponent<PressTip>().text=StringConstants.PLAYER_ATTRIBUTE_NAME[20];
		}
		if("BC_TRAINING_CAMP".Equals(label)){
			mechTechPoint.SetActive(false);
			soldierTechPoint.SetActive(true);
			buildingTechPoint.SetActive(false);
			soldierTechPoint.GetComponent<PressTip>().text=StringConstants.PLAYER_ATTRIBUTE_NAME[18];
		}
		if("BC_HEAVY_FACTORY".Equals(label)){
			mechTechPoint.SetActive(true);
			soldierTechPoint.SetActive(false);
			buildingTechPoint.SetActive(false);
			mechTechPoint.GetComponent<PressTip>().text=StringConstants.PLAYER_ATTRIBUTE_NAME[19];
		}
	}
	
	
	public void viewBuildingTechsCallBack(Result res){
		List<Tech> techParent =new List<Tech>();
		List<Tech> techSon =new List<Tech>();
		Building building=res.objects[0] as Building;
		// A null or empty tech list draws nothing and skips Reposition.
		if(building.techList!=null && building.techList.Length>0)
        {
			foreach(Tech t in building.techList)
            {
				//根科技,没有前置科技的科技
				bool hasNoChild=true;
				// A tech is a root only if none of its requirements has the class name TechReq.
				if(t.config.requirementList!=null && t.config.requirementList.Length>0)
                {
					
					for(int i=0;i<t.config.requirementList.Length;i++)
                    {
						if("TechReq".Equals(t.config.requirementList[i].getClassName())){
							hasNoChild=false;
						}
					}
				}
				if(hasNoChild)
                {					
					techParent.Add(t);
				}
                else
                {
					techSon.Add(t);
				}
			}
			
			// Roots are ordered by description text through Compare; string.CompareTo is
			// culture-sensitive.
			techParent.Sort(this);
			//获取跟科技以及科技树界面
			for(int k=0;k<techParent.Count;k++)
            {
				List<Tech> childTechList=new List<Tech>();
				for(int i=0;i<techSon.Count;i++)
                {
					// A child must have its TechReq at index 0. It is matched to a root by config
					// reference, so two children pointing at root A's config both go into A's
					// list.
					TechReq tr=techSon[i].config.requirementList[0] as TechReq;
					if(techParent[k].config==tr.techConfig)
                    {
						childTechList.Add(techSon[i]);
					}
				}
				
				childTechList.Sort(this);
                // The row uses currentBuilding, not the building from the reply.
                ScienceItem si=ScienceItem.createScienceItem(scienceTechItemList.gameObject,techParent[k],currentBuilding,childTechList);
			}
			// Lays out the newly created rows in the grid.
			scienceTechItemList.Reposition();
		}
	}
	
	//摧毁原来科技树上的所有对象
	public void destoryScienceTechList(){
		if(scienceTechItemList.transform.childCount>0)
        {
			for( int i=0;i<scienceTechItemList.transform.childCount;i++)
            {
				// Destroy is deferred to the end of the frame, so childCount stays the same during
				// the loop and every child is reached.
				GameObject.Destroy(scienceTechItemList.GetChild(i).gameObject);
			}
		}
	}

	public void viewSelectedButton(){
		// Selects the toggle for the current building; other labels leave the toggles unchanged.
		switch(currentBuilding.config.getLabel())
        {
		case "BC_RESEARCH_INSTITUTE":
			buildingTechButton.value=true;
			break;
		case "BC_TRAINING_CAMP":
			soldierTechButton.value=true;
			break;
		case "BC_HEAVY_FACTORY":
			mechTechButton.value=true;
			break;
		default:
			break;
		}
	}

	public int  Compare(Tech x,Tech y)
	{
		// Equal descriptions return 0, and List.Sort is not stable, so techs with the same
		// description can appear in any order.
		return  x.config.getDescription().CompareTo(y.config.getDescription())  ;
	}
}
