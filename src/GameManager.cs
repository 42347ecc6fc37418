using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using LitJson;
using Mono.Xml;
using UnityEngine;

/// <summary>
/// The game-wide state and flow (IGameManager): entering the game after initData, the server
/// clock, the listen loop that brings chat and notices, the notices themselves, logging out and in
/// again, the campaign the player last looked at, and the start of each kind of battle with its
/// report. It lives on GameRoot's object.
/// </summary>
public class GameManager : MonoBehaviour, IGameManager
{
	private static GameManager instance;

	public static IGameManager getInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public int lastOpenCampaignBlock { get; set; } = -1;
	public string lastOpenCampaignLabel { get; set; } = string.Empty;
	public int lastDifficuty { get; set; }
	public CampaignRecord campaignRecord { get; set; }
	public string defPlayerIDDuelTower { get; set; }
	public Player defendPlayerSiege { get; set; }
	public Vector3 siegeStartPoint { get; set; }
	public string defPlayerIDSiege { get; set; }
	public string revengeCpgRecordID { get; set; }
	public string yuanZhengOrder { get; set; }
	public string rebelPlanetLabel { get; set; }
	public string cargoId { get; set; }
	public float listenDelta { get; set; }
	public bool firstListen { get; set; } = true;
	public List<ChatMessage> msgList { get; set; } = new List<ChatMessage>();
	public bool isFirstRep { get; set; }
	public GameRoot.VVF manorChangeFunc { get; set; }
	public ViewModeManorManager.ViewModeManorStatus vmManorStatus { get; set; }
	public double serverTime { get; set; }
	public double goldBoxTime { get; set; }
	public double listenTime { get; set; }
	public double viewMsgTime { get; set; }
	public bool waitListenCB { get; set; }
	public List<GameRoot.VVF> listenCallback { get; set; } = new List<GameRoot.VVF>();
	public List<SecurityElement> notifyItemList { get; set; } = new List<SecurityElement>();

	/// <summary>
	/// The campaign of the battle being started or fought.
	/// </summary>
	public Campaign currentCampaign;
	/// <summary>
	/// The orders of the battle being replayed, and its length in logic frames.
	/// </summary>
	public List<BattleOrderReplay> replayOrders;
	public int replayTotalFrames;

	private bool inGame;

	void Update()
	{
		serverTime += RealTime.deltaTime * 1000.0;
		if (!inGame || DataStore.currentPlayer == null)
			return;
		listenDelta -= RealTime.deltaTime;
		if (listenDelta <= 0 && !waitListenCB)
		{
			waitListenCB = true;
			PlayerAction.listen(((long)listenTime).ToString(), listenCB);
		}
		if (!GameRoot.loadingScene && notifyItemList.Count > 0)
			processNotify();
	}

	/// <summary>
	/// New chat messages go to msgList (the newest time is where the next listen goes on from), and
	/// every registered listen callback runs.
	/// </summary>
	private void listenCB(Result r)
	{
		waitListenCB = false;
		firstListen = false;
		listenDelta = DataStore.gameConfiguration.gameListenInterval;
		if (r.objects != null)
		{
			foreach (object o in r.objects)
			{
				ChatMessage msg = o as ChatMessage;
				if (msg == null || msgList.Contains(msg))
					continue;
				msgList.Add(msg);
				if (msg.createTime > listenTime)
					listenTime = msg.createTime;
				if (msg.type != 0 && ManorManager.getInstance() != null)
					ManorManager.getInstance().addAnnounce(msg);
			}
		}
		foreach (GameRoot.VVF cb in listenCallback.ToArray())
			cb();
	}

	/// <summary>
	/// A new account has no player yet: the login screen shows the create-commander form.
	/// Otherwise the player is kept and the game entered.
	/// </summary>
	public void initDataCB(Result r)
	{
		if (r.objects == null || r.objects.Length == 0)
		{
			LoginUI login = UnityEngine.Object.FindObjectOfType<LoginUI>();
			login.createPlayerUI();
			return;
		}
		// LoginUI.createPlayerCB keeps the commander it has just created: after the intro CG, its
		// first entry is the landing movie.
		bool created = DataStore.currentPlayer != null && LoginManager.cgPlayed;
		DataStore.currentPlayer = r.objects[0] as Player;
		serverTime = r.getSystemTime();
		enterGame(created ? ChangeSceneAction.VIEW_MOVIE : ChangeSceneAction.MANAGE_MANOR);
	}

