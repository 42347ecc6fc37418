/*
 * Plays the jobs against other players (plunder, revenge, arena, expedition) and the star war on a
 * scripted client Session signed in as ace. Each test checks the text dumps of the screens and the
 * server's copy of the players. A battle follows one path throughout: a start button opens the
 * army choice, ChooseArmy picks mechas and confirms, FightToTheEnd plays the battle out and
 * returns the result dump, and DropListPane.exitBattle leaves it. Seeded changes go into the
 * server's dictionaries before the Login script, and each test has its own Session, so nothing
 * spent in one test reaches another.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Xunit;

/// <summary>
/// The jobs against other players and of the star war, from the start. They open from level 8
/// (plunder) to level 20 (star war), so they are played by ace (level 25, leader of the Silver Comets of
/// camp Honor); the first base its plunder search finds is nox's.
/// </summary>
public class PvpJobTests
{
	/// <summary>
	/// Types ace's credentials and allows 30 frames for the login to complete.
	/// </summary>
	private const string Login = "type userNameInput ace\ntype passWordInput ace\ncall LoginUI.onLoginButtonClick\nframes 30";

	/// <summary>
	/// The live server-side dictionary: reads see what the server recorded after each step.
	/// </summary>
	private static Dictionary<string, object> Ace(Session s)
	{
		return s.Server.State.FindAccount("ace").Player;
	}

	/// <summary>Picks the nth mechas (and the first soldier) of the army choice and confirms.</summary>
	private static void ChooseArmy(Session s, int[] mechs, bool soldier = false)
	{
		// The indices select mechas by their position in the stored list, and each click is
		// followed by 5 frames.
		foreach (int n in mechs)
			s.Script("click ArmyChoiceUI(Clone)/storedMechListView/grid/ArmorIcon(Clone)#" + n + "\nframes 5");
		if (soldier)
			s.Script("click ArmyChoiceUI(Clone)/storedSoldierListView/grid/SimpleSoldierIcon(Clone)#0\nframes 5");
		s.Script("click confirmButton\nframes 2");
		// The confirm button may or may not raise a CommonTip, so the tip is confirmed only when
		// its dump shows one. The 20 frames afterwards let the battle load.
		if (s.Run("show tip").Contains("CommonTip"))
			s.Run("call CommonTip.onConfirmButtonClick");
		s.Run("frames 20");
	}

	/// <summary>The landing point, chosen by a tap on the ground there.</summary>
	private static void Land(Session s, float x, float z)
	{
		// Formats the coordinates with the invariant culture so the script always gets a dot as
		// the decimal separator.
		s.Run(FormattableString.Invariant($"tap SceneBackground {x} {z}"));
	}

	[Fact]
	public void APlunderLandsOnlyInTheZoneRobsTheBaseAndTheNextSearchesCost()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onPVPClick\nframes 5\nclick scrollView/cardPlunder\nframes 30");
			string view = s.Run("show ViewModeManorUI(Clone)");
			Assert.Contains("currOpponentNameLabel text=\"Nox\"", view);
			Assert.Contains("resourceOppoGas text=\"600\"", view);
			Assert.Contains("resourceOppoCrystal text=\"500\"", view);

			// The ground under the middle of the base is inside its walls: no landing there.
			s.Script("tap SceneBackground\ncall ViewModeManorUI.onClickStartSiegeBtn\nframes 3");
			Assert.Contains("too close to enemy base", s.Run("show tip"));
			Land(s, -20, 55);
			s.Script("call ViewModeManorUI.onClickStartSiegeBtn\nframes 10");
			ChooseArmy(s, new[] { 0, 1 }, true);
			string result = s.FightToTheEnd();
			Assert.Contains("gas text=\"600\"", result);
			Assert.Contains("crystal text=\"500\"", result);
			// The 600 gas shown as loot moves between the bases: ace ends on 2600, and nox is left
			// with 2400.
			Assert.Equal(2600, Ace(s)["gas"]);
			Assert.Equal(2400, s.Server.State.FindAccount("nox").Player["gas"]);
			Assert.Equal(4, Ace(s)["plunderTimes"]);

			// Back to the plunder (Nox again): the search goes on to the bases of the nearest cups (Ace
			// has 310 now: Rex, Nox, Luna, Mara...); the first search is free, the next costs diamonds.
			Assert.Equal(310, Ace(s)["plunderCup"]);
			// Leaving the battle and opening plunder again starts the search over, from Nox.
			s.Script("call DropListPane.exitBattle\nframes 30\ncall ManorUI.onPVPClick\nframes 5\nclick scrollView/cardPlunder\nframes 30");
			// The first switch is free, as Switch0/1 shows; the next one asks for 10 diamonds.
			s.Script("call ViewModeManorUI.onClickChangeOppnentBtn\nframes 30");
			view = s.Run("show ViewModeManorUI(Clone)");
			Assert.Contains("currOpponentNameLabel text=\"Luna\"", view);
			Assert.Contains("qiehuanLabel text=\"Switch0/1\"", view);
			s.Script("call ViewModeManorUI.onClickChangeOppnentBtn\nframes 3");
			Assert.Contains("cost [ff00ff]10 Diamond", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\nframes 30");
			Assert.Contains("currOpponentNameLabel text=\"Mara\"", s.Run("show ViewModeManorUI(Clone)"));
			// Ace's 500 diamonds less the 10 for the paid switch.
			Assert.Equal(490, Ace(s)["token"]);
		}
	}

	[Fact]
	public void AnAttackTheAttackerLostShowsInTheDefenceLogAsADefenceWon()
	{
		using (Session s = new Session())
		{
			// Before login, marks the first defence mail's record with result 2, an attack that
			// its attacker lost.
			Obj.GetObj((Dictionary<string, object>)Obj.GetList(Ace(s), "defencePlunderMails")[0], "campaignRecord")["result"] = 2;
			s.Script(Login + "\ncall ManorUI.onEmailButtonClick\nframes 5\ncall EmailPanel.DefenseBattleLogButtonOnClick\nframes 5");
			Assert.Contains("battleResult text=\"Defence scceeded\"", s.Run("show EmailPanel(Clone)/mailItemList"));
		}
	}

	[Fact]
	public void ARevengeFromADefenceLogAttacksTheAttackerOnce()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onEmailButtonClick\nframes 5\ncall EmailPanel.DefenseBattleLogButtonOnClick\nframes 5");
			Assert.Contains("opponentName text=\"Vex\"", s.Run("show EmailPanel(Clone)/mailItemList"));
			s.Script("call CampaignRecordItem.revengeButtonOnclick\nframes 30");
			string view = s.Run("show ViewModeManorUI(Clone)");
			Assert.Contains("currOpponentNameLabel text=\"Vex\"", view);
			// A revenge has a fixed opponent, so the switch button is absent.
			Assert.DoesNotContain("changeOpponentBtn", view);
			Land(s, -20, 40);
			s.Script("call ViewModeManorUI.onClickStartSiegeBtn\nframes 10");
			ChooseArmy(s, new[] { 0 }, true);
			Assert.Contains("BattleUI(Clone)", s.Run("show"));
			// Starting the revenge battle clears revengeAble on the record, so the revenge can be
			// taken once.
			Dictionary<string, object> record = Obj.GetObj((Dictionary<string, object>)Obj.GetList(Ace(s), "defencePlunderMails")[0], "campaignRecord");
			Assert.False(Obj.GetBool(record, "revengeAble"));
			Assert.Equal(4, Ace(s)["plunderTimes"]);
		}
	}

	[Fact]
	public void TheArenaShowsTheSeatsAboveSetsTheSquadAndAChallengeCostsAnAttemptAndACooldown()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onArenaButtonClick\nframes 10");
			string arena = s.Run("show ArenaUI(Clone)");
			Assert.Contains("playerSeat text=\"7\"", arena);
			Assert.Contains("challengeTimes text=\"5/5\"", arena);
			// The opponents from the seats above are listed in order, with Nox before Mara.
			Assert.True(arena.IndexOf("Name text=\"Nox\"") < arena.IndexOf("Name text=\"Mara\""));
			s.Script("call ArenaUI.changeOppButtonOnClick\nframes 5");
			Assert.Contains("Name text=\"Vex\"", s.Run("show ArenaUI(Clone)/opponentList"));

			s.Script("call ArenaUI.adjustButtonOnClick\nframes 10");
			ChooseArmy(s, new[] { 1 });
			// Adjusting the squad with mecha #1 stores a one-mecha defence army on the server.
			Assert.Single(Obj.GetList(Obj.GetObj(Ace(s), "duelTowerDefenceArmy"), "mechList"));
			s.Script("call ArenaUI.ArenaRuleButtonOnClick\nframes 5");
			string rules = s.Run("show ArenaRulePanel(Clone)");
			Assert.Contains("nextRank text=\"6\"", rules);
			Assert.Contains("amountLabel text=\"600\"", rules);
			s.Script("call ArenaRulePanel.removeUIWithoutTween\nframes 2");

			// Vex holds seat 1; the challenge is lost, and it is in both arena logs.
			s.Script("call OpponentIcon.challengeButtonOnClick\nframes 10");
			ChooseArmy(s, new[] { 0, 1 });
			Assert.Contains("loseWidget", s.FightToTheEnd());
			s.Script("call DropListPane.exitBattle\nframes 30");
			arena = s.Run("show ArenaUI(Clone)");
			// The lost challenge costs an attempt (5 becomes 4) and starts a cooldown shown from
			// 09:, while the seat stays 7.
			Assert.Contains("challengeTimes text=\"4/5\"", arena);
			Assert.Contains("CDTimeLabel text=\"09:", arena);
			Assert.Contains("playerSeat text=\"7\"", arena);
			// The battle also appears in Vex's own arena mails, as a single entry.
			Assert.Single(Obj.GetList(s.Server.State.FindAccount("vex").Player, "duelTowerMails"));

			// The cooldown ends for 10 diamonds, an attempt is bought for 20.
			s.Script("call ArenaUI.onClickEraseCD\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 5");
			s.Script("call ArenaUI.buyChalengeTimes\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 5");
			Assert.Contains("challengeTimes text=\"5/5\"", s.Run("show ArenaUI(Clone)"));
			// 500 diamonds less 10 for the cooldown and 20 for the attempt, which restores 5/5.
			Assert.Equal(470, Ace(s)["token"]);
			s.Script("call ArenaUI.battleLogButtonOnClick\nframes 5");
			string log = s.Run("show BattleLogUI(Clone)");
			Assert.Contains("PlayerName text=\"Vex\"", log);
			Assert.Contains("Result text=\"Lose\"", log);
		}
	}

	[Fact]
	public void TheExpeditionCarriesTheHpOverOpensTheChestAfterAWinAndResets()
	{
		using (Session s = new Session())
		{
			// The expedition takes mechas of level 10.
			foreach (Dictionary<string, object> mech in Obj.Items(Ace(s), "mechs"))
				Armory.Body(mech)["level"] = 10;
			s.Script(Login + "\ncall ManorUI.onPVPClick\nframes 5\nclick scrollView/cardChallenge\nframes 10");
			Assert.Contains("Remaining times for today:2", s.Run("show YuanZhengMapUI(Clone)/labelRTRemain"));
			// The first stage (after the 16 places and the arrow); Ozzy's army.
			s.Script("click bg/YuanZhengStageIcon(Clone)#0\nframes 5");
			Assert.Contains("playerNameLabel text=\"Ozzy\"", s.Run("show YuanZhengOppoInfoUI(Clone)"));

			// The Raptor alone loses, and is out; the opponent's Warhound keeps its wounds.
			s.Script("call YuanZhengOppoInfoUI.onClickStartBattleBtn\nframes 10");
			// Only mecha #1 fights, and it loses.
			ChooseArmy(s, new[] { 1 });
			Assert.Contains("loseWidget", s.FightToTheEnd());
			s.Script("call DropListPane.exitBattle\nframes 30");
			// The losing mecha's hp is stored as 0 under key 7011.
			Assert.Equal(0.0, Obj.GetDouble(Obj.GetObj(Ace(s), "expeditionHp"), "7011"));
			s.Script("click bg/YuanZhengStageIcon(Clone)#0\nframes 5");
			string oppo = s.Run("show YuanZhengOppoInfoUI(Clone)/mechListGrid");
			Assert.Contains("disableMask", oppo);
			string infos = Obj.GetString(Obj.GetObj(Ace(s), "burningExpedition"), "opponInfos");
			// The opponent's stored rest hp starts with a nonzero digit, so its wounds were kept
			// rather than reset.
			Assert.Matches("\"restHp\":[1-9]", infos);

			s.Script("call YuanZhengOppoInfoUI.onClickStartBattleBtn\nframes 10");
			// The Raptor is out: a click on it tells so and leaves the team as it was.
			string choice = s.Run("show ArmyChoiceUI(Clone)");
			s.Script("click ArmyChoiceUI(Clone)/storedMechListView/grid/ArmorIcon(Clone)#1\nframes 5");
			Assert.Contains("Destroyed Mecha can not participate", s.Run("show tip"));
			// Comparing the whole dump before and after the click shows that the selection did not
			// change.
			Assert.Equal(choice, s.Run("show ArmyChoiceUI(Clone)"));
			ChooseArmy(s, new[] { 0 });
			Assert.Contains("winWidget", s.FightToTheEnd());
			s.Script("call DropListPane.exitBattle\nframes 30");
			s.Script("click bg/YuanZhengChestIcon(Clone)#0\nframes 5");
			s.Run("frames 60");
			Assert.Contains("BuringExpeditionTokenAttributeIcon", s.Run("show MissionAwardUI(Clone)"));
			// Opening the first chest after the win pays 20 expedition tokens.
			Assert.Equal(20, Ace(s)["burningExpeditionToken"]);

			s.Script("click MissionAwardUI(Clone)/quedingButton2\ncall YuanZhengMapUI.onClickResetProgressBtn\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 5");
			Assert.Contains("Remaining times for today:1", s.Run("show YuanZhengMapUI(Clone)/labelRTRemain"));
			// A reset spends one of the two daily runs, sets lastPass to -1 and empties the stored
			// hp.
			Assert.Equal(-1, Obj.GetInt(Obj.GetObj(Ace(s), "burningExpedition"), "lastPass"));
			Assert.Empty(Obj.GetObj(Ace(s), "expeditionHp"));
			s.Script("click YuanZhengMapUI(Clone)/closeBtn\nframes 5");
			Assert.DoesNotContain("YuanZhengMapUI(Clone)", s.Run("show"));
		}
	}

	[Fact]
	public void TheUniverseJoinsAtTheHomeSystemWarpsForHe3AndTakesASystem()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onStarwarButton\nframes 10\ntap Universe(Clone)\nframes 40");
			// Joining places the craft in the home system, 60101.
			Assert.Equal(60101.0, Obj.GetDouble(Obj.GetObj(Ace(s), "spaceCraft"), "solarId"));
			Assert.Contains("amount text=\"2\"", s.Run("show StarwarUI(Clone)/shrinkFrame/CampInfo/Camp1"));
			s.Script("click shrinkFrame/stellarButton/sprite\nframes 40");
			Assert.Contains("Galaxy [ffff00]Sol[-]", s.Run("show StarwarUI(Clone)/shrinkFrame/StellarInfo"));
			Assert.Contains("Planet_2(Clone)", s.Run("show StellarSystem(Clone)"));

			// Vega is Honor's: a warp for 50 He3.
			s.Script("click shrinkFrame/galaxyButton/sprite\nframes 40\ntap Stellar_2(Clone)\nframes 5");
			Assert.Contains("[00ffff]50 He-3[-]", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\nframes 60");
			// The warp moves the craft to 60102.
			Assert.Equal(60102.0, Obj.GetDouble(Obj.GetObj(Ace(s), "spaceCraft"), "solarId"));

			// Rigel is Order's: an attack for 80 He3, won, takes it for Honor.
			s.Script("tap Stellar_3(Clone)\nframes 5");
			Assert.Contains("[ff0000]Rigel[-]", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\nframes 60");
			ChooseArmy(s, new[] { 0, 1 });
			Assert.Contains("winWidget", s.FightToTheEnd());
			Dictionary<string, object> craft = Obj.GetObj(Ace(s), "spaceCraft");
			Assert.Equal(60103.0, Obj.GetDouble(craft, "solarId"));
			Assert.Equal(50, Obj.GetInt(craft, "score"));
			// He3 is 170 after spending 50 on the warp and 80 on the attack, starting from 300.
			Assert.Equal(170, (int)Obj.GetDouble(Obj.GetObj(Ace(s), "starWarData"), "he3"));
			s.Script("call DropListPane.exitBattle\nframes 60");
			// The camp count shown goes from 2 to 3 with the taken system.
			Assert.Contains("amount text=\"3\"", s.Run("show StarwarUI(Clone)/shrinkFrame/CampInfo/Camp1"));
		}
	}

	[Fact]
	public void ACargoShipIsRobbedAndARebelPlanetFreed()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onStarwarButton\nframes 10\ntap Universe(Clone)\nframes 40\nclick shrinkFrame/stellarButton/sprite\nframes 40");
			// The cargo button counts one ship to rob.
			Assert.Contains("count text=\"1\"", s.Run("show StarwarUI(Clone)/shrinkFrame/cargoShipButton"));
			s.Script("click shrinkFrame/cargoShipButton/button\nframes 10\ntap CargoShip(Clone)\nframes 5");
			string cargo = s.Run("show CargoShipOppoInfoUI(Clone)");
			Assert.Contains("playerNameLabel text=\"Supply Hauler\"", cargo);
			Assert.Contains("ArmorSprite sprite=Raptor", cargo);
			s.Script("call CargoShipOppoInfoUI.onClickStartBattleBtn\nframes 10");
			// A single mecha is enough to win the cargo ship's 300 gas.
			ChooseArmy(s, new[] { 0 });
			Assert.Contains("gas text=\"300\"", s.FightToTheEnd());
			// The stamina after robbing; the rebel fight below takes it from 55 to 50.
			Assert.Equal(55, Ace(s)["stamina"]);

			// Back on the star map; the rebels of Sol's second planet.
			s.Script("call DropListPane.exitBattle\nframes 60\nclick shrinkFrame/stellarButton/sprite\nframes 40");
			// Once the ship is robbed, the count is gone from the cargo button.
			Assert.DoesNotContain("count text", s.Run("show StarwarUI(Clone)/shrinkFrame/cargoShipButton"));
			s.Script("click shrinkFrame/rebelButton/button\nframes 10\ntap Planet_2(Clone)\nframes 30");
			Assert.Contains("currOpponentNameLabel text=\"Rebel Outpost\"", s.Run("show ViewModeManorUI(Clone)"));
			Land(s, -20, 55);
			s.Script("call ViewModeManorUI.onClickStartSiegeBtn\nframes 10");
			ChooseArmy(s, new[] { 0, 1 }, true);
			Assert.Contains("crystal text=\"200\"", s.FightToTheEnd());
			// Freeing the planet leaves planetRebels as an empty JSON object.
			Assert.Equal("{}", Obj.GetString(Obj.GetObj(Ace(s), "starWarData"), "planetRebels"));
			Assert.Equal(50, Ace(s)["stamina"]);
		}
	}

	[Fact]
	public void TheStarWarHarvestsRanksSellsTheBonusAndShowsItsRewards()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onStarwarButton\nframes 10\ntap Universe(Clone)\nframes 40\nclick shrinkFrame/stellarButton/sprite\nframes 40");
			Assert.Contains("amount text=\"600 ", s.Run("show shrinkFrame/ResourceInfo/CrystalAttributeIcon"));
			s.Script("click shrinkFrame/harvestButton/button\nframes 40");
			// Harvesting moves the star map's 600 crystal to the base: 2000 becomes 2600, and the
			// map then shows 0.
			Assert.Equal(2600, Ace(s)["crystal"]);
			Assert.Contains("amount text=\"0 ", s.Run("show shrinkFrame/ResourceInfo/CrystalAttributeIcon"));

			s.Script("click shrinkFrame/rankBtn\nframes 5");
			string ranking = s.Run("show StarWarRankUI(Clone)/grid");
			// Nyx's entry ranks above Ace's.
			Assert.True(ranking.IndexOf("name text=\"[S2]Nyx\"") < ranking.IndexOf("name text=\"Ace\""));
			s.Script("click StarWarRankUI(Clone)/allianceButton\nframes 5");
			Assert.Contains("name text=\"Silver Comets\"", s.Run("show StarWarRankUI(Clone)/grid"));
			s.Script("click StarWarRankUI(Clone)/closeButton\nframes 3");

			// Buying once moves the battle bonus up a step and shows the next price.
			s.Script("click shrinkFrame/buyBuffBtn\nframes 5\nclick SWBuyBuffUI(Clone)/buyButton\nframes 5");
			string buff = s.Run("show SWBuyBuffUI(Clone)");
			Assert.Contains("battleBonus text=\"+5% → +10%\"", buff);
			Assert.Contains("price text=\"100/150\"", buff);
			s.Script("click SWBuyBuffUI(Clone)/closeButton\nclick shrinkFrame/guizeBtn\nframes 5");
			Assert.Contains("amountLabel text=\"5000\"", s.Run("show SWRuleUI(Clone)/campReward"));
		}
	}
}
