using System;
using System.Collections;
using System.Collections.Generic;
using Apex.Steering.Components;
using TouchScript.Gestures;
using TouchScript.Hit;
using UnityEngine;

/// <summary>
/// The battle manager of the hot-loaded part (IBattleManager), put in place by GameManager once a
/// battle scene is loaded and set through BattleManager.setInstance. It takes the battle from
/// GameManager (the campaign, and for a replay its orders and length), builds what the battle scene
/// holds (the campaign servlet, a servlet for each team, the units of the teams, the shields, the
/// HUD) and runs the battle in logic frames of GameConstants.LOGIC_FRAME_INTERVAL. Each frame plays
/// the orders given since the last one (soldiers bought, skills cast, a target locked), lets in the
/// units that are due, steps the teams' units and every registered battle object, and checks the
/// result. The frames draw on the campaign's random series, so a replay that plays the same orders
/// at the same frames comes to the same end. At the end the result is reported and the result
/// screen opens; its exit goes back to the base.
/// </summary>
public class DynBattleManager : MonoBehaviour, IBattleManager
{
	/// <summary>
	/// While set (the game paused), skill cast effects stand still.
	/// </summary>
	public static bool pauseSkillCast;
	/// <summary>
	/// The seats of the player and of the opponent in a duel tower battle.
	/// </summary>
	public static int playerSeat;
	public static int opponentSeat;

	/// <summary>
	/// Distance between soldiers built or let in together.
	/// </summary>
	private const float SOLDIER_SPACING = 1.5f;

	private Campaign campaign;
	private bool replay;
	private int replayTotalFrames;
	private CampaignServlet campaignS;
	private List<BattleTeamServlet> teams = new List<BattleTeamServlet>();
	private BattleTeamServlet playerTeam;
	private UnitTeamFaction playerFaction = UnitTeamFaction.ATTACK;
	private BattleUI battleUI;

	private List<BattleLogicFrameInterface> frameUnits = new List<BattleLogicFrameInterface>();
	private Dictionary<BetaShield, BattleBuildingServlet> betaShieldSources = new Dictionary<BetaShield, BattleBuildingServlet>();
	/// <summary>
	/// Delayed units whose condition is met, with the battle time at which they enter.
	/// </summary>
	private Dictionary<BattleUnit, float> enterTimes = new Dictionary<BattleUnit, float>();
	/// <summary>
	/// Orders to play: in a fight those given since the last frame, in a replay the recorded ones.
	/// </summary>
	private List<BattleOrderReplay> orders = new List<BattleOrderReplay>();
	/// <summary>
	/// The orders played so far, with their frames: the battle's record.
	/// </summary>
	private List<BattleOrderReplay> playedOrders = new List<BattleOrderReplay>();
	private List<BattleSoldier> soldierChoices = new List<BattleSoldier>();
	private List<BattleUnitServlet> playerSoldiers = new List<BattleUnitServlet>();

	private int status = BattleManager.BATTLE_INIT;
	private int frames;
	private float battleTime;
	private float frameTimer;
	private float frameBattleTime;
	private bool inLogicFrame;
	private int gameSpeed = 1;
	private float money;

	private BattleCtrlStatus ctrlStatus = BattleCtrlStatus.NONE;
	private BattleSoldier orderSoldier;
	private BattleMechServlet orderMech;
	private BattleShipSkill orderShipSkill;
	private BattleUnitServlet locked;
	private float lockTimer;
	private float lockCDTimer;
	private float shipCD;
	/// <summary>
	/// Not 0 even before a ship skill is cast: the HUD divides by it.
	/// </summary>
	private float shipMaxCD = 1f;

	private bool ccDestroyed;
	private int battleRank;
	private Vector3 cameraPosition;
	private float shake;

	#region state
	public int battle_status
	{
		get { return status; }
	}

	/// <summary>
	/// The player may buy soldiers when the player's team brings soldiers to buy.
	/// </summary>
	public bool canBuildSoldier
	{
		get { return !replay && soldierChoices.Count > 0; }
	}

	public bool canControl
	{
		get { return !replay; }
	}

	public bool commandCenterDestroyed
	{
		get { return ccDestroyed; }
	}

	public BattleCtrlStatus controllStatus
	{
		get { return ctrlStatus; }
	}

	public Campaign currentCampaign
	{
		get { return campaign; }
	}

	/// <summary>
	/// The money to buy soldiers with: the campaign's start money, and the kill money of the
	/// defenders destroyed.
	/// </summary>
	public float currentMoney
	{
		get { return money; }
		set { money = value; }
	}

	public int intMoney
	{
		get { return (int)money; }
	}

	public bool isRankRelated
	{
		get { return campaign.resourceRelated; }
	}

	public bool isReplay
	{
		get { return replay; }
	}

	public bool isResourceRelated
	{
		get { return campaign.resourceRelated; }
	}

	public BattleUnitServlet lockedTarget
	{
		get { return locked; }
	}

	public float lockTargetCDTimer
	{
		get { return lockCDTimer; }
	}

	/// <summary>
	/// The stars of the battle once it is over.
	/// </summary>
	public int rank
	{
		get { return battleRank; }
	}