	public void enterGame()
	{
		enterGame(ChangeSceneAction.MANAGE_MANOR);
	}

	private void enterGame(ChangeSceneAction action)
	{
		inGame = true;
		listenDelta = 0;
		GameRoot.loadScene(GameConstants.MANOR_SCENE_NAME, action);
	}

	/// <summary>
	/// The session has expired: log in again with the same account, then reload the player.
	/// </summary>
	public void relogin()
	{
		HttpCommand.getInstance().loginRequest(PlayerPrefs.GetString(LoginUI.UN_FLAG), PlayerPrefs.GetString(LoginUI.PW_FLAG), reloginCB, onLogout);
	}

	public void reloginCB(Result r)
	{
		PlayerAction.initData(fcb);
	}

	/// <summary>
	/// Nothing follows a relogin: the current screen stays as it is.
	/// </summary>
	public void fcb()
	{
	}

	/// <summary>
	/// Takes the reloaded player without leaving the current screen.
	/// </summary>
	private void fcb(Result r)
	{
		if (r.objects != null && r.objects.Length > 0)
			DataStore.currentPlayer = r.objects[0] as Player;
	}

	/// <summary>
	/// Back to the login screen: the session's state is dropped.
	/// </summary>
	public void onLogout()
	{
		inGame = false;
		DataStore.currentPlayer = null;
		DataParse.clear();
		msgList.Clear();
		listenCallback.Clear();
		clearNotifyList();
		listenTime = 0;
		firstListen = true;
		ManorManager.destroyInstance();
		GameRoot.clearUI();
		Application.LoadLevel("Login");
		LoginUI login = UIUtil.createComponentUI("LoginUI") as LoginUI;
		login.Custom();
	}

	// ---- notices ----

	/// <summary>
	/// Notices are XML elements; they wait in notifyItemList until processNotify shows them (at
	/// once when forced).
	/// </summary>
	public void pushNotice(string[] noticeList, bool forceProcess = false)
	{
		foreach (string notice in noticeList)
		{
			SecurityParser parser = new SecurityParser();
			parser.LoadXml(notice);
			notifyItemList.Add(parser.ToXml());
		}
		if (forceProcess)
			processNotify();
	}

	/// <summary>
	/// A finished building job goes to the base; a level-up opens the level-up pane; an announcement
	/// goes to the chat.
	/// </summary>
	public void processNotify()
	{
		List<SecurityElement> items = new List<SecurityElement>(notifyItemList);
		notifyItemList.Clear();
		foreach (SecurityElement item in items)
		{
			switch (item.Tag)
			{
			case "WORK_COMPLETE":
				if (ManorManager.getInstance() != null)
					ManorManager.getInstance().workComplete(double.Parse(item.Attribute("buildingId")), int.Parse(item.Attribute("exp")), (BuildingStatus)int.Parse(item.Attribute("status")));
				break;
			case "PLAYER_LEVEL_UP":
				LevelUpPane.createUI(int.Parse(item.Attribute("level")));
				break;
			case "ANNOUNCE":
				ChatMessage msg = new ChatMessage();
				msg.type = 1;
				msg.talk = item.Attribute("talk");
				msg.createTime = serverTime;
				msgList.Add(msg);
				break;
			}
		}
	}

	public void clearNotifyList()
	{
		notifyItemList.Clear();
	}

	/// <summary>
	/// The main button panel shows a hint when any of the player's hint bits is set or a research
	/// building stands idle.
	/// </summary>
	public bool getMainWidgetHint()
	{
		Player p = DataStore.currentPlayer;
		return p != null && (p.hints != 0 || haveIdleTechBuilding());
	}

	public bool haveIdleTechBuilding()
	{
		Player p = DataStore.currentPlayer;
		if (p == null || p.manor == null || p.manor.buildings == null)
			return false;
		foreach (Building b in p.manor.buildings)
			if (b.techList != null && b.techList.Length > 0 && b.getBuildingStatus() == BuildingStatus.NORMAL)
				return true;
		return false;
	}

	public void viewRechargeInfoCallBack(Result res)
	{
		takePlayer(res);
	}

	public void viewVipCallBack(Result res)
	{
		takePlayer(res);
	}

	private static void takePlayer(Result res)
	{
		if (res.objects != null && res.objects.Length > 0 && res.objects[0] is Player)
			DataStore.currentPlayer = res.objects[0] as Player;
	}

	// ---- scenes ----

