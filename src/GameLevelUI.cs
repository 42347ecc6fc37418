/*
 * Campaign level detail panel: it shows a campaign's stamina cost, stars, description, loot and
 * sweep counts, and turns button presses into sweep, buy-back or battle requests. Start fills the
 * view and hooks up the buttons. ShowDescribe is rerun by Update when stamina changes, and by the
 * sweep and recover callbacks after the server replies. Attacking either starts a PVE battle at
 * once, or fetches unlocked soldiers and opens army choice, parking this panel off screen until
 * onReview brings it back. The campaign and levelDifficulty fields must be set before Start, and
 * init records whether the panel came from the world map or the manor.
 */
using UnityEngine;

public class GameLevelUI : PopFVUI
{
	public UIWidget mainWidget;
	public UILabel CampaignName;
	
	public GameObject attackButtonList;
	
	public UIGrid starList;
	
	public GameObject star;
	
	public UILabel chicken;
	public UIGrid icon_grid;
	public UIGrid money_grid;
	
	public AttackButton attackButton;
	public AttackButton attackButton1;
	public AttackButton attackButton2;
	public AttackButton attackButton3;
	
	public UILabel rushTimesLabel;
	public UILabel rushTimesLimitLabel;
	public UILabel rushtimesButtonLabel;
	public UILabel rushLabel;
	
	public AttackButton rushButton;
	public AttackButton rushTimesButton;
	public AttackButton buyButton;
	
	public OnPressIcon dropIcon1;
	public OnPressIcon dropIcon2;
	public OnPressIcon dropIcon3;
	
	public OnPressIcon buildingIcon1;
	public OnPressIcon buildingIcon2;
	public OnPressIcon buildingIcon3;
	
	public OnPressIcon mechaIcon1;
	public OnPressIcon mechaIcon2;
	
	public GameObject closeButton;
	public GameObject backButton;
	
	public UILabel describe;
	
	private AttributeIcon sweepTicket;
	private AttributeIcon creditIcon;
	
    public Campaign campaign;
    public int levelDifficulty;
    public Transform SweepTicketPosition;
    public Transform zuanshiPosition;
    public TweenAlpha panelTween;
    
    /// <summary>
    /// Number of sweeps held while the paid prompt is open; -1 means none, and payForSweepTip then
    /// sends nothing.
    /// </summary>
    public int localRushTimes = -1;
    
    /// <summary>
    /// Start gives this the campaign's loot settings and the two grids, then has it draw the loot
    /// preview.
    /// </summary>
    private LootTableUI gamelootTable = new LootTableUI();
    
    // the background
    public GameObject back;
    private Material backMaterial;
    private int from; // 0--worldmap, 1--manor
    
    private float backAlpha;
    
    /// <summary>
    /// Stamina value last shown by ShowDescribe; Update compares it with the player's to know when
    /// to redraw.
    /// </summary>
    private int currentStamina;
    
	// Use this for initialization
	public void Awake()
	{
		if (DataStore.currentPlayer == null)
		{
			return;
		}
		// ShowDescribe updates these icons with the ticket count and the buy-back price; the
		// credit icon starts at 0 until then.
		sweepTicket = AttributeIcon.CreateAttributeIcon(DataStore.currentPlayer.sweepTicket, PlayerAttribute.SWEEP_TICKET, SweepTicketPosition.gameObject, 0);
		creditIcon = AttributeIcon.CreateAttributeIcon(0, PlayerAttribute.CREDIT, zuanshiPosition.gameObject,0);
		base.Awake();
	}

	/// <summary>
	/// Shows the panel again at the origin with the shared UI background, undoing the off-screen
	/// move made before army choice. Coming from the manor, the background is darkened to 95%
	/// opaque black again.
	/// </summary>
	public override void onReview() {
		
		this.transform.localPosition = new Vector3(0, 0, 0);
		this.gameObject.SetActive(true);
		GameRoot.uibg.SetActive(true);
		if (from == 0) { // worldmap
		} else { // manorMap
			UIUtil.changeUIBackgroundStyle(new Color(0,0,0,0.95f), true, UIPanel.RenderQueue.Automatic, 0);
		}
	
	}
	
	/// <summary>
	/// Puts back the default background style that init or onReview may have changed.
	/// </summary>
	public override void onHide() {
		UIUtil.restoreDefaultUIBackgroundStyle();
	}
	
