/*
 * Runs the battle HUD. initWithNormalBattle or initWithReplayBattle copies the control, soldier,
 * resource and rank flags from BattleManager once and turns on the matching widgets. Update
 * refreshes money, time, waves, resources and the focus cooldown on a 0.25-second timer. Every
 * frame it also cancels all order buttons while the control status is NONE. The ship skill menu,
 * the mech icon layer and the star labels change through the click handlers and the methods
 * BattleManager calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleUI : FVUI {
	public UIWidget mechIconLayer;




	public UIWidget skillLaserButton;

	public UIButton menuBtn;

	public GameObject hbWidget;
	public GameObject sbWidget;
	public BattleOrderButton bob;

	public UIWidget timeWidget;
	public UILabel timeValue;

	public UIWidget moneyWidget;
	public UILabel moneyValue;

	public UIWidget waveWidget;
	public UILabel waveValue;

	public UIWidget countWidget;
	public UILabel soldierBuildLimitLabel;

	public UIWidget shipSkillWidget;
	public MainShipSkillButton shipSkillButton;
	public ShipSkillButton skillIonCannonButton;
	public ShipSkillButton skillShipMissileButton;
	public ShipSkillButton skillTreatmentButton;

	public ReplayUI replayUI;

	public BUIResourceWidget resourceWidget;

	public UIWidget rankWidget;
	public UILabel starLabel1;
	public UILabel starLabel2;
	public UILabel starLabel3;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	public BUIFocusTar focusTarWidget;

	private List<UISprite> rankStarList;
	private int showRank;


	private bool canBuildSoldier;
	private bool canControl;
	private bool isResourceRelated;
	private bool isRankRelated;
	/// <summary>
	/// The timer goes back to 0 instead of subtracting the interval, so any leftover time is
	/// dropped. Refreshes happen at most about four times a second.
	/// </summary>
	private float refreshTimer = 0;	
	private static float REFRESH_INTERVAL = 0.25f;

	/// <summary>
	/// Holds the count from the last refreshForSoldierLimit call, so the zoom effect fires only
	/// when the count goes up.
	/// </summary>
	private int oldSoldierCount = 0;
	private bool showShipSkillButtons = false;

	public List<BattleOrderButton> bobList = new List<BattleOrderButton>();

	/// <summary>
	/// Starting at -1 makes the first refreshWaveCount write the label even when 0 waves are
	/// cleared.
	/// </summary>
	int showWave = -1;

	/// <summary>
	/// The skill widget is active but has alpha 0, so it stays invisible until addBattleShipSkill
	/// sets its alpha. A click on the mech icon layer closes the skill menu.
	/// </summary>
	protected override void Start () {
		shipSkillWidget.gameObject.SetActive (true);
		shipSkillWidget.alpha = 0;
		UIEventListener.Get (mechIconLayer.gameObject).onClick += 
			new UIEventListener.VoidDelegate (onMechIconLayerClick);
	}
	
	/// <summary>
	/// The flags are copied once. Later changes inside BattleManager are not picked up by Update.
	/// </summary>
	public void initWithNormalBattle() {
		canControl = BattleManager.getInstance().canControl;
		canBuildSoldier = BattleManager.getInstance().canBuildSoldier;
		isResourceRelated = BattleManager.getInstance().isResourceRelated;
		isRankRelated = BattleManager.getInstance().isRankRelated;
		menuBtn.gameObject.SetActive (true);

		// Zerg attack campaigns show the wave counter instead of the timer. PVE_DEFEND hides the
		// timer. All other types show it.
		if(BattleManager.getInstance().currentCampaign.isZergAtk())
		{
			waveWidget.gameObject.SetActive (true);
			timeWidget.gameObject.SetActive(false);
		}
		else if(BattleManager.getInstance().currentCampaign.campaignType == CampaignType.PVE_DEFEND)
		{
			timeWidget.gameObject.SetActive(false);
		}
		else
		{
			timeWidget.gameObject.SetActive(true);
		}

		if (canBuildSoldier)
		{
			moneyWidget.gameObject.SetActive(true);
			countWidget.gameObject.SetActive(true);
		}

		if (canControl) {
			focusTarWidget.gameObject.SetActive(true);
		}
		
		if(isResourceRelated) {
			initForResource(false);
			initForSiege();
		}
	}

	
	/// <summary>
	/// Replay setup shows the replay controls and resources only. The menu, money, count and focus
	/// widgets are not turned on.
	/// </summary>
	public void initWithReplayBattle() {
		canControl = BattleManager.getInstance().canControl;
		canBuildSoldier = BattleManager.getInstance().canBuildSoldier;
		isResourceRelated = BattleManager.getInstance().isResourceRelated;
		isRankRelated = BattleManager.getInstance().isRankRelated;
		replayUI.gameObject.SetActive (true);
		
		if(isResourceRelated) {
			initForResource(true);
			initForSiege();
		}
	}

	protected override void Update(){
		base.Update ();
		refreshTimer += Time.deltaTime;
		if (refreshTimer > REFRESH_INTERVAL) {
			refreshTimer = 0;
			refreshMoneyValue();
            refreshTimeLimit();
			refreshWaveCount();
			if(isResourceRelated) {
				refreshForResource();
				refreshForSiegeRank();
			}
			if (canControl) {
				focusTarWidget.updateTime(BattleManager.getInstance().lockTargetCDTimer);
			}
		}
		// This check runs every frame, outside the 0.25-second timer.
		BattleCtrlStatus c = BattleManager.getInstance().controllStatus;
		if (c == BattleCtrlStatus.NONE) {
			foreach (BattleOrderButton obj in bobList) {
				obj.cancel();
			}
		}
	}

	void onMechIconLayerClick(GameObject gameObject) {
		clearLayer ();
		setShipSkillButtonsShow (false);
	}

	public void clearLayer(){
		// The child is detached before Destroy because Destroy takes effect only at the end of the
		// frame. Without detaching, childCount would never drop and the loop would not end.
		while (mechIconLayer.transform.childCount > 0) {
			Transform trans = mechIconLayer.transform.GetChild(0);
			trans.parent = null;
			GameObject.Destroy(trans.gameObject);
		}
		mechIconLayer.gameObject.SetActive (false);
	}

	public void addBlockedMechIcon(List<BattleMechServlet> list) {
		if (!canControl) {
			return;
		}
		// Rotation starts at 3π/2 and adds π for each icon, so successive icons alternate between
		// two opposite angles.
		float rotation = Mathf.PI / 2 * 3;
		mechIconLayer.gameObject.SetActive (true);
		foreach (BattleMechServlet obj in list) {
			MechBattleIcon mbi = UIUtil.createComponentUI("MechBattleIcon", mechIconLayer.gameObject, false) as MechBattleIcon;
			mbi.icon.spriteName = (obj.getUnit() as BattleMech).prefab;
			mbi.battleMechServlet = obj;
			mbi.rotation = rotation;
			Vector2 pos = obj.unitServlet.getHPBarPositionOnUI();
			mbi.transform.localPosition = pos;
			rotation += Mathf.PI;
		}
	}

	public void addHeroButtons(List<BattleMechServlet> attackBattleHeroList, bool enable = true) {
		if (!canControl) {
			return;
		}
		// Each button gets its list index. The UIGrid then lays out the hero buttons.
		for (int i = 0; i < attackBattleHeroList.Count; i++) {
			bobList.Add(HeroButton.create(i, hbWidget, attackBattleHeroList[i], enable));
		}
		hbWidget.GetComponent<UIGrid>().Reposition();
	}

	public void addSoldierButtons(List<BattleSoldier> soldierConfigList) {
		if (!canControl) {
			return;
		}
		for (int i = 0; i < soldierConfigList.Count; i++) {
			bobList.Add(SoldierButton.create(i, sbWidget, soldierConfigList[i]));
		}
	}

	public void addBattleShipSkill(BattleShipSkill[] skillList)
	{
		if (!canControl) {
			return;
		}
		bool show = false;
		foreach (BattleShipSkill skill in skillList)
		{
			// Skill types 0, 1 and 2 go to the ion cannon, missile and treatment buttons. Their
			// targets are 100, 200 and 300 units to the right of the main skill button. Other
			// types are ignored.
			if (skill.type == 0)
			{
				skillIonCannonButton.init(skill, shipSkillButton.transform.localPosition, shipSkillButton.transform.localPosition + Vector3.right * 100);
			} else if (skill.type == 1)
			{
				skillShipMissileButton.init(skill, shipSkillButton.transform.localPosition, shipSkillButton.transform.localPosition + Vector3.right * 200);
			}else if (skill.type == 2)
			{
				skillTreatmentButton.init(skill, shipSkillButton.transform.localPosition, shipSkillButton.transform.localPosition + Vector3.right * 300);
			}
			// The widget is shown if any skill has times of 0 or more.
			if (skill.times >= 0) {
				show = true;
			}
		}
		shipSkillWidget.gameObject.SetActive (show);
		if (show) {
			shipSkillWidget.alpha = 1;
		} else {
			shipSkillWidget.alpha = 0;
		}
	}

	/// <summary>
	/// Cancels and clears the currently selected order button, if one is selected.
	/// </summary>
	public void onClick() {
		if (bob == null) {
			return;
		}
		bob.cancel();
		bob = null;
	}

	public void clickPause()
	{
        TipUtil.createCommonTip(StringConstants.GAME_PAUSE_TIPS, continueFight, exitFight, StringConstants.CONTINUE, StringConstants.QUIT);
        // Speed 0 pauses the battle while the tip is open. continueFight sets it back to 1.
        BattleManager.getInstance().changeGameSpeed(0);
	}

	
	public void continueFight() {
		BattleManager.getInstance().changeGameSpeed(1);
	}

	public void exitFight() {
		BattleManager.getInstance().clickMidExitBattle();
	}

	private void refreshMoneyValue() {
		if (moneyValue != null) {
			moneyValue.text = BattleManager.getInstance().intMoney.ToString ();
		}
	}
	
	private void refreshTimeLimit() {
        if(timeValue == null)
        {
            return;
        }

        // Example: 75.9 seconds becomes "1:15" in green. 59 seconds becomes "0:59" in red, because
        // under one minute turns the text red.
        float totalSecond = BattleManager.getInstance().getCurrTimeLimit();
        int displayMinute = (int)totalSecond / 60;
        int displaySecond = (int)totalSecond % 60;

        timeValue.text = displayMinute.ToString() + ":" + string.Format("{0:d2}", displaySecond);
        if(displayMinute < 1)
        {
	        timeValue.color = Color.red;
        }
        else
        {
            timeValue.color = Color.green;
        }
	}

	private void refreshWaveCount()
	{
		int clearWaves = BattleManager.getInstance().guideGetCampaignS().clearWaves;
		if(showWave != clearWaves)
		{
			// A change to a positive count pops the label from scale 1.2 back to 1 over 0.2
			// seconds.
			if(clearWaves > 0)
			{
				waveValue.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				TweenScale.Begin(waveValue.gameObject, 0.2f, Vector3.one);
			}
			showWave = clearWaves;
			waveValue.text = StringConstants.DESTROYED_TIME + showWave.ToString();
		}
	}
	
	private void initForResource(bool isReplay = false) {
		resourceWidget.gameObject.SetActive (true);
		
		if (isReplay) {
			resourceWidget.initAsReplay();
		} else {
			resourceWidget.initAsNormal();
		}
	}

	public void getStar() {
		GameRoot.cameraSound.playAudio(GameRoot.cameraSound.collectGasHit,-1);
	}

	/// <summary>
	/// Reveals the first star and turns its label white. getStar2 and getStar3 do the same for
	/// their own stars.
	/// </summary>
	public void getStar1() {
		star1.SetActive(true);
		starLabel1.color = new Color (1, 1, 1);
	}

	public void getStar2() {
		star2.SetActive(true);
		starLabel2.color = new Color (1, 1, 1);
	}

	public void getStar3() {
		star3.SetActive (true);
		starLabel3.color = new Color (1, 1, 1);
	}
	
	private void refreshForResource() {
		resourceWidget.refreshForResource ();
	}
	
	/// <summary>
	/// Clears the rank star list, sets the shown rank to 0 and reveals the three star labels.
	/// getStar1 to getStar3 later light each one.
	/// </summary>
	private void initForSiege() {
		rankWidget.gameObject.SetActive (true);
		
		rankStarList = new List<UISprite> ();
		showRank = 0;
		
		GameObject rankStarPrefab = ResourceManager.getPrefab ("RankStarSprite");
		
		starLabel1.gameObject.SetActive (true);
		starLabel2.gameObject.SetActive (true);
		starLabel3.gameObject.SetActive (true);
	}
	
	private void refreshForSiegeRank() {

				
	}

	public void hideMenuBtn() {
		menuBtn.gameObject.SetActive (false);
	}

	public void clickWin() {
		BattleManager.getInstance().cheatWinKill ();
	}

	public void refreshForSoldierLimit(int soldierCount, int soldierLimit) {
		// A limit of 0 or less hides the counter, and oldSoldierCount is left unchanged.
		if (soldierLimit <= 0) {
			countWidget.gameObject.SetActive (false);
			soldierBuildLimitLabel.text = string.Empty;
		} else {
			countWidget.gameObject.SetActive (true);
			soldierBuildLimitLabel.text = soldierCount.ToString () + "/" + soldierLimit;
			// Example with a limit of 8: 8 or more is red, 6 or 7 is yellow (the threshold is
			// 6.0), and below 6 is green.
			if (soldierCount >= soldierLimit) {
				soldierBuildLimitLabel.color = Color.red;
			} else if (soldierCount >= (float)soldierLimit * 0.75) {
				soldierBuildLimitLabel.color = Color.yellow;
			} else {
				soldierBuildLimitLabel.color = Color.green;
			}
			if (oldSoldierCount < soldierCount) {
				countWidget.GetComponent<ZoomIcon>().hit();
			}
			oldSoldierCount = soldierCount;
		}
	}

	public void clickShipIonCannon()
	{
		// Casting a skill also closes the skill menu.
		BattleManager.getInstance().clickCastBattleshipSkill(skillIonCannonButton.shipSkill);
		setShipSkillButtonsShow (false);
	}

	public void clickShipShipMissile()
	{
		BattleManager.getInstance().clickCastBattleshipSkill(skillShipMissileButton.shipSkill);
		setShipSkillButtonsShow (false);
	}

	public void clickShipTreatment()
	{
		BattleManager.getInstance().clickCastBattleshipSkill(skillTreatmentButton.shipSkill);
		setShipSkillButtonsShow (false);
	}

	/// <summary>
	/// The mech icon layer is shown and hidden together with the skill menu, so a click on it
	/// closes the menu.
	/// </summary>
	void setShipSkillButtonsShow(bool show) {
		showShipSkillButtons = show;
		skillIonCannonButton.showButton (showShipSkillButtons);
		skillShipMissileButton.showButton (showShipSkillButtons);
		skillTreatmentButton.showButton (showShipSkillButtons);
		mechIconLayer.gameObject.SetActive (showShipSkillButtons);
	}

	public void clickShipSkill()
	{
		// The menu can always be closed, but it cannot be opened while the ship skill cooldown is
		// above 0.
		if (!showShipSkillButtons && BattleManager.getInstance ().shipSkillCD > 0) {
			return;
		}
		setShipSkillButtonsShow (!showShipSkillButtons);
	}
}
