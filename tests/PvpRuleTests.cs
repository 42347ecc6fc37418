/*
 * Checks the player-versus-player battle rules by driving the client in process. One test boots
 * the manor scene in siege view mode and moves the start point. Two tests build stopped battles
 * through Session.Battle, act on the units directly with Hit or killUnit, and then ask
 * BattleResultUtil.checkOver for the outcome. One test scripts a whole star-war session through a
 * Session. A frame is run after each kill or speed change so the battle can handle it before the
 * result is read.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the battles against other players rest on: where a base may be landed on, what a plunder
/// scores and robs, and when an arena or expedition battle is over (the expedition's units start at the
/// hp they carry). Battles are set up by Session.Battle, stopped (speed 0).
/// </summary>
public class PvpRuleTests
{
	/// <summary>
	/// Builds a defending building at x 60 and the given z, with 1000 hp and no attack. A positive
	/// gasAble makes it a gas building holding that much plunderable gas; zero leaves resourceType
	/// 0 and nothing to rob.
	/// </summary>
	private static BattleBuilding Building(string prefab, float z, int gasAble = 0)
	{
		BattleBuilding building = new BattleBuilding();
		building.prefab = prefab;
		building.positionX = 60;
		building.positionZ = z;
		building.battleData = Session.Data(1000, 0, 0);
		building.resourceType = gasAble > 0 ? (int)ResourceType.GAS : 0;
		building.resourcePlunderAble = gasAble;
		return building;
	}

	/// <summary>
	/// Applies one hit, a DamageStruct set up from the attack value alone, at the unit's own
	/// position through beAttacked. Because the battle is stopped, nothing else changes the unit's
	/// hp between calls.
	/// </summary>
	private static void Hit(BattleUnitServlet unit, float attack)
	{
		DamageStruct ds = new DamageStruct();
		ds.easyInit(attack);
		unit.beAttacked(ds, unit.transform.position);
	}

	[Fact]
	public void ABaseIsLandedOnOnlyInsideTheZoneBesideIt()
	{
		// Resets the frame loop and boots a fresh host before loading the manor scene. The
		// opponent's manor is a 40 by 40 plot with no buildings.
		FrameLoop.Reset();
		new Start.Host().Boot();
		Manor manor = new Manor();
		manor.width = 40;
		manor.height = 40;
		manor.buildings = new Building[0];
		Player opponent = new Player();
		opponent.name = "Target";
		opponent.manor = manor;
		DataStore.currentPlayer = new Player();
		GameManager gm = GameManager.getInstance() as GameManager;
		// Siege mode with defendPlayerSiege set makes the view-mode manor show the opponent's base
		// for attack. The five frames that follow let the scene load before the view manager is
		// read.
		gm.vmManorStatus = ViewModeManorManager.ViewModeManorStatus.SIEGE;
		gm.defendPlayerSiege = opponent;
		GameRoot.loadScene(GameConstants.MANOR_SCENE_NAME, ChangeSceneAction.VIEW_MODE_MANOR);
		FrameLoop.RunFrames(5);
		ViewModeManorManager view = ViewModeManorManager.getInstance();
		Assert.False(view.attackable);
		Assert.Equal(StringConstants.HINT_SET_START_POINT, view.notAttackableReason);

		// The zone: x from -32.5 to -8 (not reached), z from 27.5 to 82.5, west of the base.
		view.setSiegeStartPoint(new Vector3(-32.5f, 0, 27.5f));
		// The zone's lower corner itself counts as inside, and getStartPoint returns the point
		// exactly as given.
		Assert.True(view.attackable);
		Assert.Equal(new Vector3(-32.5f, 0, 27.5f), view.getStartPoint());
		// x -8 is the excluded edge, so the point is refused with the too-close hint even though
		// its z is inside the range.
		view.setSiegeStartPoint(new Vector3(-8f, 0, 50f));
		Assert.False(view.attackable);
		Assert.Equal(StringConstants.HINT_TOO_CLOSE, view.notAttackableReason);
		// A point just under the z limit of 82.5 is accepted, so an earlier refusal does not block
		// a later valid point.
		view.setSiegeStartPoint(new Vector3(-20f, 0, 82f));
		Assert.True(view.attackable);
		view.setSiegeStartPoint(new Vector3(50f, 0, 50f));
		Assert.False(view.attackable);
	}

	[Fact]
	public void APlunderRobsWhatItsRefineriesLoseAndScoresByTheBaseWhenTimeIsUp()
	{
		// getDefendSideUnits is read in the order the buildings are given here. The test relies on
		// that, so buildings[0] is the command center and buildings[2] is the refinery holding 500
		// gas.
		IBattleManager bm = Session.Battle(CampaignType.PVP_PLUNDER, new[] { Session.Mech(1, 0, 0) },
			Building("CommandCenter", 0), Building("LaserTower", 20), Building("GasRefinery", 40, 500), Building("ResearchInstitute", 60));
		CampaignServlet campaign = bm.guideGetCampaignS();
		BattleUnitServlet[] buildings = campaign.getDefendSideUnits().ToArray();
		bool isWin;
		int stars;

		// A refinery gives up its gas as it loses hp, all of it when it falls.
		Hit(buildings[2], 400);
		// Gas moves in proportion to hp lost: 400 of 1000 hp times 500 gas is 200 to the player,
		// leaving 300 with the opponent.
		Assert.Equal(200f, bm.resPlayerCurrGas);
		Assert.Equal(300f, bm.resOpponentCurrGas);
		// This hit exceeds the remaining 600 hp. One frame at speed 1 lets the fall be handled,
		// after which all 500 gas is the player's.
		Hit(buildings[2], 1000);
		bm.changeGameSpeed(1);
		FrameLoop.RunFrames(1);
		Assert.Equal(500f, bm.resPlayerCurrGas);

		// Time up with a quarter of the base down: lost; with half and the command center: two stars.
		Assert.Equal(0.25f, BattleResultUtil.getBuildingDestroyPercent(campaign));
		Assert.True(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_END, out isWin, out stars));
		Assert.False(isWin);
		// The same state under BATTLE_RUN is not over; only the time-up check ends the plunder.
		Assert.False(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_RUN, out isWin, out stars));
		// Killing the command center brings two of the four buildings down, which at time up is a
		// win with two stars.
		buildings[0].killUnit();
		FrameLoop.RunFrames(1);
		Assert.True(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_END, out isWin, out stars));
		Assert.True(isWin);
		Assert.Equal(2, stars);
	}

	[Fact]
	public void AStarWarAttackLeftAtOnceIsLoggedAsFailed()
	{
		// Logs in as ace, enters a star war on Stellar_5 and deploys one stored mech. Pausing and
		// cancelling, then 90 frames, leaves the result pane showing the lose widget.
		using (Session s = new Session())
		{
			s.Script("type userNameInput ace\ntype passWordInput ace\ncall LoginUI.onLoginButtonClick\nframes 30\nclick MissionAwardUI(Clone)/quedingButton2\nframes 3");
			s.Script("call ManorUI.onStarwarButton\nframes 10\ntap Universe(Clone)\nframes 40\ntap Stellar_5(Clone)\nframes 5\ncall CommonTip.onConfirmButtonClick\nframes 60");
			s.Script("click storedMechListView/grid/ArmorIcon(Clone)\nclick confirmButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 30");
			s.Script("call BattleUI.clickPause\nframes 2\ncall CommonTip.onCancelButtonClick\nframes 90");
			Assert.Contains("loseWidget", s.Run("show DropListPane(Clone)"));
			// Exits the battle and opens the attack battle log in the mail panel to read how the
			// attack was recorded.
			s.Script("call DropListPane.exitBattle\nframes 60\nclick EmailButton/button\nframes 10\ncall EmailPanel.AttackBattleLogButtonOnClick\nframes 5");
			string log = s.Run("show EmailPanel(Clone)/mailItemList");
			Assert.Contains("opponentName text=\"Nexus\"", log);
			Assert.Contains("battleResult text=\"Attack failed\"", log);
		}
	}

	[Fact]
	public void AnArenaBattleEndsLostWhenTimeIsUpAnExpeditionBattleOnlyWhenASideFalls()
	{
		bool isWin;
		int stars;
		// Two attacking mechs face one defending mech. At time up with every unit standing, the
		// arena battle is over and lost.
		IBattleManager arena = Session.Battle(CampaignType.PVP_DUEL_TOWER, new[] { Session.Mech(1, 0, 0), Session.Mech(2, 0, 10) }, Session.Mech(3, 60, 0));
		CampaignServlet campaign = arena.guideGetCampaignS();
		Assert.True(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_END, out isWin, out stars));
		Assert.False(isWin);
		// One mech dies on each side. After a frame, checkOver reports a win with two stars while
		// the battle is still running.
		campaign.getAttackMechList()[0].killUnit();
		campaign.getDefendSideUnits()[0].killUnit();
		arena.changeGameSpeed(1);
		FrameLoop.RunFrames(1);
		Assert.True(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_RUN, out isWin, out stars));
		Assert.True(isWin);
		Assert.Equal(2, stars);

		// The expedition's mechs start at the hp they carry (the unit's initial hp).
		BattleMech wounded = Session.Mech(3, 60, 0);
		// Session.Data set both _hpMax and _initHp to 1000; lowering only _initHp sets the hp the
		// unit starts at.
		wounded.battleData.m_attr_basic._initHp = 300;
		IBattleManager expedition = Session.Battle(CampaignType.PVP_YUANZHEN, new[] { Session.Mech(1, 0, 0) }, wounded);
		campaign = expedition.guideGetCampaignS();
		Assert.Equal(300f, campaign.getDefendSideUnits()[0].m_hpCurrent);
		// Unlike the arena, an expedition battle is not over at time up while both sides still
		// stand.
		Assert.False(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_END, out isWin, out stars));
		// With its only attacker dead, the expedition is over under BATTLE_RUN and lost.
		campaign.getAttackMechList()[0].killUnit();
		expedition.changeGameSpeed(1);
		FrameLoop.RunFrames(1);
		Assert.True(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_RUN, out isWin, out stars));
		Assert.False(isWin);
	}
}
