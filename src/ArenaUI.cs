/*
 * Runs the arena panel: Start requests the duel-tower data, and its callback fills the opponent
 * grid, rebuilds the defense mech grid from the player's defense army, writes the counters and
 * seat, then starts a one-second cooldown countdown. Buttons open army choice, store, log, ranking
 * and rule panels, or send purchase, opponent-replacement and cooldown-erase requests whose
 * callbacks patch the view. Challenges are gated by canChalenge, which only refreshTime sets once
 * the cooldown has run out, and the chosen opponent's ID and seat wait in fields until the attack
 * army is picked.
 */
using UnityEngine;

public class ArenaUI : PopFVUI {
	
	public UILabel challengeTimes;
	public UILabel CDTimeLabel;
	public UIGrid myMechList;
	public UIGrid opponentList;
	public UILabel playerSeat;
	
	/// <summary>
	/// Latest server result holding the opponent players; the replace-opponents callback swaps it
	/// for the new list.
	/// </summary>
	public Result result;
	private Army army;
	private Mech[] mechList;
	private DuelTowerData dulTowerData;
	string[] loacDefMechIds;
	/// <summary>
	/// Comma-joined IDs of the defense mechs, rebuilt by setDefenseMechList; three mechs give the
	/// form "a,b,c".
	/// </summary>
	string defenseMechIDs;
	/// <summary>
	/// Set in challengeButtonOnClick and read once the attack army is chosen.
	/// </summary>
	string selectedOpponentID = string.Empty;
	int selectedOpponentSeat = -1;
	
	/// <summary>
	/// Remaining cooldown in seconds, copied from recoverCD and counted down by refreshTime.
	/// </summary>
	private int cdTime;
	private bool canChalenge = false;
	public UIButton cdTimeButton;
	public UIButton bugChalengeTimesButton;
	public UISprite redPoint;
	/// <summary>
	/// Last hint value applied, so Update only touches redPoint when the hint changes.
	/// </summary>
	private bool showRedPoint = false;
	public UILabel fightingCapacity;
	
	
	public override void onReview () {
	
	}
		
	
	
	#region FUNCTION
	private Player player {
		get { return DataStore.currentPlayer; }
	}
	
	public void Start() {
		base.Start ();
        init();
        UIUtil.extendBg("ArenaBG", true, true);
	}
	
	/// <summary>
	/// Removes the extended background that Start added.
	/// </summary>
	public override void onClose() {
		UIUtil.delExtendBg(true);
	}

	public void init() {
		DuelTowerDataAction.viewDuelTowerDataList(new HttpCommand.success(viewDuelTowerDataListCallBack));
	}
	
	/// <summary>
	/// Order matters: setDefenseMechList assigns army, which setArenaUIInfo reads for fighting
	/// capacity, and setArenaUIInfo sets cdTime, which the branch below reads.
	/// </summary>
	public void viewDuelTowerDataListCallBack(Result res) {
		result = res;
		dulTowerData = player.duelTowerData;
		setOpponentList(1);
		setDefenseMechList();
		setArenaUIInfo();
		// A negative cdTime matches neither branch, so refreshTime doesn't run and canChalenge
		// stays false.
		if(cdTime > 0) {
			cdTimeButton.isEnabled = true;
			refreshTime();
			// First tick after 1.8 s, then one per second; refreshTime cancels it once cdTime is
			// zero or less.
			InvokeRepeating("refreshTime", 1.8f, 1.0f);
		} else if(cdTime == 0) {
			refreshTime();
		}
	}
	
	protected override void Update () {
		base.Update ();
		Player temPlayer = DataStore.currentPlayer;
		// Polls the hint every frame and toggles the red point only on a change.
		if(temPlayer.getDuelTowerHint() != showRedPoint) {
			showRedPoint = temPlayer.getDuelTowerHint();
			redPoint.gameObject.SetActive(showRedPoint);
		}
	}
	
	/// <summary>
	/// start 1 creates one icon per result object from index 1, skipping objects[0]; start 0 reuses
	/// icons already in the grid, feeding the i-th object to the i-th child; any other value only
	/// repositions.
	/// </summary>
	public void setOpponentList(int start) {
		object[] objList = result.objects;
		if(start == 1) {
			for(int i = 1; i < objList.Length; i++) {
				Player temPayer = objList[i] as Player;
				OpponentIcon opponentIcon = OpponentIcon.createOpponentIcon(opponentList.gameObject, temPayer);
				opponentIcon.onClick += challengeButtonOnClick;
			}
		} else if(start == 0) {
			for(int i = 0; i < objList.Length; i++) {
				Player temPayer = objList[i] as Player;
				opponentList.GetChild(i).GetComponent<OpponentIcon>().setIconData(temPayer);
			}
		}

		opponentList.Reposition();
	}
	