	/// <summary>
	/// What the resource buildings of the opponent still hold, and what the player has taken from
	/// them (of what they held).
	/// </summary>
	public float resOpponentCurrCrystal
	{
		get { return sumResource(false, true); }
	}

	public float resOpponentCurrGas
	{
		get { return sumResource(false, false); }
	}

	public float resPlayerCurrCrystal
	{
		get { return sumResource(true, true); }
	}

	public float resPlayerCurrGas
	{
		get { return sumResource(true, false); }
	}

	public float resPlayerMaxCrystal
	{
		get { return sumResource(false, true) + sumResource(true, true); }
	}

	public float resPlayerMaxGas
	{
		get { return sumResource(false, false) + sumResource(true, false); }
	}

	public float shipSkillCD
	{
		get { return shipCD; }
	}

	public float shipSkillMaxCD
	{
		get { return shipMaxCD; }
	}

	public CampaignServlet guideGetCampaignS()
	{
		return campaignS;
	}

	public BattleUI getBattleUI()
	{
		return battleUI;
	}

	public CampaignType getCampaignType()
	{
		return campaign.campaignType;
	}

	/// <summary>
	/// The seconds left of the campaign's time limit.
	/// </summary>
	public float getCurrTimeLimit()
	{
		return Mathf.Max(0f, campaign.timeLimit - battleTime);
	}

	/// <summary>
	/// Within a logic frame its length; between frames the battle time the last engine frame ran.
	/// </summary>
	public float getDeltaTime()
	{
		return inLogicFrame ? GameConstants.LOGIC_FRAME_INTERVAL : frameBattleTime;
	}

	public PerformenceLevel getPerformenceLevel()
	{
		return PerformenceLevel.GOOD;
	}

	public int getRandomInt()
	{
		return BattleRandomUtil.getRandomValue();
	}

	public int getTotalFrames()
	{
		return frames;
	}
	#endregion

	#region setup
	/// <summary>
	/// Builds the battle the campaign describes: the teams and the units that stand from the
	/// start, the shields, the HUD and the view; the units to come later wait in their teams.
	/// </summary>
	void Start()
	{
		GameManager gm = GameManager.getInstance() as GameManager;
		campaign = gm.currentCampaign;
		replay = gm.replaying;
		if (replay)
		{
			orders.AddRange(gm.replayOrders);
			replayTotalFrames = gm.replayTotalFrames;
		}
		BattleRandomUtil.initRandom(campaign.randomSeries, campaign.startIndex);
		// The units' obstacle masks and frame slots are handed out in spawn order; a replay must
		// hand out the same ones.
		BattleUnitServlet.zton = 0;
		BattleUnitServlet.jjdbmask = 0;
		BattleUnitServlet.xbdbmask = 0;
		SteerableUnitComponent.logicFrameDeltaTime = GameConstants.LOGIC_FRAME_INTERVAL;
		money = campaign.startMoney;

		campaignS = gameObject.AddComponent<CampaignServlet>();
		foreach (BattleTeam team in campaign.battleTeamList)
		{
			BattleTeamServlet teamS = new GameObject(team.teamLabel).AddComponent<BattleTeamServlet>();
			teamS.init(team);
			teams.Add(teamS);
			if (playerTeam == null && teamS.isPlayer())
			{
				playerTeam = teamS;
				playerFaction = teamS.getTeamFaction();
			}
		}
		campaignS.init(campaign, teams);
		if (playerTeam != null && playerTeam.m_teamT.battleSoldierList != null)
		{
			soldierChoices.AddRange(playerTeam.m_teamT.battleSoldierList);
		}

		battleUI = UIUtil.createComponentUI("BattleUI") as BattleUI;
		if (replay)
		{
			battleUI.initWithReplayBattle();
		}
		else
		{
			battleUI.initWithNormalBattle();
		}

		foreach (BattleTeamServlet teamS in teams)
		{
			BattleTeam team = teamS.m_teamT;
			if (team.battleMechList != null)
			{
				BattleMiscUtil.setMechStartPos(team, campaign.campaignType, campaign.startPoint, campaign.startRotate);
			}
			foreach (BattleUnit unit in team.battleUnits)
			{
				if (teamS != playerTeam || !(unit is BattleSoldier))
				{
					enterOrWait(unit, teamS);
				}
			}
		}
		foreach (BattleBuildingServlet building in campaignS.m_buildingList.ToArray())
		{
			if (building.shieldCenter != null)
			{
				building.shieldCenter.processShieldAdded(campaignS.getDefendSideUnits());
				addBetaShield(building);
			}
		}

		if (canBuildSoldier)
		{
			battleUI.addSoldierButtons(soldierChoices);
			battleUI.refreshForSoldierLimit(0, campaign.buildSoldierLimit);
		}
		if (playerTeam != null && playerTeam.m_teamT.battleShipSkillList != null && campaign.shipSkillEnabled())
		{
			battleUI.addBattleShipSkill(playerTeam.m_teamT.battleShipSkillList);
		}
		setView();
		status = BattleManager.BATTLE_RUN;
	}

