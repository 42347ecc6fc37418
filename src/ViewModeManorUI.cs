/*
 * Drives the overlay shown while looking at another player's manor. init fills labels with the
 * opponent's plunderable crystal and gas, cup values and alliance, and shows or hides buttons
 * according to GameManager's vmManorStatus. Start sets fixed texts plus the free-search and
 * plunder counters from DataStore.currentPlayer. An attack click checks plunder times and
 * ViewModeManorManager.attackable, then opens an army chooser whose callback starts a revenge,
 * siege or rebel-planet battle. Changing opponent and buying plunder times go through confirmation
 * tips before calling PlayerAction.
 */
using UnityEngine;
using System;

public class ViewModeManorUI : FVUI {
	public UILabel currOpponentNameLabel;

	public UIWidget resourceWidget;
	public UILabel resourceOppoCrystal;
	public UILabel resourceOppoGas;

	public UILabel cupWin;
	public UILabel cupLose;

	public UIWidget changeOpponentBtn;
	public UIWidget startSiegeBtn; 
	public UIWidget pStoreBtn;

	//basic info label
	public UILabel siegeLabel;
	public UILabel qiehuanLabel;
	public UILabel allianceLabel;
	public UILabel returnLabel;

	public UILabel loseLabel;
	public UILabel winLabel;
	public UILabel commanderLabel;
	public UILabel unionLabel;
	public UILabel storeLabel;
	

	private Player oppo;

	// Use this for initialization
	protected override void  Start () {
		siegeLabel.text = StringConstants.MANOR_VIEW_MODEMAN_UI_SIEGE;
		qiehuanLabel.text = StringConstants.MANOR_VIEW_MODEMAN_UI_CHANGE_OPPO;
		returnLabel.text = StringConstants.MANOR_VIEW_MODEMAN_UI_RETURN;
		loseLabel.text = StringConstants.MANOR_VIEW_MODEMAN_UI_OPPO_FAILURE_LOSS;
		winLabel.text = StringConstants.MANOR_VIEW_MODEMAN_UI_OPPO_AVAILABLE_RESOURCES;
		commanderLabel.text = StringConstants.MANOR_VIEW_MODEMAN_UI_OPPO_COMMANDER;
		unionLabel.text = StringConstants.MANOR_VIEW_MODEMAN_UI_OPPO_UNION;
		storeLabel.text = StringConstants.MANOR_VIEW_MODEMAN_UI_PLUNDER_STORE;

		Player player = DataStore.currentPlayer;
		// A negative restFreeSearchTimes is clamped to zero, so -1 with a limit of 5 shows as 0/5.
		int changeNumber = 0;
		if(player.restFreeSearchTimes > 0){
			changeNumber = player.restFreeSearchTimes;
		}
		// Replaces the fixed text assigned to qiehuanLabel a few lines above with the
		// remaining/limit counter.
		qiehuanLabel.text = StringConstants.CHANGE+changeNumber+"/"+player.freeSearchTimeLimit;

		// Rebel-planet attacks skip the plunder-count check in onClickStartSiegeBtn, so their
		// label carries no counter.
		if(GameManager.getInstance().vmManorStatus == ViewModeManorManager.ViewModeManorStatus.PLANET_REBEL){
			siegeLabel.text = StringConstants._ATTACK;
		}else{
			siegeLabel.text = StringConstants._ATTACK + player.plunderTimes+"/"+player.plunderTimeLimit;
		}
	}
	
	// Update is called once per frame
	protected override void  Update () {
		base.Update();
	}
	
	public void onClickReturnBtn(){
		GameRoot.loadScene(GameConstants.MANOR_SCENE_NAME,ChangeSceneAction.MANAGE_MANOR);
	}
	