	public void setDefenseMechList() {
		defenseMechIDs = string.Empty;
		if(myMechList.GetChildList().Count > 0) {
			// Destroy takes effect at frame end, so the child count stays stable while this loop
			// runs.
			for(int i = 0; i < myMechList.GetChildList().Count; i++) {
				Destroy(myMechList.GetChild(i).gameObject);
			}
			myMechList.repositionNow = true;
		}
		army = player.duelTowerDefenceArmy;
		mechList = army.mechList;
		for(int i = 0; i < mechList.Length; i++) {
			ArmorIcon mechIcon = ArmorIcon.CreateArmorIcon(mechList[i], myMechList.gameObject, false, false, false);
			mechIcon.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
			defenseMechIDs += mechList[i].getStringId();
			// The comma goes only between IDs, so there is no trailing separator.
			if(i + 1 < mechList.Length) {
				defenseMechIDs += ",";
			}
		}

		myMechList.repositionNow = true;
	}
	
	public void setArenaUIInfo() {
		challengeTimes.text = dulTowerData.challengeTimes + "/" + dulTowerData.challengeLimit;
		// Buying extra challenges is offered only when no challenges remain.
		if(dulTowerData.challengeTimes == 0) {
			bugChalengeTimesButton.isEnabled = true;
		} else {
			bugChalengeTimesButton.isEnabled = false;
		}
		cdTime = dulTowerData.recoverCD;
		playerSeat.text = dulTowerData.seat + string.Empty;
		fightingCapacity.text = army.fightingCapacity + string.Empty;
	}

	public void adjustButtonOnClick() {
		ArmyChoiceUI armyChoiceUI = UIUtil.createComponentUI("ArmyChoiceUI", null, true) as ArmyChoiceUI;
		// Passes the current defense mech list together with the completion callback.
		armyChoiceUI.init(ArmyChoiceUI.SelectType.DUEL_TOWER_DEFEND_MECH, onSelectDefendArmyComplete, DataStore.currentPlayer.duelTowerDefenceArmy.mechList);
		UIUtil.addBGCB(armyChoiceUI.gameObject, null);
	}

    public void onSelectDefendArmyComplete(string mechListStr, string soldierConfigListStr, string commandShipStr, string superMechID) {
		// soldierConfigListStr is not forwarded; the other three selections go to the server.
		DuelTowerDataAction.adjustDefendArmy(mechListStr, commandShipStr, superMechID, new HttpCommand.success(adjustDefendArmyCallback));
	}

	/// <summary>
	/// Fighting capacity is read from the player object rather than from the result, then the mech
	/// grid is rebuilt.
	/// </summary>
	public void adjustDefendArmyCallback(Result re) {
		fightingCapacity.text = player.duelTowerDefenceArmy.fightingCapacity + string.Empty;
		object[] objs = re.objects;
		setDefenseMechList();
	}

	public void militaryStoreButtonOnClick() {
		MilitaryStoreUI militaryStore = UIUtil.createComponentUI("MilitaryStoreUI", null, true) as MilitaryStoreUI;
		militaryStore.storeType = StoreType.DUEL_TOWER_STORE;
	}
	
	public void battleLogButtonOnClick() {
        MailAction.viewDuelTowerMailList(new HttpCommand.success(viewCampaignRecordListCallBack));
	}
	
	public void viewCampaignRecordListCallBack(Result res) {
		BattleLogUI battleLogUI = UIUtil.createComponentUI("BattleLogUI", null, true) as BattleLogUI;
		battleLogUI.result = res;
	}
	
	public void rankingListButtonOnClick() {
		RankingListPanel rankingListPanel = UIUtil.createComponentUI("RankingListPanel", null, true) as RankingListPanel;
	}
	
	public void ArenaRuleButtonOnClick() {
		ArenaRulePanel ruleUI = UIUtil.createComponentUI("ArenaRulePanel", null, true) as ArenaRulePanel;
		// Tapping the background removes the rule panel without its tween.
		UIUtil.addBGCB(ruleUI.gameObject, ruleUI.removeUIWithoutTween);
	}
	
	public void changeOppButtonOnClick() {
		DuelTowerDataAction.replaceOpponents(new HttpCommand.success(changeOpponentsCallBack));
	}
	
	public void changeOpponentsCallBack(Result res) {
		result = res;
		setOpponentList(0);
	}
	