	/// <summary>
	/// A unit stands from the start, or waits in its team to be let in: a unit with a born time,
	/// a mech with born settings, a soldier with born settings or of a later wave (one waiting unit
	/// for each entry of its settings).
	/// </summary>
	private void enterOrWait(BattleUnit unit, BattleTeamServlet team)
	{
		BattleMech mech = unit as BattleMech;
		BattleSoldier soldier = unit as BattleSoldier;
		if (soldier != null && soldier.isDelay())
		{
			BattleSoldier[] later = soldier.addSoldierDelay(soldier.unitPosition);
			if (later == null)
			{
				soldier.needDelay = true;
				soldier.limitWave = true;
				later = new BattleSoldier[] { soldier };
			}
			team.getDelayEnterUnitList().AddRange(later);
		}
		else if ((mech != null && mech.initMechForDelay()) || unit.bornTime > 0)
		{
			team.getDelayEnterUnitList().Add(unit);
		}
		else
		{
			spawnUnits(unit, team);
		}
	}

	/// <summary>
	/// A soldier entry brings its build count of soldiers, in a ring around its position.
	/// </summary>
	private void spawnUnits(BattleUnit unit, BattleTeamServlet team)
	{
		BattleSoldier soldier = unit as BattleSoldier;
		spawnUnits(unit, team, unit.unitPosition, soldier == null ? 1 : Mathf.Max(1, soldier.buildCount));
	}

	private List<BattleUnitServlet> spawnUnits(BattleUnit unit, BattleTeamServlet team, Vector3 position, int count)
	{
		List<BattleUnitServlet> units = new List<BattleUnitServlet>();
		for (int i = 0; i < count; i++)
		{
			Vector3 offset = Vector3.zero;
			if (count > 1)
			{
				offset = Quaternion.Euler(0, 360f * i / count, 0) * Vector3.forward * SOLDIER_SPACING;
			}
			units.Add(spawnUnit(unit, team, position + offset));
		}
		return units;
	}

	/// <summary>
	/// Spawns the unit's prefab with the battle servlet of its kind, sets it up and files it under
	/// its team and side.
	/// </summary>
	private BattleUnitServlet spawnUnit(BattleUnit unitT, BattleTeamServlet team, Vector3 position)
	{
		BattleMech mech = unitT as BattleMech;
		BattleBuilding building = unitT as BattleBuilding;
		GameObject prefab = ResourceManager.loadPrefab(mech != null ? mech.getMainBodyPrefab() : unitT.prefab);
		GameObject go = Game79Spawner.Spawn(prefab, position, Quaternion.Euler(unitT.unitRotation), false);
		Type type;
		if (mech != null)
		{
			type = typeof(BattleMechServlet);
		}
		else if (unitT is BattleSoldier)
		{
			type = typeof(BattleSoldierServlet);
		}
		else if (building.isObstacle)
		{
			type = typeof(BattleObstacleServlet);
		}
		else if (building.isResourceBuilding)
		{
			type = typeof(BattleResourceBuildingServlet);
		}
		else
		{
			type = typeof(BattleBuildingServlet);
		}
		BattleUnitServlet unit = go.AddComponent(type) as BattleUnitServlet;
		unit.init(unitT);
		team.addUnit(unit);
		campaignS.addUnit(unit);
		if (team == playerTeam && mech != null)
		{
			battleUI.addHeroButtons(new List<BattleMechServlet> { unit as BattleMechServlet });
		}
		return unit;
	}

	/// <summary>
	/// A shield generator's dome: shots that cross it drain the generator's shield instead.
	/// </summary>
	private void addBetaShield(BattleBuildingServlet building)
	{
		GameObject go = new GameObject("BetaShield");
		go.transform.position = building.transform.position;
		SphereCollider dome = go.AddComponent<SphereCollider>();
		dome.radius = building.getBattleBuilding().betaShieldWidth;
		dome.enabled = false;
		BetaShield shield = go.AddComponent<BetaShield>();
		shield.init(building, dome);
		betaShieldSources[shield] = building;
		campaignS.betaShieldList.Add(shield);
	}

	/// <summary>
	/// The camera looks down on the middle of the units from the south; the ground under them
	/// takes the taps that place soldiers and aim skills.
	/// </summary>
	private void setView()
	{
		Vector3 center = campaign.startPoint;
		List<BattleUnitServlet> units = new List<BattleUnitServlet>(campaignS.getAttackSideUnits());
		units.AddRange(campaignS.getDefendSideUnits());
		if (units.Count > 0)
		{
			center = Vector3.zero;
			foreach (BattleUnitServlet unit in units)
			{
				center += unit.transform.position;
			}
			center /= units.Count;
		}
		GameObject ground = new GameObject("BattleGround");
		ground.transform.position = new Vector3(center.x, 0, center.z);
		BoxCollider box = ground.AddComponent<BoxCollider>();
		box.size = new Vector3(1000, 0, 1000);
		ground.AddComponent<TapGesture>().Tapped += tapCallback;

		Transform cam = GameRoot.mainCamera.transform;
		cam.position = center + new Vector3(0, 60, -60);
		cam.LookAt(center);
		cameraPosition = cam.position;
	}
	#endregion