	/// <summary>
	/// Builds the player's base once the manor scene is loaded, then runs what a returning screen
	/// asked for (manorChangeFunc).
	/// </summary>
	public IEnumerator iEnumCreateManor(ILoadingManager lm)
	{
		ManorManager.destroyInstance();
		yield return null;
		ManorManager.createInstance();
		ManorManager.getInstance().init();
		yield return null;
		if (manorChangeFunc != null)
		{
			GameRoot.VVF f = manorChangeFunc;
			manorChangeFunc = null;
			f();
		}
	}

	// ---- battles ----

	/// <summary>
	/// Whether the battle being started is a replay of a fought one.
	/// </summary>
	public bool replaying;

	private void startBattle(Result res, ChangeSceneAction action)
	{
		currentCampaign = res.objects[0] as Campaign;
		GameRoot.loadScene(currentCampaign.sceneName, action);
	}

	/// <summary>
	/// Puts the battle manager (the hot-loaded DynBattleManager) in place; it reads the campaign
	/// (currentCampaign) and for a replay the orders (replaying, replayOrders, replayTotalFrames)
	/// from here, runs the battle to its end, reports it and keeps its record in campaignRecord.
	/// </summary>
	private IEnumerator createBattle()
	{
		GameObject go = new GameObject("BattleManager");
		BattleManager.setInstance(go.AddComponent(AssetManager.findType("DynBattleManager")) as IBattleManager);
		yield return null;
	}

	public IEnumerator iEnumSectorBattle(ILoadingManager lm, bool isReplay = false)
	{
		replaying = isReplay;
		yield return createBattle();
	}

	public IEnumerator iEnumStartReplayBattle(ILoadingManager lm)
	{
		yield return iEnumSectorBattle(lm, true);
	}

	/// <summary>
	/// A battle on another player's base (siege, revenge, rebel planet).
	/// </summary>
	public IEnumerator sbcb(ILoadingManager lm)
	{
		yield return iEnumSectorBattle(lm, false);
	}

	/// <summary>
	/// Shows the base of the player to attack or visit (defendPlayerSiege) in the view mode. Its ground
	/// (SceneBackground, which takes the taps that choose where to land) belongs to the manor scene; a
	/// blank scene has none, so one is laid under the middle of the base.
	/// </summary>
	public IEnumerator iEnumCreateVMManor(ILoadingManager lm)
	{
		ManorManager.destroyInstance();
		yield return null;
		if (UnityEngine.Object.FindObjectOfType<SceneBackground>() == null)
		{
			SceneBackground.layGround(defendPlayerSiege.manor);
		}
		ViewModeManorManager.createInstance();
		ViewModeManorManager.getInstance().init(defendPlayerSiege);
	}

	public void startPVEBattle(string _cpgLabel, string _mechIDS, string _soldierCons, string _commandShipID, int difficlty)
	{
		lastDifficuty = difficlty;
		CampaignAction.casCampaign(_cpgLabel, _mechIDS, _soldierCons, _commandShipID, difficlty.ToString(), casCampaignCallback);
	}

	public void casCampaignCallback(Result res)
	{
		startBattle(res, ChangeSceneAction.SECTOR_BATTLE);
	}

	public void startDuelTowerBattle(string _defendId, string _mechIDS, string _commandShipID, string _superMechID, string _seat)
	{
		defPlayerIDDuelTower = _defendId;
		DuelTowerDataAction.casDTCampaign(_mechIDS, _defendId, _commandShipID, _superMechID, _seat, casCampaignCallback);
	}

	public void startSiegeBattle(string _mechIDS, string _commandShipID, string _soldierCons, Vector3 startPoint)
	{
		siegeStartPoint = startPoint;
		PlayerAction.casPlunderCampaign(_mechIDS, _soldierCons, _commandShipID, defPlayerIDSiege, casSiegeCampaignCallback);
	}

	public void startRevengeBattle(string _mechIDS, string _commandShipID, string _soldierCons, Vector3 startPoint)
	{
		siegeStartPoint = startPoint;
		PlayerAction.revenge(_mechIDS, _soldierCons, _commandShipID, revengeCpgRecordID, defPlayerIDSiege, casSiegeCampaignCallback);
	}

	/// <summary>
	/// After a rebel planet's battle the star map opens again.
	/// </summary>
	public void startRebelPlanetBattle(string _mechIDS, string _commandShipID, string _soldierCons, Vector3 startPoint)
	{
		siegeStartPoint = startPoint;
		manorChangeFunc = ManorManager.deleMCFOpenUniverse;
		StarWarAction.startPlanetRebelCampaign(rebelPlanetLabel, _mechIDS, _commandShipID, string.Empty, _soldierCons, casSiegeCampaignCallback);
	}