	public void onClickChangeOppnentBtn(){
		// Affordability is checked before anything else. A price of zero with any token count
		// falls through to an immediate search without confirmation.
		if(DataStore.currentPlayer.nextSearchPrice > DataStore.currentPlayer.token){
			TipUtil.createInfoTip(StringConstants.DAIMOND_NOT_ENOUGH_NO_CHANGE);
			return;
		}
		if(DataStore.currentPlayer.nextSearchPrice > 0){

			string title = String.Format(StringConstants.NO_FREE_CHANGE_TIME_NEED_COST ,DataStore.currentPlayer.nextSearchPrice);
			// doViewPlunderAblePlayer is the confirm callback and sends the same request as the
			// free path below.
			TipUtil.createCommonTip(title, doViewPlunderAblePlayer);
			return ;
		}
		PlayerAction.viewPlunderAblePlayer(true, GameManager.getInstance().viewSiegeTargetCallBack);
	}

	public void doViewPlunderAblePlayer(){
		PlayerAction.viewPlunderAblePlayer(true, GameManager.getInstance().viewSiegeTargetCallBack);

	}
	
	public void onClickStartSiegeBtn(){
		// In PLANET_REBEL status only attackable matters. Every other status also needs
		// plunderTimes above zero.
		if(GameManager.getInstance().vmManorStatus == ViewModeManorManager.ViewModeManorStatus.PLANET_REBEL){
			if( ViewModeManorManager.getInstance().attackable ){
				selectSiegeArmy();
			}else{
				TipUtil.createInfoTip(ViewModeManorManager.getInstance().notAttackableReason);
			}
		}else{
			if(DataStore.currentPlayer.plunderTimes > 0){
				if( ViewModeManorManager.getInstance().attackable ){
					selectSiegeArmy();
				}else{
					TipUtil.createInfoTip(ViewModeManorManager.getInstance().notAttackableReason);
				}
			}else{
				// With no plunder times left, the attack click turns into the purchase flow.
				buyPlunderTimesOnClick();
			}
		}
	}

	private void selectSiegeArmy(){
		ArmyChoiceUI armyChoiceUI = UIUtil.createComponentUI("ArmyChoiceUI") as ArmyChoiceUI;
		armyChoiceUI.init(ArmyChoiceUI.SelectType.PVP_ATTACK_ARMY,this.onSelectSiegeArmyComplete);
	}
	
	private void buyPlunderTimesOnClick(){
		// A limit of zero means the player cannot buy plunder times at all.
		if(DataStore.currentPlayer.buyPlunderTimesLimit == 0){
			TipUtil.createInfoTip(StringConstants.NOT_VIP_INFO);
			return;
		}
		// Equal counts mean the purchases are used up, and the tip links to the VIP privilege
		// panel. If buyPlunderTimes ever exceeds the limit, neither branch runs and no tip
		// appears.
		if(DataStore.currentPlayer.buyPlunderTimes == DataStore.currentPlayer.buyPlunderTimesLimit){
			TipUtil.createCommonTip(StringConstants.replace(StringConstants.PLUNDER_TIME_NOTENOUGH_INFO,new string[]{DataStore.currentPlayer.buyPlunderTimes+""}), UIUtil.lookVIPPrivilegePanel,null,"查看特权");
		}else if(DataStore.currentPlayer.buyPlunderTimes<DataStore.currentPlayer.buyPlunderTimesLimit){
			TipUtil.createCommonTip(StringConstants.replace(StringConstants.BUY_PLUNDERTIMES_INFO,new string[]{DataStore.currentPlayer.buyPlunderTimesPrice+"",DataStore.currentPlayer.buyPlunderTimes+""}), buyPlunderTimes);
		}
	}

