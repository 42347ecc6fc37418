/*
 * Shows the campaign map one block at a time, in normal (difficulty 0) or elite (any other value)
 * mode. init records an optional focus label and block index plus the difficulty, then requests
 * the block list. The list callback fills the dictionary for that difficulty, keyed by block
 * position, and picks a block to view; the view callback clears old icons, and openMap builds
 * icons, connecting lines, the navigation widget and the award box. Block navigation and the
 * difficulty buttons all go through viewCampaignBlock with that same callback. They read currBlock
 * and the dictionaries, so they need init and a loaded block first.
 */
using UnityEngine;
using System.Collections.Generic;

public class CampaignMapUI : FVUI 
{
	public UIPanel iconPanel;
	public UISprite closeButton;
	public UIButton awardButton;
	public UISprite awardBox;
	public UISprite closeBtnRedpoint;
	public UIToggle ptToggle;
	public UIToggle jyToggle;

	/// <summary>
	/// When non-null, the block index below replaces "last passed + 1" as the starting block, and
	/// ALLOW campaigns stop setting currentAllowCampaign.
	/// </summary>
	private string tryFocusCampaignLabel;

	private int tryFocusCampaignBlockIndex;

	public CampaignMapWidget cpgMapWidget;

	/// <summary>
	/// Normal and elite blocks are kept apart; every method picks one of the two dictionaries with
	/// the same difficulty ternary.
	/// </summary>
	private Dictionary<int,CampaignBlock> cpgBlockDict;

	private Dictionary<int,CampaignBlock> cpgEliteBlockDict;

	/// <summary>
	/// Icons of the shown block; closeMap destroys them and sets the list to null.
	/// </summary>
	private List<CampaignMapIcon> campaignList;

	private CampaignBlock currBlock;

	private int difficuty;

	/// <summary>
	/// Last icon with ALLOW status in the shown block when no focus label is set; stays null
	/// otherwise.
	/// </summary>
	private CampaignMapIcon currentAllowCampaign;

	/// <summary>
	/// Sets the parent panel to start its render queue at a fixed value and hides the shared
	/// background, which onReview hides again.
	/// </summary>
	void Start()
	{
		UIUtil.extendBg("ArenaBG");
		transform.parent.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
		transform.parent.GetComponent<UIPanel>().startingRenderQueue = 2990;
		GameRoot.uibg.SetActive(false);
	}

	void Update(){
	}

	public override void onReview()
	{
		GameRoot.uibg.SetActive(false);
	}

	/// <summary>
	/// If no ManorManager instance exists after closing, the manor scene is loaded so the player
	/// does not end up without a scene.
	/// </summary>
	public void removeUI(){
		UIUtil.removeUI(gameObject);
		if (ManorManager.getInstance () == null) {
			GameRoot.loadScene (GameConstants.MANOR_SCENE_NAME, ChangeSceneAction.MANAGE_MANOR);
		}
	}

	public void init(string tryFocusCampaignLabel = null,int tryFocusCampaignBlockIndex = 0,int tryDiffculty=0)
	{
		cpgBlockDict = new Dictionary<int, CampaignBlock> ();
		cpgEliteBlockDict = new Dictionary<int, CampaignBlock> ();
		this.tryFocusCampaignLabel = tryFocusCampaignLabel;
		this.tryFocusCampaignBlockIndex = tryFocusCampaignBlockIndex;
		this.difficuty = tryDiffculty;

		if(GameManager.getInstance().getMainWidgetHint()){
			closeBtnRedpoint.gameObject.SetActive(true);
		}else{
			closeBtnRedpoint.gameObject.SetActive(false);
		}


		// Difficulty 0 checks the normal toggle; any other value checks the elite toggle.
		if (difficuty == 0) {
			ptToggle.value = true;
		}else{
			jyToggle.value = true;
		}
			CampaignBlockAction.viewCampaignBlockList (viewCampaignBlockListCallback);
	}

	public CampaignMapIcon getCampaignIcon(string label)
	{
		if (campaignList != null) {
			foreach(CampaignMapIcon cpgIcon in campaignList){
				if(cpgIcon.campaign.label == label){
					return cpgIcon;
				}
			}
		}
		return null;
	}