	/// <summary>
	/// A battle on a base starts where the player chose to land.
	/// </summary>
	public void casSiegeCampaignCallback(Result res)
	{
		Campaign campaign = res.objects[0] as Campaign;
		campaign.startPointX = siegeStartPoint.x;
		campaign.startPointY = siegeStartPoint.y;
		campaign.startPointZ = siegeStartPoint.z;
		startBattle(res, ChangeSceneAction.MANOR_BATTLE);
	}

	/// <summary>
	/// After an expedition battle its map opens again.
	/// </summary>
	public void startYuanZhengBattle(string _mechIDS, string _commandShipID, string order)
	{
		yuanZhengOrder = order;
		manorChangeFunc = YuanZhengMapUI.deleMCFgotoYuanZhengUI;
		BurningExpeditionAction.challengeOpponent(_mechIDS, _commandShipID, order, casYuanZhengCallback);
	}

	public void casYuanZhengCallback(Result res)
	{
		startBattle(res, ChangeSceneAction.SECTOR_BATTLE);
	}

	public void startIndividualSolarBattle(string solarId, string _mechIDS, string _commandShipID, string _superMechID, string fromSolarId)
	{
		StarWarAction.startIndividualSolarCampaign(solarId, _mechIDS, _commandShipID, _superMechID, fromSolarId, casCampaignCallback);
	}

	public void startCargoShipBattle(string cargoId, string mechIds, string commandShipId, string superMechId)
	{
		this.cargoId = cargoId;
		StarWarAction.startRobCargoShipCampaign(cargoId, mechIds, commandShipId, superMechId, casCampaignCallback);
	}

	private void viewManor(Result res, ViewModeManorManager.ViewModeManorStatus status)
	{
		defendPlayerSiege = res.objects[0] as Player;
		defPlayerIDSiege = defendPlayerSiege.getStringId();
		vmManorStatus = status;
		GameRoot.loadScene(GameConstants.MANOR_SCENE_NAME, ChangeSceneAction.VIEW_MODE_MANOR);
	}

	public void viewSiegeTargetCallBack(Result res)
	{
		viewManor(res, ViewModeManorManager.ViewModeManorStatus.SIEGE);
	}

	public void viewRevengeTargetCallBack(Result res)
	{
		viewManor(res, ViewModeManorManager.ViewModeManorStatus.REVENGE);
	}

	public void viewOtherPlayerCallback(Result res)
	{
		viewManor(res, ViewModeManorManager.ViewModeManorStatus.VIEW);
	}

	public void viewRebelPlanet(Result res)
	{
		viewManor(res, ViewModeManorManager.ViewModeManorStatus.PLANET_REBEL);
	}

	/// <summary>
	/// A fought battle's record (CampaignRecord, with its orders in battleOrderXml) is replayed.
	/// </summary>
	public void repCampaignCallback(Result res)
	{
		campaignRecord = res.objects[0] as CampaignRecord;
		doReplayBattle();
	}

	public void doReplayBattle()
	{
		currentCampaign = campaignRecord.campaign;
		int totalFrames;
		replayOrders = genBOReplayListFromJsonString(campaignRecord.battleOrderXml, out totalFrames);
		replayTotalFrames = totalFrames;
		GameRoot.loadScene(currentCampaign.sceneName, ChangeSceneAction.REPLAY_BATTLE);
	}

	/// <summary>
	/// The battle's result as the server takes it (cpgResult), a JSON object: "result" 1 won or 2
	/// lost; "rank" the stars, 1 to 3 when won, 0 when lost; "robbedGas" and "robbedCrystal" what
	/// was taken (0 in a campaign); "battleOrder" the battle's replay, the JSON string of
	/// genJsonStringFromBOReplayList, which the server keeps as the record's battleOrderXml;
	/// "startPointX/Y/Z" where the player's mechs landed (a battle on a base), for the replay.
	/// </summary>
	private static string cpgResult(CampaignRecord r)
	{
		JsonData d = new JsonData();
		d["result"] = r.result;
		d["rank"] = r.campaignRank;
		d["robbedGas"] = r.robbedGas;
		d["robbedCrystal"] = r.robbedCrystal;
		d["battleOrder"] = r.battleOrderXml ?? string.Empty;
		d["startPointX"] = (double)r.campaign.startPointX;
		d["startPointY"] = (double)r.campaign.startPointY;
		d["startPointZ"] = (double)r.campaign.startPointZ;
		return d.ToJson();
	}