	private void buyPlunderTimes(){
		// A price equal to the token count is allowed. For example, 10 tokens can pay a price of
		// 10.
		if(DataStore.currentPlayer.buyPlunderTimesPrice <= DataStore.currentPlayer.token){
			PlayerAction.buyPlunderChance(buySuccessCallBack);
		}else if(DataStore.currentPlayer.buyPlunderTimesPrice > DataStore.currentPlayer.token){
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO, RechargeUI.openRechargeUI);
		}
	}
	
	private void buySuccessCallBack(Result res){
		Player player = DataStore.currentPlayer;
		// Rebuilds the counter from DataStore.currentPlayer. The Result argument is not inspected.
		siegeLabel.text = StringConstants._ATTACK + player.plunderTimes+"/"+player.plunderTimeLimit;
	}

	/// <summary>
	/// Receives ArmyChoiceUI's selection. The battle starters take commandShipStr before
	/// soldierConfigListStr, and superMechStr is not passed on. A status matching none of the three
	/// branches, such as VIEW, starts no battle.
	/// </summary>
	private void onSelectSiegeArmyComplete(string mechListStr,string soldierConfigListStr,string commandShipStr,string superMechStr){
		ViewModeManorManager.ViewModeManorStatus vmManorStatus = GameManager.getInstance().vmManorStatus;
		Vector3 startPoint = ViewModeManorManager.getInstance().getStartPoint();
		if(vmManorStatus == ViewModeManorManager.ViewModeManorStatus.REVENGE){
			GameManager.getInstance().startRevengeBattle(mechListStr,commandShipStr,soldierConfigListStr,startPoint);
		}else if(vmManorStatus == ViewModeManorManager.ViewModeManorStatus.SIEGE){
			GameManager.getInstance().startSiegeBattle(mechListStr,commandShipStr,soldierConfigListStr,startPoint);
		}else if(vmManorStatus == ViewModeManorManager.ViewModeManorStatus.PLANET_REBEL){

			GameManager.getInstance().startRebelPlanetBattle(mechListStr,commandShipStr,soldierConfigListStr,startPoint);
		}
	}

	public void onPlunderStoreButtonOnClick(){
		MilitaryStoreUI militaryStoreUI = UIUtil.createComponentUI("MilitaryStoreUI") as MilitaryStoreUI;
		// The store type is assigned after the component UI has been created.
		militaryStoreUI.storeType = StoreType.PLUNDER_STORE;
	}

	public void init(Player opponent){
		oppo = opponent;
		currOpponentNameLabel.text = opponent.name;
		resourceOppoCrystal.text = opponent.crystalPlunderAble.ToString();
		resourceOppoGas.text = opponent.gasPlunderAble.ToString();
		cupWin.text = opponent.cupWin.ToString();
		cupLose.text = opponent.cupLose.ToString();
		
		// Without an alliance, allianceLabel keeps whatever text it already had.
		if(opponent.alliance != null){
			allianceLabel.text = opponent.alliance.name;
		}

		UIButton startSiegeBtnUIButton = startSiegeBtn.GetComponentInChildren<UIButton>();
		// Each init puts the start button's UIButton into the Disabled state.
		startSiegeBtnUIButton.state = UIButtonColor.State.Disabled;
		// Only SIEGE keeps the change-opponent button, so revenge, view and rebel-planet modes
		// cannot search again.
		if(GameManager.getInstance().vmManorStatus != ViewModeManorManager.ViewModeManorStatus.SIEGE)
		{
			changeOpponentBtn.gameObject.SetActive(false);
		}
			
		// VIEW hides attacking, the plunder store and the resource panel. PLANET_REBEL hides only
		// the store and the resources, so its attack button stays.
		if(GameManager.getInstance().vmManorStatus == ViewModeManorManager.ViewModeManorStatus.VIEW){
			startSiegeBtn.gameObject.SetActive(false);
			pStoreBtn.gameObject.SetActive(false);
			resourceWidget.gameObject.SetActive(false);
		}else if(GameManager.getInstance().vmManorStatus == ViewModeManorManager.ViewModeManorStatus.PLANET_REBEL){
			pStoreBtn.gameObject.SetActive(false);
			resourceWidget.gameObject.SetActive(false);
		}
	}

	
}