	/// <summary>
	/// Checks run in order, cooldown, remaining challenges, then notReady, and the first failure
	/// shows its tip and stops.
	/// </summary>
	public void challengeButtonOnClick(string opponentId, int seat, bool notReady = false) {
		if(!canChalenge) {
			TipUtil.createInfoTip(StringConstants.FREENZE_TIME_NO_CHALLENGE);
			return;
		}
		if(dulTowerData.challengeTimes <= 0) {
			TipUtil.createInfoTip(StringConstants.CHALLENGE_TIMES_OUT_BUY_CHALLENGE);
			return;
		}
		if(notReady) {
			TipUtil.createInfoTip(StringConstants.PLAYER_NO_GUARD_NO_CHALLENGE);
			return;
		}
		if(canChalenge) {
            ArmyChoiceUI armyChoiceUI = UIUtil.createComponentUI("ArmyChoiceUI", null, true) as ArmyChoiceUI;
            armyChoiceUI.init(ArmyChoiceUI.SelectType.DUEL_TOWER_ATTACK_MECH, onSelectAttackArmyComplete);

			// Kept for onSelectAttackArmyComplete, which starts the battle after the army is
			// chosen.
			selectedOpponentID = opponentId;
			selectedOpponentSeat = seat;
			UIUtil.addBGCB(armyChoiceUI.gameObject, null);
			// Both seats are stored on BattleManager statics before any battle starts.
			BattleManager.playerSeat = player.duelTowerData.seat;
			BattleManager.opponentSeat = seat;
		}
	}

	public void onSelectAttackArmyComplete(string mechListStr, string soldierConfigListStr, string commandShipStr, string superMechStr) {
		// The manor change function is set before the battle starts; the seat is passed as a
		// string.
		GameManager.getInstance().manorChangeFunc = ManorManager.deleMCFOpenArena;
		GameManager.getInstance().startDuelTowerBattle(selectedOpponentID, mechListStr, commandShipStr, superMechStr, selectedOpponentSeat.ToString());
	}
	
	public void onClickEraseCD() {
		// A price equal to the token balance still counts as affordable.
		if(dulTowerData.priceOfEraseRecoverCD <= player.token) {
			string str = string.Format(StringConstants.COST_DIAMAND_BUY_FREEZE_TIME, dulTowerData.priceOfEraseRecoverCD);
			TipUtil.createCommonTip(str, buyEraseRecoverCD);
		} else {
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO, RechargeUI.openRechargeUI);
		}
	}

	public void buyEraseRecoverCD() {
		DuelTowerDataAction.eraseChallengeCD(new HttpCommand.success(eraseChallengeCDCallback));
	}

	public void eraseChallengeCDCallback(Result res) {
		// Zero cooldown makes refreshTime stop the countdown, hide the label and allow challenges.
		cdTime = 0;
		refreshTime();
	}

	public void buyChalengeTimes() {
		// A negative price leads to the VIP privilege tip instead of a purchase.
		if(dulTowerData.priceOfNextChallengeChance < 0) {
			TipUtil.createCommonTip(StringConstants.BUY_CHALLENGE_TIME_NOTENOUGH_INFO, UIUtil.lookVIPPrivilegePanel, null, StringConstants.CHECK_SPECIAL_RIGHT);
		} else if(dulTowerData.priceOfNextChallengeChance <= player.token) {
			string str = string.Format(StringConstants.COST_DIAMAND_BUY_ARENA_CHALLENGE_TIME, dulTowerData.priceOfNextChallengeChance);
			TipUtil.createCommonTip(str, buyChallengeChance);
		} else {
			TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO, RechargeUI.openRechargeUI);
		}
	}

	public void buyChallengeChance () {
		DuelTowerDataAction.buyChallengeTimes(new HttpCommand.success(buyChallengeTimesCallBack));
	}

	public void buyChallengeTimesCallBack(Result res) {
		// The result's first object replaces the cached tower data, and the buy button is disabled
		// again.
		dulTowerData = res.objects[0] as DuelTowerData;
		challengeTimes.text = dulTowerData.challengeTimes + "/" + dulTowerData.challengeLimit;
		bugChalengeTimesButton.isEnabled = false;
	}
	
	private void refreshTime() {
		// At zero or less it cancels every pending Invoke on this component and opens challenges.
		if(cdTime <= 0) {
			cdTimeButton.isEnabled = false;
			CancelInvoke();
			CDTimeLabel.gameObject.SetActive(false);
			canChalenge = true;
			return;
		}
		// Decrements before formatting: cdTime 125 becomes 124, giving min 2, sec 4 and the label
		// "02:04".
		cdTime--;
		int min = cdTime / 60;
		int sec = cdTime % 60;
		int m_h = min / 10;
		int m_l = min % 10;
		int s_h = sec / 10;
		int s_l = sec % 10;
		CDTimeLabel.text = m_h.ToString() + m_l + ":" + s_h + s_l;
		if(cdTime == 0) {
			// At zero the data is requested again with a callback that sets no field here; the
			// next tick sees cdTime 0 and enables challenges.
			DuelTowerDataAction.viewDuelTowerDataList(new HttpCommand.success(doNothingCallBack));
		}
	}
	
	public void doNothingCallBack(Result res) {
		Player relPlayer = res.objects[0] as Player;
	}
	
	public void fanhui() {
		UIUtil.removeUI (gameObject);
	}

	#endregion

}
