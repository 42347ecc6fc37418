using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle rules, on units the battle manager spawned from a campaign made by Session.Battle: the
/// battle is set up and stopped (speed 0), so only what a test does happens to its units.
/// </summary>
public class BattleRuleTests
{
	private static BattleSoldier Soldier(float x, float z, BattleData data)
	{
		BattleSoldier soldier = new BattleSoldier();
		soldier.prefab = "Raider";
		soldier.positionX = x;
		soldier.positionZ = z;
		soldier.battleData = data;
		return soldier;
	}

	/// <summary>
	/// A NORMAL campaign: three mechs of the player at x 0, and the defenders given, at rest.
	/// </summary>
	private static IBattleManager Battle(params BattleUnit[] defenders)
	{
		return Battle(CampaignType.NORMAL, defenders);
	}

	private static IBattleManager Battle(CampaignType type, params BattleUnit[] defenders)
	{
		return Session.Battle(type, new[] { Session.Mech(1, 0, 0), Session.Mech(2, 0, 10), Session.Mech(3, 0, 20) }, defenders);
	}

	private static List<BattleUnitServlet> Defenders(IBattleManager bm)
	{
		return bm.guideGetCampaignS().getDefendSideUnits();
	}

	private static DamageStruct Hit(float attack)
	{
		DamageStruct ds = new DamageStruct();
		ds.easyInit(attack);
		return ds;
	}

	/// <summary>
	/// Rolls of the random series from now on: every roll is this number.
	/// </summary>
	private static void Rolls(int roll)
	{
		BattleRandomUtil.initRandom(string.Join(",", Enumerable.Repeat(roll, 100)), 0);
	}

	[Fact]
	public void AHitLandsOnItsRollAndLosesItsDefenceArmourAndShieldAsTheRulesSay()
	{
		IBattleManager bm = Battle(
			Soldier(60, 0, Session.Data(1000, 0, 0, 10, UnitDefendType.HEAVY_ARMOR)),
			Soldier(60, 40, Session.Data(1000, 0, 0, 10, UnitDefendType.LIGHT_ARMOR, 30)));
		BattleUnitServlet heavy = Defenders(bm)[0];
		BattleUnitServlet shielded = Defenders(bm)[1];

		// Accuracy 0.6 (no evasion): a roll above 60 misses, one of 60 or less hits.
		DamageStruct aimed = Hit(50);
		aimed.accurate = 0.6f;
		Rolls(61);
		heavy.beAttackedDirect(aimed);
		Assert.Equal(1000, heavy.m_hpCurrent);
		Rolls(60);
		heavy.beAttackedDirect(aimed);
		Assert.Equal(960, heavy.m_hpCurrent);

		// +50% against heavy armour, after the defence: (50 - 10) x 1.5.
		DamageStruct piercing = Hit(50);
		piercing.damageBonusVsHeavyArmor = 50;
		heavy.beAttackedDirect(piercing);
		Assert.Equal(900, heavy.m_hpCurrent);
		// A hit under the defence still takes 1.
		heavy.beAttackedDirect(Hit(5));
		Assert.Equal(899, heavy.m_hpCurrent);

		// The shield takes 30 of 100 first; the 70% that gets through loses the defence: 90 x 0.7.
		shielded.beAttackedDirect(Hit(100));
		Assert.Equal(0, shielded.m_shieldCurrent);
		Assert.Equal(937, shielded.m_hpCurrent, 3);
		shielded.beAttackedDirect(Hit(100));
		Assert.Equal(847, shielded.m_hpCurrent, 3);
	}