	// from: 0--worldmap, 1--manor
	public void init(int from = 0) {
		this.from = from;
		if (from == 0) { // worldmap
		}else {
			UIUtil.changeUIBackgroundStyle(new Color(0,0,0,0.95f), true, UIPanel.RenderQueue.Automatic, 0);
		}
		
		// Resets the main widget, which sweepCampaignCallback slides to x=318.
		mainWidget.transform.localPosition = Vector3.zero; 
	}
	
	
	// Use this for initialization
	protected override void Start ()
	{
		
		// Restarts the fade tween from its start so that each opening plays it in full.
		panelTween.ResetToBeginning();
		panelTween.PlayForward();
		
		// Uses the first material of the background renderer and starts its _Phase at 0.
		backMaterial = back.renderer.materials[0];
		backAlpha = 0;
        backMaterial.SetFloat("_Phase", backAlpha);
		
		ShowDescribe();
		setAttackButtonList();
		ShowDropList();
		ShowConsumeList();
		ShowIntelligenceInfo();
       
        // The attack button and the three sweep-related buttons share handlers; reshButtonOnclick
        // tells them apart by the name string passed in.
        attackButton.onClick += ShowArmyChoiceUI;
       
        rushButton.onClick += reshButtonOnclick;
        rushTimesButton.onClick += reshButtonOnclick;
        buyButton.onClick += reshButtonOnclick;
		
		
		gamelootTable.lootSettings = campaign.lootTable.settings;
		gamelootTable.lootItems = icon_grid;
		gamelootTable.lootLabels = money_grid;
		// The loot list uses half-size icons and shows no counts.
		gamelootTable.showCount = false;
		gamelootTable.iconScale = 0.5f;
		gamelootTable.showLootList(true);
		
	}
	
	void Update(){
		// The panel redraws only when stamina differs from the value last shown, so the labels
		// follow regeneration without rebuilding the stars every frame.
		if(currentStamina != DataStore.currentPlayer.stamina){ //会自动回复
			ShowDescribe();
		}
	}
	
	public  void ShowDescribe()
	{
		if (campaign != null)
		{
			// Shows cost over current stamina; for example, a cost of 6 with 40 stamina reads
			// "6/40".
			chicken.text = campaign.staminaCost + "/" + DataStore.currentPlayer.stamina;
			currentStamina = DataStore.currentPlayer.stamina;
			
			// Sweeping is offered only for a campaign already cleared (score above 0) and of
			// CAMPAIGN type.
			if (campaign.score > 0 && campaign.campaignType == CampaignType.CAMPAIGN)
			{
				rushButton.gameObject.SetActive(true);
				rushTimesButton.gameObject.SetActive(true);
				SweepTicketPosition.gameObject.SetActive(true);
				sweepTicket.setAmount(DataStore.currentPlayer.sweepTicket);
				
				if(campaign.rushLimit != -1) { // -1为无限
					// With rushLimit 10 and rushTimes 3, the button reads RUSH + 7 + COUNT_TIME,
					// the count label shows "7" and the limit label shows "/10".
					rushtimesButtonLabel.text = StringConstants.RUSH + (campaign.rushLimit - campaign.rushTimes) + StringConstants.COUNT_TIME;
				}else {
					rushtimesButtonLabel.text = StringConstants.RUSH_10_TIME;
				}
				
				rushTimesLabel.text = (campaign.rushLimit - campaign.rushTimes) + "";
				rushTimesLimitLabel.text = "/" + campaign.rushLimit;
				
				creditIcon.setAmount(campaign.recoverPrice);
			} else
			{
				rushButton.gameObject.SetActive(false);
				rushTimesButton.gameObject.SetActive(false);
				rushTimesLabel.gameObject.SetActive(false);
				rushTimesLimitLabel.gameObject.SetActive(false);
				rushLabel.gameObject.SetActive(false);
				SweepTicketPosition.gameObject.SetActive(false);
			}
			
			// Buy-back appears once all sweeps are used, for example rushTimes 10 of rushLimit 10.
			if(campaign.rushTimes >= campaign.rushLimit) {
				buyButton.gameObject.SetActive(true);
				zuanshiPosition.gameObject.SetActive(true);
			}else {
				buyButton.gameObject.SetActive(false);
				zuanshiPosition.gameObject.SetActive(false);
			}
			
			// This block must come after the buy-back check. With rushLimit -1, any rushTimes of 0
			// or more passes that check, and this block hides the buy button and the counts again.
			if (campaign.rushLimit == -1 || campaign.rushLimit == 0) { // -1为无限 , 0为不能rush
				buyButton.gameObject.SetActive(false);
				zuanshiPosition.gameObject.SetActive(false);
				rushTimesLabel.gameObject.SetActive(false);
				rushLabel.gameObject.SetActive(false);
				rushTimesLimitLabel.gameObject.SetActive(false);
			}
			
			describe.text = campaign.description;
			CampaignName.text = campaign.templeteName;
			// Old stars are removed before new ones are added, since Update calls this again
			// whenever stamina changes.
			for (int i = starList.transform.childCount - 1; i >= 0; i--)
			{
				GameObject.Destroy(starList.transform.GetChild(i).gameObject);
			}
			// Stars are drawn only for three-star campaigns, one child per point of score.
			if (campaign.score > 0 && campaign.maxScore == 3)
			{
				for (int i = 0; i < campaign.score; i++)
				{
					NGUITools.AddChild(starList.gameObject, star);
				}
			}
		}
	}
	