	private void changeCpgBlock(int blockIndex,int diffculty)
	{
		// An index missing from the dictionary does nothing. A found block is requested and
		// remembered in GameManager as the last opened block and difficulty.
		CampaignBlock cpgBlock;
		Dictionary<int,CampaignBlock> targetCpgBlockDict = diffculty == 0 ? cpgBlockDict : cpgEliteBlockDict;
		if(targetCpgBlockDict.TryGetValue(blockIndex, out cpgBlock)){
			CampaignBlockAction.viewCampaignBlock(cpgBlock.getLabel(), diffculty + string.Empty, viewCampaignBlockCallback);
			GameManager.getInstance().lastOpenCampaignBlock = blockIndex;
			GameManager.getInstance().lastDifficuty = diffculty;
		}
	}

	public void changeToNextCpgBlock()
	{
		CampaignBlock cpgBlock;
		Dictionary<int,CampaignBlock> targetCpgBlockDict = difficuty == 0 ? cpgBlockDict : cpgEliteBlockDict;
		// The level gate applies only when the next block is already known; a block above the
		// player's level shows a tip and stops here.
		if(targetCpgBlockDict.TryGetValue(currBlock.position + 1, out cpgBlock)){
			//需要等级不足
			if(cpgBlock.levelLimit > DataStore.currentPlayer.level){
				TipUtil.createInfoTip(string.Format(StringConstants.LEVEL_REARRCH, cpgBlock.levelLimit.ToString()));
				return;
			}
		}
		changeCpgBlock (currBlock.position + 1,difficuty);
	}

	public void changeToPrevCpgBlock()
	{
		changeCpgBlock (currBlock.position - 1,difficuty);
	}

	private void viewCampaignBlockListCallback(Result re)
	{
		// Start at the block after the last one passed for this difficulty: lastPassCpgBlock 3
		// gives block 4.
		int currentCampaignBlock = (difficuty == 0 ? DataStore.currentPlayer.lastPassCpgBlock : DataStore.currentPlayer.lastPassEliteCpgBlock) + 1;
		if (tryFocusCampaignLabel != null) {
			currentCampaignBlock = tryFocusCampaignBlockIndex;		
		}

		CampaignBlock cpgBlock;
		Dictionary<int,CampaignBlock> targetCpgBlockDict = difficuty == 0 ? cpgBlockDict : cpgEliteBlockDict;
		if(re != null){
			foreach(object t in re.objects){
				CampaignBlock cBlock = t as CampaignBlock;
				// Entries with a position already present are overwritten, so a repeated list
				// request refreshes the data.
				if(!targetCpgBlockDict.ContainsKey(cBlock.position)){
					targetCpgBlockDict.Add(cBlock.position,cBlock);
				} else {
					targetCpgBlockDict[cBlock.position] = cBlock;
				}
			}	
		}

		// From the chosen block, positions step down while the level limit exceeds the player's
		// level: at level 12, block 4 with limit 15 and block 3 with limit 10 lead to block 3.
		// Without the block, the previous position is tried, then block 0 with a log.
		if(targetCpgBlockDict.TryGetValue(currentCampaignBlock, out cpgBlock)){
			//过滤不满足等级关卡
			while(cpgBlock.levelLimit > DataStore.currentPlayer.level ){
				currentCampaignBlock --; 
				targetCpgBlockDict.TryGetValue(currentCampaignBlock, out cpgBlock);
			}
			CampaignBlockAction.viewCampaignBlock(cpgBlock.getLabel(), difficuty.ToString(), viewCampaignBlockCallback);
		}else if(targetCpgBlockDict.TryGetValue(currentCampaignBlock - 1, out cpgBlock)){
			CampaignBlockAction.viewCampaignBlock(cpgBlock.getLabel(), difficuty.ToString(), viewCampaignBlockCallback);
		}else {
			if(targetCpgBlockDict.TryGetValue(0, out cpgBlock)){
				CampaignBlockAction.viewCampaignBlock(cpgBlock.getLabel(), difficuty.ToString(), viewCampaignBlockCallback);
			}
			Debug.Log("currentCampaignBlock is invalid ,player data need to be reinited");
		}
	}

	private void viewCampaignBlockCallback (Result re){
		// Only the first returned object is used; a non-null block replaces the current icons.
		CampaignBlock cpgBlock = re.objects[0] as CampaignBlock;
		if(cpgBlock!=null){
			closeMap();
			openMap(cpgBlock);
		}
	}