	#region logic frames
	/// <summary>
	/// The engine frame's time (at most LOGIC_FRAME_INTERVAL_MAX, times the game speed) is run in
	/// logic frames of LOGIC_FRAME_INTERVAL.
	/// </summary>
	void Update()
	{
		frameBattleTime = 0;
		if (status != BattleManager.BATTLE_RUN)
		{
			return;
		}
		frameTimer += Mathf.Min(Time.deltaTime, GameConstants.LOGIC_FRAME_INTERVAL_MAX) * gameSpeed;
		while (frameTimer >= GameConstants.LOGIC_FRAME_INTERVAL && status == BattleManager.BATTLE_RUN)
		{
			frameTimer -= GameConstants.LOGIC_FRAME_INTERVAL;
			frameBattleTime += GameConstants.LOGIC_FRAME_INTERVAL;
			inLogicFrame = true;
			logicFrame();
			inLogicFrame = false;
		}
	}

	private void logicFrame()
	{
		float delta = GameConstants.LOGIC_FRAME_INTERVAL;
		playOrders();
		battleTime += delta;
		letUnitsIn();
		foreach (BattleTeamServlet team in teams)
		{
			team.onBattleLogicFrame();
		}
		frameUnits.RemoveAll(u => !(u as MonoBehaviour) || !(u as MonoBehaviour).gameObject.activeSelf);
		foreach (BattleLogicFrameInterface unit in frameUnits.ToArray())
		{
			unit.onBattleLogicFrame();
		}
		if (locked != null)
		{
			lockTimer -= delta;
			if (lockTimer <= 0 || locked.isDead)
			{
				locked = null;
			}
		}
		lockCDTimer = Mathf.Max(0f, lockCDTimer - delta);
		shipCD = Mathf.Max(0f, shipCD - delta);
		frames++;
		checkResult();
	}

	/// <summary>
	/// Registered objects (projectiles, shields, drones) are stepped each frame until they are
	/// destroyed or put back in their pool.
	/// </summary>
	public void addBattleLogicFrameUnit(BattleLogicFrameInterface unit)
	{
		if (!frameUnits.Contains(unit))
		{
			frameUnits.Add(unit);
		}
	}

	/// <summary>
	/// Lets in the waiting units that are due: on their born time, or once their condition holds
	/// (a unit of the other side inside their born area, their wave reached) and their condition
	/// delay has passed.
	/// </summary>
	private void letUnitsIn()
	{
		foreach (BattleTeamServlet team in teams)
		{
			List<BattleUnit> waiting = team.getDelayEnterUnitList();
			for (int i = 0; i < waiting.Count; i++)
			{
				BattleUnit unit = waiting[i];
				if (dueToEnter(unit, team))
				{
					waiting.RemoveAt(i--);
					spawnUnits(unit, team);
				}
			}
		}
	}

	private bool dueToEnter(BattleUnit unit, BattleTeamServlet team)
	{
		float enterTime;
		if (!enterTimes.TryGetValue(unit, out enterTime))
		{
			if (!unit.limitArea && !unit.limitWave)
			{
				return battleTime >= unit.bornTime;
			}
			if (unit.limitArea && !opponentInArea(unit.bornArea, team.getTeamFaction()))
			{
				return false;
			}
			if (unit.limitWave && campaignS.clearWaves + 1 < unit.wave)
			{
				return false;
			}
			enterTime = battleTime + unit.conditionBornTime;
			enterTimes[unit] = enterTime;
		}
		return battleTime >= enterTime;
	}