	public void ShowDropList()
	{
	}
	
	public  void ShowConsumeList()
	{
	}
	
	public void ShowIntelligenceInfo()
	{ 
	}
	
	public void ShowMaterialInfo(string name)
	{
		// Shows an info tip with the name followed by the _INFO string.
		TipUtil.createInfoTip(name + StringConstants._INFO);
	}
	
	public void DeleteMaterialInfo(string name)
	{
	}
	
	public void setAttackButtonList(){
   		// maxScore picks the layout: 1 shows the single attack button, 2 shows the list without
   		// its third button, and 3 shows the full list.
   		if(campaign.maxScore == 1){
   			attackButton.gameObject.SetActive(true);
   		}
   		if(campaign.maxScore == 2){
   			attackButtonList.SetActive(true);
   			attackButton3.gameObject.SetActive(false);
   		}
   		if(campaign.maxScore == 3){
   			attackButtonList.SetActive(true);
   		}
   }
	
	public void reshButtonOnclick(string name){
		switch(name){
			// Checks run in this order: sweeping allowed, enough stamina for one run, a ticket in
			// hand, then a run left unless the limit is unlimited.
			case "RushButton":
				if(!campaign.sweepAble)
					TipUtil.createInfoTip(StringConstants.VIP3_BATTLE_RUSH);
				else{
					if(campaign.staminaCost > DataStore.currentPlayer.stamina){ //体力不足
						UIUtil.openBuyStamina();
					}else {
						if(DataStore.currentPlayer.sweepTicket >= 1){
							if(campaign.rushLimit - campaign.rushTimes == 0 && campaign.rushLimit != -1 ){
								TipUtil.createInfoTip(StringConstants.NO_CHALLAGE_COUNT);
							}else {
								CampaignAction.sweepCampaign(campaign.label, "1", levelDifficulty+"", false, sweepCampaignCallback);
							}
						}else {
							// Without a ticket, the code holds one pending sweep and offers a paid
							// sweep; payForSweepTip sends it when the prompt calls back.
							localRushTimes = 1;
							string content  = string.Format(StringConstants.RUSH_NOT_ENOUGH_SPEED_BUY_RUSH_CHANCE, 1, 1);
							TipUtil.createCommonTip(content,	payForSweepTip);
						}
					}
				}
				break;
			case "RushTimesButton":
				if(!campaign.sweepAble)
					TipUtil.createInfoTip(StringConstants.VIP3_BATTLE_RUSH);
				else{
					if(campaign.rushLimit != -1)//不是无限次数 limit有限次数 10次等 临时量localRushTimes只是本次点击的扫荡次数 <--次数保存在后台
					{
						// cu is the number of runs left, all swept at once. For example, rushLimit
						// 10, rushTimes 4 and staminaCost 6 need 36 stamina for 6 runs; with 2
						// tickets, the prompt names 4 missing.
						int cu = campaign.rushLimit - campaign.rushTimes;
						if(campaign.staminaCost * cu > DataStore.currentPlayer.stamina){ //体力不足
							UIUtil.openBuyStamina();
						}else {
							if(DataStore.currentPlayer.sweepTicket < campaign.rushLimit - campaign.rushTimes) {
								localRushTimes = cu;
								string content  = string.Format(StringConstants.RUSH_NOT_ENOUGH_SPEED_BUY_RUSH_CHANCE, (cu - DataStore.currentPlayer.sweepTicket)+"", (cu - DataStore.currentPlayer.sweepTicket)+"");
								TipUtil.createCommonTip(content, payForSweepTip);		
							}else if(cu == 0){
								TipUtil.createInfoTip(StringConstants.NO_CHALLAGE_COUNT);
							}else{
								CampaignAction.sweepCampaign(campaign.label, cu+"", levelDifficulty+"", false, sweepCampaignCallback);
							}
						}
					}else if(campaign.rushLimit == -1) { //无限 10次
						// Unlimited campaigns sweep a fixed batch of 10 runs. This needs 10 times
						// the stamina cost, and 10 tickets before the unpaid request is sent.
						int cu = 10;
						if(campaign.staminaCost * cu > DataStore.currentPlayer.stamina){ //体力不足
							UIUtil.openBuyStamina();
						}else {
							if(DataStore.currentPlayer.sweepTicket < cu) {
								localRushTimes = cu;
								string content  = string.Format(StringConstants.RUSH_NOT_ENOUGH_SPEED_BUY_RUSH_CHANCE, (cu - DataStore.currentPlayer.sweepTicket)+"" , (cu - DataStore.currentPlayer.sweepTicket)+"");
								TipUtil.createCommonTip(content, payForSweepTip);
							}else {
								CampaignAction.sweepCampaign(campaign.label, "10", levelDifficulty+"", false, sweepCampaignCallback);
							}
						}
					}
				}
				break;
			case "BuyButton":
				// Buying back sweep runs needs a purchase left and enough token to cover
				// recoverPrice; the reply redraws the panel through recoverCampaignCallback.
				if(campaign.recoverTimes >= campaign.recoverLimit)
					TipUtil.createInfoTip(StringConstants.BUY_COUNT_TOPLIMIT);
				else if(DataStore.currentPlayer.token >= campaign.recoverPrice)
					CampaignAction.recoverCampaign(campaign.label, recoverCampaignCallback);
				else 
					TipUtil.createInfoTip(StringConstants.DIAMOND_NOT_ENOUGH);
				
				break;
			default:
				break;
		}
		
	}
	