	[Fact]
	public void SplashFallsOffWithDistanceAndStopsAtItsRange()
	{
		IBattleManager bm = Battle(
			Soldier(60, 0, Session.Data(1000, 0, 0)),
			Soldier(60, 4, Session.Data(1000, 0, 0)),
			Soldier(60, 12, Session.Data(1000, 0, 0)));
		List<BattleUnitServlet> units = Defenders(bm);

		DamageStruct blast = Hit(100);
		blast.splashRange = 10;
		blast.splashDecay = 0.5f;
		List<BattleUnitServlet> hit = bm.splashDamage(new Vector2(60, 0), blast, UnitTeamFaction.DEFEND);
		Assert.Equal(2, hit.Count);
		Assert.Equal(900, units[0].m_hpCurrent, 3);
		// 4 of 10 away: 100 - 0.5 x 100 x 0.4.
		Assert.Equal(920, units[1].m_hpCurrent, 3);
		Assert.Equal(1000, units[2].m_hpCurrent);

		// A shot that splashes hits its target in full and its neighbours by their distance.
		units[1].beAttacked(blast, new Vector3(0, 0, 4));
		Assert.Equal(820, units[1].m_hpCurrent, 3);
		Assert.Equal(820, units[0].m_hpCurrent, 3);
		Assert.Equal(940, units[2].m_hpCurrent, 3);
	}

	[Fact]
	public void AUnitTargetsTheNearestEnemyUnlessAPreferredOneIsWithinItsPreferenceRange()
	{
		IBattleManager bm = Battle(
			Soldier(30, 0, Session.Data(1000, 0, 0)),
			Soldier(35, 0, Session.Data(200, 0, 0)),
			Soldier(90, 0, Session.Data(100, 0, 0)));
		List<BattleUnitServlet> units = Defenders(bm);
		BattleUnitServlet mech = bm.guideGetCampaignS().getAttackSideUnits()[0];

		TargetFindingStruct tfs = mech.getAttackPreference();
		Assert.Same(units[0], bm.getTarget(tfs, mech));
		tfs.tarPreferenceHP = TargetPreferenceHP.LOW;
		Assert.Same(units[1], bm.getTarget(tfs, mech));
		tfs.tpRange = 200;
		Assert.Same(units[2], bm.getTarget(tfs, mech));
		// Nothing beyond the search radius is found.
		tfs.radius = 20;
		Assert.Null(bm.getTarget(tfs, mech));
	}

	[Fact]
	public void TheBattleIsWonWhenTheDefendersFallWithAStarLessForEachMechLost()
	{
		IBattleManager bm = Battle(Soldier(60, 0, Session.Data(100, 0, 0)));
		CampaignServlet campaign = bm.guideGetCampaignS();
		bool isWin;
		int stars;
		Assert.False(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_RUN, out isWin, out stars));
		Assert.True(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_END, out isWin, out stars));
		Assert.False(isWin);

		Defenders(bm)[0].killUnit();
		campaign.getAttackMechList()[0].killUnit();
		bm.changeGameSpeed(1);
		FrameLoop.RunFrames(1);
		Assert.True(BattleResultUtil.checkOver(campaign, BattleManager.BATTLE_RUN, out isWin, out stars));
		Assert.True(isWin);
		Assert.Equal(2, stars);
		Assert.Equal(BattleManager.BATTLE_WIN, bm.battle_status);
		Assert.Equal(2, bm.rank);
	}

	[Fact]
	public void ADefenceScoresAStarLessForHalfItsBuildingsForAllAndForTheCommandCenter()
	{
		BattleBuilding center = new BattleBuilding();
		center.prefab = "CommandCenter";
		center.positionX = 60;
		center.battleData = Session.Data(1000, 0, 0);
		BattleBuilding tower = new BattleBuilding();
		tower.prefab = "LaserTower";
		tower.positionX = 60;
		tower.positionZ = 20;
		tower.battleData = Session.Data(1000, 0, 0);
		IBattleManager bm = Battle(CampaignType.PVE_DEFEND, center, tower);
		CampaignServlet campaign = bm.guideGetCampaignS();

		Assert.Equal(0f, BattleResultUtil.getBuildingDestroyPercent(campaign));
		Assert.Equal(3, BattleResultUtil.calScore(campaign));
		Defenders(bm)[1].killUnit();
		bm.changeGameSpeed(1);
		FrameLoop.RunFrames(1);
		Assert.Equal(0.5f, BattleResultUtil.getBuildingDestroyPercent(campaign));
		Assert.False(bm.commandCenterDestroyed);
		Assert.Equal(2, BattleResultUtil.calScore(campaign));
		Defenders(bm)[0].killUnit();
		FrameLoop.RunFrames(1);
		Assert.True(bm.commandCenterDestroyed);
		Assert.Equal(0, BattleResultUtil.calScore(campaign));
	}
}