	private void viewCampaign(Campaign campaign)
	{
	}

	private void openMap(CampaignBlock cpgBlock)
	{
		// Stays true only if no shown campaign has ALLOW status, and is handed to the map widget.
		bool allowAward = true;

		currBlock = cpgBlock;
		campaignList = new List<CampaignMapIcon>();
		currentAllowCampaign = null;

		foreach(Campaign cpg in currBlock.campaignList){
			// These two labels are never shown, and elite mode skips campaigns whose rushLimit is
			// 0.
			if(cpg.label == "CPG_FIRST_BOSS" || cpg.label == "CPG_XIN_SHOU_DEFENCE"){
				continue;
			}
			
			if(difficuty == 1 && cpg.rushLimit==0){
				continue;
			}
			CampaignMapIcon cpgMapIcon = UIUtil.createComponentUI("CampaignMapIcon",iconPanel.gameObject, false) as CampaignMapIcon;
			cpgMapIcon.levelDifficulty = difficuty;
			cpgMapIcon.transform.localPosition = new Vector3(cpg.iconPositionX,cpg.iconPositionY);
			cpgMapIcon.init(cpg);
			campaignList.Add(cpgMapIcon);
			if (cpg.campaignStatus == CampaignStatus.ALLOW) {
				if (tryFocusCampaignLabel == null) {
					currentAllowCampaign = cpgMapIcon;
					viewCampaign(cpg);
				}
				allowAward = false;
			}

			if (tryFocusCampaignLabel != null && tryFocusCampaignLabel == cpg.label) {
				viewCampaign(cpg);
			}
		}
		//循环连接
		foreach(CampaignMapIcon srcCpg in campaignList){
			CampaignMapIcon destCpg = null;
			foreach(CampaignMapIcon cmpCpg in campaignList){
				if(cmpCpg.campaign.label == srcCpg.campaign.preCampaign){
					destCpg = cmpCpg;
					break;
				}
			}
			//生成光虚线
			if(destCpg != null){
				GameObject linePrefab;
				ResourceManager.tryFindPrefab("CampaignIconLine", out linePrefab);

				GameObject line = Instantiate(linePrefab) as GameObject;
				line.transform.parent = srcCpg.transform;
				line.transform.localPosition = Vector3.zero;
				LineRenderer lr = line.renderer as LineRenderer;
				lr.SetPosition(1,destCpg.transform.position - srcCpg.transform.position);

				//如果当前误区已抵达，停止scroll
				if(srcCpg.campaign.campaignStatus == CampaignStatus.PASSED){
					line.GetComponent<LaserScope>().scrollSpeed = 0f;
				}
			}
		}
		//前后副本
		CampaignBlock preCpgBlock;
		// Whether the neighbouring positions exist is what the widget is told about previous and
		// next blocks.
		Dictionary<int,CampaignBlock> targetCpgBlockDict = difficuty == 0 ? cpgBlockDict : cpgEliteBlockDict;
		targetCpgBlockDict.TryGetValue(currBlock.position - 1, out preCpgBlock);
		CampaignBlock nextCpgBlock;
		targetCpgBlockDict.TryGetValue(currBlock.position + 1, out nextCpgBlock);
		cpgMapWidget.init(currBlock.name,preCpgBlock!=null, nextCpgBlock != null, allowAward,this);

		if(tryFocusCampaignLabel == null && currentAllowCampaign == null){
			viewCampaign(currBlock.campaignList[currBlock.campaignList.Length - 1]);
		}

		refreshBox();
	}

	/// <summary>
	/// Destroying each icon also removes the lines parented under it.
	/// </summary>
	public void closeMap()
	{
		if (campaignList != null) {
			foreach (CampaignMapIcon cpgMapIcon in campaignList) {
				Destroy(cpgMapIcon.gameObject);
			} 
		}
		campaignList = null;
	}