	public void payForSweepTip() {  //买扫荡卷tips的回调
		// The fourth argument is true only here, for the sweep offered through the paid prompt;
		// direct sweeps pass false.
		if(localRushTimes != -1)
			CampaignAction.sweepCampaign(campaign.label, localRushTimes + "", levelDifficulty + "", true, sweepCampaignCallback);
		
	}
	
	private ShowRushCampaignUI showrush;
	public void sweepCampaignCallback(Result r){
		// Redraws the counts first, then replaces any earlier result panel (removed without a
		// tween) with a new one showing this reply.
		ShowDescribe();
	 	if(showrush != null)
	   		showrush.removeUIWithoutTween();
   		showrush = UIUtil.createComponentUI("ShowRushCampaignUI", gameObject) as ShowRushCampaignUI;
   		UIUtil.addBGCB(showrush.gameObject, null);
   		showrush.setShowRushData(r);
   		
   		if(WeaponInfo.instance != null)
   			WeaponInfo.instance.refreshMech();
   		
   		// Slides the main widget to x=318 over 0.2 seconds, beside the result panel; init moves it
   		// back to 0.
   		TweenPosition tp = TweenPosition.Begin(mainWidget.gameObject, 0.2f , new Vector3(318,0,0));
	}
	
	
	public void recoverCampaignCallback(Result r) {
		ShowDescribe();
	}
	
	
	
    public void ShowArmyChoiceUI(string name)
   {
   		if (campaign.staminaCost > DataStore.currentPlayer.stamina)
		{
			UIUtil.openBuyStamina();
			
		}else if(campaign.rushLimit > 0 && campaign.rushLimit - campaign.rushTimes == 0){
			TipUtil.createInfoTip(StringConstants.CHALLAGE_COUNT_NOT_ENOUGH);
		}else{
		// Type 1 closes all UI and starts the battle at once with empty army strings; other types
		// fetch the unlocked soldiers first.
		if (campaign.type == 1)
		{	
			UIUtil.removeAllUI(null, false);
			GameManager.getInstance().startPVEBattle(campaign.label, string.Empty, string.Empty, string.Empty, levelDifficulty);
		}
		else
		{
			SoldierAction.viewUnlockSoldierList(viewUnlockSoldierListCallback);
		}
		}
   }
   
   public void viewUnlockSoldierListCallback(Result res)
   {
		// The panel is moved off screen and the background hidden rather than removed, so onReview
		// can show it again.
		transform.localPosition = new Vector3(2000, 0, 0);
		GameRoot.uibg.SetActive(false);
		ArmyChoiceUI armychoice = UIUtil.createComponentUI("ArmyChoiceUI", null, true) as ArmyChoiceUI;
		armychoice.init(ArmyChoiceUI.SelectType.PVE_ATTACK_ARMY,selectArmyCompleteCallback );
   }
   
   public void selectArmyCompleteCallback(string mechListStr, string soldierConfigListStr, string commandShipStr, string superMechStr)
   { 
   		// Stores the difficulty and campaign label on the GameManager, alongside starting the
   		// battle with the chosen army.
   		GameManager.getInstance().lastDifficuty = levelDifficulty;
        GameManager.getInstance().startPVEBattle(campaign.label, mechListStr, soldierConfigListStr, commandShipStr, levelDifficulty);
   		GameManager.getInstance().lastOpenCampaignLabel=campaign.label;
   }
   
   public void RemoveUI()
   {
   	  	UIUtil.removeUI(gameObject);
	}
}