	/// <summary>
	/// The hp left to the mechs of one side at the battle's end, as a JSON object by mech id:
	/// {"id": {"restHp": hp}}, 0 for a fallen one.
	/// </summary>
	private static string restHpJson(List<BattleUnitServlet> units)
	{
		JsonData d = new JsonData();
		d.SetJsonType(JsonType.Object);
		foreach (BattleUnitServlet unit in units)
		{
			BattleMech mech = unit.getUnit() as BattleMech;
			if (mech == null)
				continue;
			JsonData hp = new JsonData();
			hp["restHp"] = (double)(unit.isDead ? 0f : Mathf.Max(0f, unit.m_hpCurrent));
			d[((long)mech.mechId).ToString()] = hp;
		}
		return d.ToJson();
	}

	/// <summary>
	/// What was taken of each resource building of the base, as a JSON object by building id:
	/// {"id": amount}.
	/// </summary>
	private static string resourceInfoJson(CampaignServlet campaignS)
	{
		JsonData d = new JsonData();
		d.SetJsonType(JsonType.Object);
		foreach (BattleBuildingServlet building in campaignS.m_buildingList)
		{
			BattleResourceBuildingServlet res = building as BattleResourceBuildingServlet;
			if ((object)res != null)
				d[res.getStringID()] = res.getResourceTakenAmount();
		}
		return d.ToJson();
	}

	/// <summary>
	/// The player's battleship skills as the battle left them, as a JSON object by skill type:
	/// {"type": times left}.
	/// </summary>
	private static string shipSkillJson(Campaign campaign)
	{
		JsonData d = new JsonData();
		d.SetJsonType(JsonType.Object);
		foreach (BattleTeam team in campaign.battleTeamList)
		{
			if (team.staticFlag || team.battleShipSkillList == null)
				continue;
			foreach (BattleShipSkill skill in team.battleShipSkillList)
				d[skill.type.ToString()] = skill.times;
		}
		return d.ToJson();
	}