	private bool opponentInArea(Rect area, UnitTeamFaction faction)
	{
		UnitTeamFaction opponent = faction == UnitTeamFaction.ATTACK ? UnitTeamFaction.DEFEND : UnitTeamFaction.ATTACK;
		foreach (BattleUnitServlet unit in getUnitOfTeamFaction(opponent))
		{
			if (unit.entered && area.Contains(unit.getPosition()))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The campaign's time limit (when it has one; a defence, which shows no time, lasts until a
	/// side falls) ends the battle; a replay ends at the length of the battle it replays.
	/// </summary>
	private void checkResult()
	{
		bool timeUp = campaign.timeLimit > 0 && battleTime >= campaign.timeLimit && campaign.campaignType != CampaignType.PVE_DEFEND;
		if (timeUp || (replay && frames >= replayTotalFrames))
		{
			status = BattleManager.BATTLE_END;
		}
		bool isWin;
		int stars;
		if (BattleResultUtil.checkOver(campaignS, status, out isWin, out stars))
		{
			endBattle(isWin, stars);
		}
		else if (status == BattleManager.BATTLE_END)
		{
			endBattle(false, 0);
		}
	}
	#endregion

	#region units
	public List<BattleUnitServlet> getUnitOfTeamFaction(UnitTeamFaction team)
	{
		return BattleTargetFindingUtil.getUnitOfTeamFaction(campaignS, team);
	}

	public List<BattleUnitServlet> getUnitsInRange(UnitTeamFaction team, Vector2 center, float range, UnitCatagory catagory, AttackType attackType)
	{
		return BattleTargetFindingUtil.getUnitsInRange(campaignS, team, center, range, catagory, attackType);
	}

	public BattleUnitServlet getTarget(TargetFindingStruct tfs, BattleUnitServlet source)
	{
		return BattleTargetFindingUtil.findTargetWithPreference(campaignS, tfs);
	}

	/// <summary>
	/// Every unit of the team within the splash range of the centre (edge to edge) is hit, the
	/// damage falling off linearly with its distance; the hit does not splash again.
	/// </summary>
	public List<BattleUnitServlet> splashDamage(Vector2 center, DamageStruct ds, UnitTeamFaction team)
	{
		List<BattleUnitServlet> units = getUnitsInRange(team, center, ds.splashRange, UnitCatagory.NONE, ds.attackType);
		foreach (BattleUnitServlet unit in units)
		{
			float distance = Vector2.Distance(center, unit.getPosition());
			DamageStruct hit = ds;
			hit.attackBasic = ds.attackBasic - ds.splashDecay * ds.attackBasic * distance / ds.splashRange;
			hit.splashRange = 0;
			unit.beAttacked(hit, new Vector3(center.x, 0, center.y));
		}
		return units;
	}

	public bool insideAlphaShield(Vector3 position, UnitTeamFaction team, out AlphaShield shield)
	{
		return BattleShieldUtil.checkInsideAlphaShield(campaignS, position, team, out shield);
	}

	public bool checkCrossBetaShield(Vector3 start, Vector3 end, UnitTeamFaction team, out BetaShield shield, out Vector3 hitPoint)
	{
		return BattleShieldUtil.checkCrossBetaShield(campaignS, start, end, team, out shield, out hitPoint);
	}

	public bool checkEnterShield(Transform objTrans, float objShift, UnitTeamFaction team, out BLFIShield shield, out Vector3 hitPoint)
	{
		return BattleShieldUtil.checkEnterShield(campaignS, objTrans, objShift, team, out shield, out hitPoint);
	}

	/// <summary>
	/// The shields of the generators that are destroyed or have no shield left go down.
	/// </summary>
	public void buildWalls()
	{
		foreach (BetaShield shield in campaignS.betaShieldList.ToArray())
		{
			BattleBuildingServlet source = betaShieldSources[shield];
			if (source.isDead || source.m_shieldCurrent <= 0)
			{
				campaignS.betaShieldList.Remove(shield);
				betaShieldSources.Remove(shield);
				Destroy(shield.gameObject);
			}
		}
	}

	/// <summary>
	/// A dead unit: the command centre's fall counts for the score, a shield generator's shield
	/// goes down, a soldier of the player frees a place.
	/// </summary>
	public void onUnitDead(BattleUnitServlet unit)
	{
		if (unit.unitServlet is CommandCenter)
		{
			ccDestroyed = true;
		}
		if (unit is BattleBuildingServlet && (unit as BattleBuildingServlet).shieldCenter != null)
		{
			buildWalls();
		}
		if (playerSoldiers.Remove(unit))
		{
			refreshSoldierCount();
		}
		if (locked == unit)
		{
			locked = null;
		}
	}

	/// <summary>
	/// A unit whose wreck has gone leaves its team and the scene.
	/// </summary>
	public void destroyUnit(BattleUnitServlet unit)
	{
		unit.getTeam().removeUnit(unit);
		Game79Spawner.Destroy(unit.gameObject, false);
	}

	/// <summary>
	/// Destroys every unit of the player's opponent, those still to come too.
	/// </summary>
	public void cheatWinKill()
	{
		UnitTeamFaction opponent = playerFaction == UnitTeamFaction.ATTACK ? UnitTeamFaction.DEFEND : UnitTeamFaction.ATTACK;
		foreach (BattleTeamServlet team in teams)
		{
			if (team.getTeamFaction() == opponent)
			{
				team.getDelayEnterUnitList().Clear();
			}
		}
		foreach (BattleUnitServlet unit in getUnitOfTeamFaction(opponent))
		{
			unit.killUnit();
		}
	}

	/// <summary>
	/// A fallen resource building counts too (its wreck is gone, what was taken of it is not).
	/// </summary>
	private float sumResource(bool taken, bool crystal)
	{
		float sum = 0;
		foreach (BattleBuildingServlet building in campaignS.m_buildingList)
		{
			BattleResourceBuildingServlet res = building as BattleResourceBuildingServlet;
			if ((object)res != null)
			{
				if (crystal)
				{
					sum += taken ? res.resourceCrystalTaken : res.resourceCrystalCurr;
				}
				else
				{
					sum += taken ? res.resourceGasTaken : res.resourceGasCurr;
				}
			}
		}
		return sum;
	}
	#endregion

	#region orders
	/// <summary>
	/// The next tap places soldiers of this kind.
	/// </summary>
	public void clickBuildSoldier(BattleSoldier soldier)
	{
		cancelBattleOrder();
		ctrlStatus = BattleCtrlStatus.BUILD_SOLDIER;
		orderSoldier = soldier;
	}

	/// <summary>
	/// The next tap aims the mech's skill, within the skill's scope (shown around the mech).
	/// </summary>
	public void clickCastSkill(BattleMechServlet mech)
	{
		cancelBattleOrder();
		if (!canControl || !mech.skillReady() || string.IsNullOrEmpty(mech.getAttrAttack().getSkillAttr("damage")))
		{
			return;
		}
		ctrlStatus = BattleCtrlStatus.CAST_SKILL;
		orderMech = mech;
		mech.showRangeIndicator(skillValue(mech.getAttrAttack(), "scope"));
	}

	/// <summary>
	/// The next tap aims the ship skill; ship skills share one cooldown.
	/// </summary>
	public void clickCastBattleshipSkill(BattleShipSkill skill)
	{
		cancelBattleOrder();
		if (!canControl || shipCD > 0 || skill.times <= 0)
		{
			return;
		}
		ctrlStatus = BattleCtrlStatus.CAST_SHIP_SKILL;
		orderShipSkill = skill;
	}

	public void cancelBattleOrder()
	{
		if (orderMech != null)
		{
			orderMech.hideRangeIndicator();
		}
		ctrlStatus = BattleCtrlStatus.NONE;
		orderSoldier = null;
		orderMech = null;
		orderShipSkill = null;
	}

	/// <summary>
	/// A tap on the ground or on a unit completes the order the HUD started: soldiers are placed
	/// near a mech of the player (within BUY_SOLDIER_RANGE) when the money and the soldier limit
	/// allow, a mech skill lands within its scope, a ship skill anywhere. Without an order a tap on
	/// an enemy locks the player's units on it, when the lock is ready. The order is played at the
	/// start of the next logic frame.
	/// </summary>
	public void tapCallback(object sender, EventArgs e)
	{
		if (!canControl || status != BattleManager.BATTLE_RUN)
		{
			return;
		}
		Gesture gesture = sender as Gesture;
		ITouchHit hit;
		gesture.GetTargetHitResult(out hit);
		Vector3 point = (hit as ITouchHit3D).Point;
		point.y = 0;
		Vector2 point2 = new Vector2(point.x, point.z);
		BattleOrder bo = new BattleOrder();
		if (ctrlStatus == BattleCtrlStatus.BUILD_SOLDIER)
		{
			bo.type = BattleOrder.TYPE_BUY_SOLDIER;
			int count = Mathf.Max(1, orderSoldier.buildCount);
			if (money < orderSoldier.buildPrice || (campaign.buildSoldierLimit > 0 && playerSoldiers.Count + count > campaign.buildSoldierLimit) || !nearPlayerMech(point2, bo))
			{
				return;
			}
			orders.Add(BattleOrderReplay.generateBOReplayBuySoldier(point, orderSoldier, count, frames));
			endOrder();
		}
		else if (ctrlStatus == BattleCtrlStatus.CAST_SKILL)
		{
			bo.type = BattleOrder.TYPE_CAST_SKILL;
			bo.skillProcesser = new ProcesserBase();
			bo.skillProcesser.selectScope = skillValue(orderMech.getAttrAttack(), "scope");
			if (!BattleTargetFindingUtil.boTargetInRange(point2, bo, orderMech))
			{
				return;
			}
			orders.Add(BattleOrderReplay.generateBOReplayMechSkill(point.x, point.y, point.z, orderMech, frames));
			endOrder();
		}
		else if (ctrlStatus == BattleCtrlStatus.CAST_SHIP_SKILL)
		{
			BattleOrderReplay order = BattleOrderReplay.generateBOReplayBase(point.x, point.y, point.z, frames);
			order.type = BattleOrder.TYPE_CAST_SHIP_SKILL;
			order.shipSkillName = orderShipSkill.skillLabel;
			orders.Add(order);
			endOrder();
		}
		else
		{
			BattleUnitServlet unit = null;
			for (Transform t = gesture.transform; t != null && unit == null; t = t.parent)
			{
				unit = t.GetComponent<BattleUnitServlet>();
			}
			if (unit != null && !unit.isDead && lockCDTimer <= 0 && unit.getTeamFaction() != playerFaction && unit.getTeamFaction() != UnitTeamFaction.NEUTRAL)
			{
				orders.Add(BattleOrderReplay.generateBOReplayLockTarget(unit.transform.position, unit, frames));
			}
		}
	}

	private bool nearPlayerMech(Vector2 point, BattleOrder bo)
	{
		if (playerTeam != null)
		{
			foreach (BattleUnitServlet unit in playerTeam.getUnitList())
			{
				BattleMechServlet mech = unit as BattleMechServlet;
				if (mech != null && BattleTargetFindingUtil.boTargetInRange(point, bo, mech))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The order is given: its button is released (a hero button waits for the next full energy).
	/// </summary>
	private void endOrder()
	{
		if (battleUI.bob != null)
		{
			HeroButton hero = battleUI.bob as HeroButton;
			if (hero != null)
			{
				hero.finish();
			}
			else
			{
				battleUI.bob.cancel();
			}
			battleUI.bob = null;
		}
		cancelBattleOrder();
	}

	/// <summary>
	/// Plays the orders of this frame (in a fight every order given, in a replay those recorded
	/// for it) and records them with the frame.
	/// </summary>
	private void playOrders()
	{
		while (orders.Count > 0 && (!replay || orders[0].frame <= frames))
		{
			BattleOrderReplay bo = orders[0];
			orders.RemoveAt(0);
			bo.frame = frames;
			bo.played = true;
			playedOrders.Add(bo);
			Vector3 position = new Vector3(bo.positionX, bo.positionY, bo.positionZ);
			if (bo.type == BattleOrder.TYPE_BUY_SOLDIER)
			{
				buildSoldiers(bo, position);
			}
			else if (bo.type == BattleOrder.TYPE_CAST_SKILL)
			{
				foreach (BattleUnitServlet unit in playerTeam.getUnitList())
				{
					BattleMechServlet mech = unit as BattleMechServlet;
					if (mech != null && mech.getMechId() == bo.mechID && mech.skillReady())
					{
						castSkill(mech, position);
					}
				}
			}
			else if (bo.type == BattleOrder.TYPE_LOCK_TARGET)
			{
				locked = BattleTargetFindingUtil.findTargetWithPreference(campaignS, bo.tfs);
				lockTimer = GameConstants.FOCUS_TARGET_DURATION;
				lockCDTimer = GameConstants.FOCUS_TARGET_COOLDOWN;
			}
			else if (bo.type == BattleOrder.TYPE_CAST_SHIP_SKILL)
			{
				foreach (BattleShipSkill skill in playerTeam.m_teamT.battleShipSkillList)
				{
					if (skill.skillLabel == bo.shipSkillName && skill.times > 0)
					{
						castShipSkill(skill, position);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// The soldiers are bought with the battle's money and join the player's team where the tap
	/// placed them.
	/// </summary>
	private void buildSoldiers(BattleOrderReplay bo, Vector3 position)
	{
		BattleSoldier soldier = soldierChoices.Find(s => s.prefab == bo.soldierPrefab && s.teamLabel == bo.soldierTeam);
		money -= soldier.buildPrice;
		foreach (BattleUnitServlet unit in spawnUnits(soldier, playerTeam, position, bo.soldierCount))
		{
			(unit as BattleSoldierServlet).needPlayBuyAudio = true;
			playerSoldiers.Add(unit);
		}
		refreshSoldierCount();
	}

	private void refreshSoldierCount()
	{
		if (canBuildSoldier)
		{
			battleUI.refreshForSoldierLimit(playerSoldiers.Count, campaign.buildSoldierLimit);
		}
	}

	/// <summary>
	/// A mech's skill (its attack's skill setting: "damage", "range", "scope") spends the mech's
	/// energy and strikes the enemies within range of the point with the skill's damage, falling
	/// off as the mech's splash does.
	/// </summary>
	private void castSkill(BattleMechServlet mech, Vector3 position)
	{
		UnitAttributeAttack attack = mech.getAttrAttack();
		mech.m_mpCurrent = 0;
		mech.castSkillEffect();
		DamageStruct ds = new DamageStruct();
		ds.initByAttrAttack(attack, mech.effectList);
		ds.attackBasic = BattleEffectUtil.getEffectedAttackBasic(skillValue(attack, "damage"), mech.effectList);
		ds.splashRange = skillValue(attack, "range");
		splashDamage(new Vector2(position.x, position.z), ds, mech.getOppositeTeamFaction());
	}

	private static float skillValue(UnitAttributeAttack attack, string name)
	{
		return float.Parse(attack.getSkillAttr(name), System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A ship skill (its setting: "damage" or, for the treatment of type 2, "heal", with "range"
	/// and "cd") strikes the enemies around the point or heals the player's units there; it uses
	/// one of its times and starts the ship skills' cooldown.
	/// </summary>
	private void castShipSkill(BattleShipSkill skill, Vector3 position)
	{
		Vector2 center = new Vector2(position.x, position.z);
		float range = shipSkillValue(skill, "range");
		if (skill.type == 2)
		{
			foreach (BattleUnitServlet unit in getUnitsInRange(playerFaction, center, range, UnitCatagory.NONE, AttackType.BOTH))
			{
				unit.beHealed(shipSkillValue(skill, "heal"), 0, 0, true);
			}
		}
		else
		{
			DamageStruct ds = new DamageStruct();
			ds.easyInit(shipSkillValue(skill, "damage"));
			ds.splashRange = range;
			splashDamage(center, ds, playerFaction == UnitTeamFaction.ATTACK ? UnitTeamFaction.DEFEND : UnitTeamFaction.ATTACK);
		}
		skill.times--;
		skill.cd = shipSkillValue(skill, "cd");
		shipCD = skill.cd;
		shipMaxCD = skill.cd;
		shakeCamera(0.5f);
	}

	private static float shipSkillValue(BattleShipSkill skill, string name)
	{
		return float.Parse(skill.getSkillAttr(name), System.Globalization.CultureInfo.InvariantCulture);
	}
	#endregion

	#region speed and end
	/// <summary>
	/// 0 pauses the battle (and the skill cast effects), 1 is the normal speed, 3 the fast one.
	/// </summary>
	public void changeGameSpeed(int speed)
	{
		gameSpeed = speed;
		pauseSkillCast = speed == 0;
	}

	/// <summary>
	/// Leaving a fight before its end loses it; leaving a replay goes back to the base.
	/// </summary>
	public void clickMidExitBattle()
	{
		changeGameSpeed(1);
		if (replay)
		{
			GameRoot.loadScene(GameConstants.MANOR_SCENE_NAME, ChangeSceneAction.MANAGE_MANOR);
		}
		else if (status == BattleManager.BATTLE_RUN)
		{
			endBattle(false, 0);
		}
	}

	/// <summary>
	/// The battle is over: its record (result, stars, the orders with their frames) is kept for a
	/// replay, and after a moment it is reported; the result screen shows the stars and the loot
	/// the report brings. A replay shows its result without a report.
	/// </summary>
	private void endBattle(bool isWin, int stars)
	{
		status = isWin ? BattleManager.BATTLE_WIN : BattleManager.BATTLE_LOSE;
		battleRank = stars;
		cancelBattleOrder();
		locked = null;
		battleUI.hideMenuBtn();
		IGameManager gm = GameManager.getInstance();
		CampaignRecord record = new CampaignRecord();
		record.result = isWin ? 1 : 2;
		record.campaignRank = stars;
		record.clearWaves = campaignS.clearWaves;
		record.campaign = campaign;
		record.battleOrderXml = gm.genJsonStringFromBOReplayList(playedOrders, frames);
		if (!replay)
		{
			gm.campaignRecord = record;
		}
		StartCoroutine(showResult(record));
	}

	private IEnumerator showResult(CampaignRecord record)
	{
		yield return new WaitForSeconds(GameConstants.BATTLE_RESULT_DELAY_TIME);
		if (replay)
		{
			showResultPanel(new LootResult());
			yield break;
		}
		IGameManager gm = GameManager.getInstance();
		switch (campaign.campaignType)
		{
		case CampaignType.PVP_PLUNDER:
			gm.reportSiegeCampaignResult(record, reportCallback);
			break;
		case CampaignType.PVP_DUEL_TOWER:
			gm.reportDTCampaignResult(record, reportCallback);
			break;
		case CampaignType.PVP_YUANZHEN:
			gm.reportYuanZhengCampaignResult(record, reportCallback);
			break;
		case CampaignType.SOLAR_WAR:
			gm.reportSolarWarCampaignResult(record, reportCallback);
			break;
		case CampaignType.PLANET_REBEL:
			gm.reportRebelPlanetCampaignResult(record, reportCallback);
			break;
		case CampaignType.CARGO_SHIP:
			gm.reportCargoShipCampaignResult(record, reportCallback);
			break;
		default:
			gm.reportCampaignResult(record, reportCallback);
			break;
		}
	}

	/// <summary>
	/// The report answers the loot, the player as it is after it and the battle's record as the
	/// server keeps it (which a replay then plays).
	/// </summary>
	private void reportCallback(Result res)
	{
		LootResult loot = new LootResult();
		foreach (object o in res.objects)
		{
			if (o is LootResult)
			{
				loot = o as LootResult;
			}
			else if (o is Player)
			{
				DataStore.currentPlayer = o as Player;
			}
			else if (o is CampaignRecord)
			{
				GameManager.getInstance().campaignRecord = o as CampaignRecord;
			}
		}
		showResultPanel(loot);
	}

	/// <summary>
	/// A zerg attack's result tells the waves destroyed; another's whether it was won, and its stars.
	/// </summary>
	private void showResultPanel(LootResult loot)
	{
		if (campaign.isZergAtk())
		{
			BattleResultUtil.showResultZergAtk(campaignS.clearWaves, loot, campaignS.maxWaves);
		}
		else
		{
			BattleResultUtil.showResultPanel(status == BattleManager.BATTLE_WIN, loot, battleRank);
		}
		status = BattleManager.BATTLE_SHOW_RESULT;
	}
	#endregion

	#region view
	public void shakeCamera(float strength)
	{
		shake = Mathf.Max(shake, strength);
	}

	/// <summary>
	/// A cast skill shakes the view a little.
	/// </summary>
	public void castSkillEffect()
	{
		shakeCamera(0.2f);
	}

	/// <summary>
	/// The view shakes up and down, fading within a second per unit of strength.
	/// </summary>
	void LateUpdate()
	{
		if (shake > 0)
		{
			shake = Mathf.Max(0f, shake - Time.deltaTime);
			GameRoot.mainCamera.transform.position = cameraPosition + Vector3.up * (shake * Mathf.Sin(Time.time * 60f));
		}
	}

	/// <summary>
	/// Leaving the battle scene takes the battle's overlays (bars, tags) with it.
	/// </summary>
	void OnDestroy()
	{
		if (BattleManager.getInstance() == this)
		{
			BattleManager.setInstance(null);
		}
		pauseSkillCast = false;
		GameRoot.DestroyChildren(GameRoot.screen);
	}
	#endregion
}