	/// <summary>
	/// Switching to normal reloads the same position if the player has already passed it; otherwise
	/// init(null, 0) requests the list again from the default start with no focus.
	/// </summary>
	public void normalButtonOnClick()
	{
		difficuty = 0;
		GameManager.getInstance().lastDifficuty = difficuty;
		GameManager.getInstance().lastOpenCampaignBlock = 0;
		CampaignBlock cpgBlock;
		Dictionary<int,CampaignBlock> targetCpgBlockDict = difficuty == 0 ? cpgBlockDict : cpgEliteBlockDict;
		if (currBlock.position <= DataStore.currentPlayer.lastPassCpgBlock && targetCpgBlockDict.TryGetValue(currBlock.position, out cpgBlock)) {
			CampaignBlockAction.viewCampaignBlock (cpgBlock.getLabel (), difficuty+string.Empty, viewCampaignBlockCallback);

		}else{
			init(null,0);
		}
	}

	/// <summary>
	/// Unlike the normal switch, the fallback requests the list directly, keeping the current
	/// dictionaries and focus values.
	/// </summary>
	public void eliteButtonClick()
	{
		difficuty = 1;
		GameManager.getInstance().lastDifficuty = difficuty;
		GameManager.getInstance().lastOpenCampaignBlock = 0;
		CampaignBlock cpgBlock;
		Dictionary<int,CampaignBlock> targetCpgBlockDict = difficuty == 0 ? cpgBlockDict : cpgEliteBlockDict;
		if (currBlock.position <= DataStore.currentPlayer.lastPassEliteCpgBlock && targetCpgBlockDict.TryGetValue(currBlock.position, out cpgBlock)) {
			CampaignBlockAction.viewCampaignBlock (cpgBlock.getLabel (),difficuty+string.Empty, viewCampaignBlockCallback);
		}else{
			CampaignBlockAction.viewCampaignBlockList (viewCampaignBlockListCallback);
		}
	}

	//判断是否可以领奖 1.已领奖 2.未完成 3.未领奖
	public int canOrNotAward()
	{
		// A requirement counts as met when currentValue >= value. A gotten prize returns 1
		// whatever the requirements say, and a block without requirements returns 3 while
		// unclaimed.
		bool allBooleanReqMeet = true;
		if(currBlock.requirementList != null){
			for (int i = 0; i < currBlock.requirementList.Length; i++) {
				if(currBlock.requirementList[i].currentValue < currBlock.requirementList[i].value){
					allBooleanReqMeet = false;
					break;
				}
			}
			
			if (currBlock.prizeGotten)return 1;
			if (!allBooleanReqMeet)return 2;
			if (!currBlock.prizeGotten && allBooleanReqMeet)return 3;
		}else {
			if (currBlock.prizeGotten)return 1;
			if (!currBlock.prizeGotten)return 3;
		}
		return 2;
	}

	public void viewAwardLoottable()
	{
		// Result 3 claims the prize; results 1 and 2 open the loot table panel instead.
		if(canOrNotAward()==3){
			CampaignBlockAction.takePerfectPassPrize(currBlock.getLabel(),takePerfectPassPrizeCallBack);
		}else{
			OppDefensiveTeamPanel oppPanel = UIUtil.createComponentUI("OppDefensiveTeamPanel", null, false) as OppDefensiveTeamPanel;
			oppPanel.loottable = currBlock.lootTable;
		}
	}

	public void takePerfectPassPrizeCallBack(Result r){
		MissionAwardUI missionAwardUI = UIUtil.createComponentUI("MissionAwardUI") as MissionAwardUI;
		missionAwardUI.setShowChestData(r,StringConstants.PERFECT_CLEARANCE_AWARD,"huo_de_jiang_li");
		UIUtil.addBGCB(missionAwardUI.gameObject, missionAwardUI.fanhui);
		// The block is marked locally so refreshBox shows it as claimed without fetching the block
		// again.
		currBlock.prizeGotten = true;
		refreshBox();
	}

	//判断精英还是普通难度 是否显示通关奖励箱子
	public void refreshBox()
	{
		// The button component is disabled, and its object is shown only for difficulty 0.
		awardButton.enabled = false;
		if(difficuty==0){
			awardButton.gameObject.SetActive(true);

		}else{
			awardButton.gameObject.SetActive(false);
		}

		//显示领取奖励箱子 
		if(canOrNotAward() == 1){
			awardBox.spriteName = "yz_baoxiang2";

		}else if(canOrNotAward() == 2){
			awardBox.spriteName = "yz_baoxiang1";
			awardBox.color = Color.grey;
		}else if(canOrNotAward() == 3){
			awardBox.spriteName = "yz_baoxiang1";
		}
	}
}