	/// <summary>
	/// A zerg attack of the alliance reports the waves it destroyed and the battleship skills left.
	/// </summary>
	public void reportCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null)
	{
		if (currentCampaign.isZergAtk())
		{
			AllianceAction.reportAllianceZergAtkCampaignResult(currentCampaign.label, cRecord.clearWaves, shipSkillJson(cRecord.campaign), successCallback);
			return;
		}
		CampaignAction.reportCampaignResult(currentCampaign.label, cpgResult(cRecord), lastDifficuty.ToString(), null, successCallback, failCallback);
	}

	public void reportDTCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null)
	{
		DuelTowerDataAction.reportCampaignResult(defPlayerIDDuelTower, cpgResult(cRecord), successCallback, failCallback);
	}

	/// <summary>
	/// A plunder (or revenge) reports what the player took of the resources of the opponent's base,
	/// in all and building by building, and the battleship skills left.
	/// </summary>
	public void reportSiegeCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null)
	{
		cRecord.robbedGas = (int)BattleManager.getInstance().resPlayerCurrGas;
		cRecord.robbedCrystal = (int)BattleManager.getInstance().resPlayerCurrCrystal;
		cRecord.resourceInfoString = resourceInfoJson(BattleManager.getInstance().guideGetCampaignS());
		cRecord.bbsInfo = shipSkillJson(cRecord.campaign);
		PlayerAction.reportPlunderCampaignResult(defPlayerIDSiege, cpgResult(cRecord), cRecord.battleOrderXml, cRecord.resourceInfoString, cRecord.bbsInfo, successCallback, failCallback);
	}

	/// <summary>
	/// An expedition battle reports the hp left to the player's mechs (mechInfos) and to the
	/// opponent's (opponInfos): the next battles go on with it.
	/// </summary>
	public void reportYuanZhengCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null)
	{
		CampaignServlet campaignS = BattleManager.getInstance().guideGetCampaignS();
		BurningExpeditionAction.reportChallengeResult(yuanZhengOrder, cpgResult(cRecord), restHpJson(campaignS.getAttackSideUnits()), restHpJson(campaignS.getDefendSideUnits()), successCallback, failCallback);
	}

	/// <summary>
	/// A solar war battle reports the share of the defenders' buildings it destroyed (none when the
	/// system is held by mechs alone).
	/// </summary>
	public void reportSolarWarCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null)
	{
		CampaignServlet campaignS = BattleManager.getInstance().guideGetCampaignS();
		cRecord.battleDamagePercent = campaignS.m_buildingList.Count > 0 ? BattleResultUtil.getBuildingDestroyPercent(campaignS) : 0f;
		StarWarAction.reportIndividualSolarCampaignResult(cpgResult(cRecord), cRecord.battleDamagePercent, successCallback);
	}

	public void reportRebelPlanetCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null)
	{
		StarWarAction.reportPlanetRebelCampaignResult(rebelPlanetLabel, cpgResult(cRecord), null, successCallback);
	}

	public void reportCargoShipCampaignResult(CampaignRecord cRecord, HttpCommand.success successCallback, HttpCommand.fail failCallback = null)
	{
		StarWarAction.reportRobCargoShipCampaignResult(cargoId, cpgResult(cRecord), successCallback);
	}

	// ---- replays ----

	/// <summary>
	/// The replay orders and the battle's length as one JSON object: {"totalFrames": n, "orders": [...]}.
	/// </summary>
	public string genJsonStringFromBOReplayList(List<BattleOrderReplay> list, int totalFrames)
	{
		JsonData root = new JsonData();
		root["totalFrames"] = totalFrames;
		JsonData orders = new JsonData();
		orders.SetJsonType(JsonType.Array);
		foreach (BattleOrderReplay bo in list)
		{
			JsonData o = new JsonData();
			o["frame"] = bo.frame;
			o["type"] = bo.type;
			o["x"] = (double)bo.positionX;
			o["y"] = (double)bo.positionY;
			o["z"] = (double)bo.positionZ;
			o["soldierPrefab"] = bo.soldierPrefab ?? string.Empty;
			o["soldierTeam"] = bo.soldierTeam ?? string.Empty;
			o["soldierCount"] = bo.soldierCount;
			o["shipSkillName"] = bo.shipSkillName ?? string.Empty;
			o["mechID"] = bo.mechID;
			o["faction"] = (int)bo.tfs.faction;
			o["attackType"] = (int)bo.tfs.attackType;
			o["catagory"] = (int)bo.tfs.catagory;
			o["px"] = (double)bo.tfs.point.x;
			o["py"] = (double)bo.tfs.point.y;
			o["radius"] = (double)bo.tfs.radius;
			o["tpx"] = (double)bo.tfs.tpPoint.x;
			o["tpy"] = (double)bo.tfs.tpPoint.y;
			o["tpRange"] = (double)bo.tfs.tpRange;
			orders.Add(o);
		}
		root["orders"] = orders;
		return root.ToJson();
	}

	public List<BattleOrderReplay> genBOReplayListFromJsonString(string jString, out int totalFrames)
	{
		List<BattleOrderReplay> list = new List<BattleOrderReplay>();
		totalFrames = 0;
		if (string.IsNullOrEmpty(jString))
			return list;
		JsonData root;
		try
		{
			root = JsonMapper.ToObject(jString);
		}
		catch (JsonException)
		{
			return list;
		}
		totalFrames = (int)root["totalFrames"];
		JsonData orders = root["orders"];
		for (int i = 0; i < orders.Count; i++)
		{
			JsonData o = orders[i];
			BattleOrderReplay bo = new BattleOrderReplay();
			bo.frame = (int)o["frame"];
			bo.type = (int)o["type"];
			bo.positionX = (float)(double)o["x"];
			bo.positionY = (float)(double)o["y"];
			bo.positionZ = (float)(double)o["z"];
			bo.soldierPrefab = (string)o["soldierPrefab"];
			bo.soldierTeam = (string)o["soldierTeam"];
			bo.soldierCount = (int)o["soldierCount"];
			bo.shipSkillName = (string)o["shipSkillName"];
			bo.mechID = o["mechID"].IsLong ? (long)o["mechID"] : (int)o["mechID"];
			bo.tfs = new TargetFindingStruct((UnitTeamFaction)(int)o["faction"], (AttackType)(int)o["attackType"],
				new Vector2((float)(double)o["px"], (float)(double)o["py"]), (float)(double)o["radius"],
				new Vector2((float)(double)o["tpx"], (float)(double)o["tpy"]), (float)(double)o["tpRange"]);
			bo.tfs.catagory = (UnitCatagory)(int)o["catagory"];
			list.Add(bo);
		}
		return list;
	}
}
