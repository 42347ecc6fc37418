/*
 * Declares the contract a battle manager implements, so callers reach the battle's state, unit
 * queries and player commands without depending on a concrete class. Almost all state is exposed
 * read-only here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's loop and unit registry, set through BattleManager.setInstance.
/// </summary>
public interface IBattleManager
{
	int battle_status { get; }
	bool canBuildSoldier { get; }
	bool canControl { get; }
	bool commandCenterDestroyed { get; }
	BattleCtrlStatus controllStatus { get; }
	Campaign currentCampaign { get; }
	/// <summary>
	/// The only property with a setter, so it is the one battle value that outside code can change
	/// through this interface; intMoney is a separate read-only int.
	/// </summary>
	float currentMoney { get; set; }
	int intMoney { get; }
	bool isRankRelated { get; }
	bool isReplay { get; }
	bool isResourceRelated { get; }
	BattleUnitServlet lockedTarget { get; }
	float lockTargetCDTimer { get; }
	int rank { get; }
	float resOpponentCurrCrystal { get; }
	float resOpponentCurrGas { get; }
	float resPlayerCurrCrystal { get; }
	float resPlayerCurrGas { get; }
	float resPlayerMaxCrystal { get; }
	float resPlayerMaxGas { get; }
	float shipSkillCD { get; }
	float shipSkillMaxCD { get; }

	void addBattleLogicFrameUnit(BattleLogicFrameInterface unit);
	void buildWalls();
	void cancelBattleOrder();
	void castSkillEffect();
	void changeGameSpeed(int speed);
	void cheatWinKill();
	/// <summary>
	/// Both shield checks return a bool and pass the shield found and the hit point back through
	/// out parameters.
	/// </summary>
	bool checkCrossBetaShield(Vector3 start, Vector3 end, UnitTeamFaction team, out BetaShield shield, out Vector3 hitPoint);
	bool checkEnterShield(Transform objTrans, float objShift, UnitTeamFaction team, out BLFIShield shield, out Vector3 hitPoint);
	void clickBuildSoldier(BattleSoldier soldier);
	void clickCastBattleshipSkill(BattleShipSkill skill);
	void clickCastSkill(BattleMechServlet mech);
	void clickMidExitBattle();
	void destroyUnit(BattleUnitServlet unit);
	BattleUI getBattleUI();
	CampaignType getCampaignType();
	float getCurrTimeLimit();
	float getDeltaTime();
	PerformenceLevel getPerformenceLevel();
	int getRandomInt();
	BattleUnitServlet getTarget(TargetFindingStruct tfs, BattleUnitServlet source);
	int getTotalFrames();
	List<BattleUnitServlet> getUnitOfTeamFaction(UnitTeamFaction team);
	List<BattleUnitServlet> getUnitsInRange(UnitTeamFaction team, Vector2 center, float range, UnitCatagory catagory, AttackType attackType);
	CampaignServlet guideGetCampaignS();
	bool insideAlphaShield(Vector3 position, UnitTeamFaction team, out AlphaShield shield);
	void onUnitDead(BattleUnitServlet unit);
	void shakeCamera(float strength);
	List<BattleUnitServlet> splashDamage(Vector2 center, DamageStruct ds, UnitTeamFaction team);
	/// <summary>
	/// Has the (object, EventArgs) shape of a TapGesture Tapped handler, as GateServlet uses, so it
	/// can be subscribed to a gesture directly.
	/// </summary>
	void tapCallback(object sender, EventArgs e);
}
