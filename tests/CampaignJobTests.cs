/*
 * Plays the campaign map, sweeps, the daily defence challenge and exploring on a scripted client
 * Session whose in-process server holds the demo player as a plain dictionary. Each test seeds
 * that dictionary through Demo or Stars before the Login script runs. It then drives the screens
 * with click, call and frames commands and checks the text dumps that show returns against the
 * server's values. Every Session lives in a using block, so seeded state never carries into
 * another test, and each test ends by requiring zero script errors.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class CampaignJobTests
{
	/// <summary>
	/// Types the demo credentials, calls the login handler and runs 20 frames so the logged-in base
	/// is up before the next script line.
	/// </summary>
	private const string Login = "type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20";

	/// <summary>The demo player as the server holds it.</summary>
	private static Dictionary<string, object> Demo(Session s)
	{
		// The returned dictionary is the server's own, so writes through it change the server's
		// state and later reads see what the server recorded.
		return s.Server.State.FindAccount("demo").Player;
	}

	/// <summary>Gives the demo player a campaign's stars (normal difficulty).</summary>
	private static void Stars(Session s, string label, int score)
	{
		((Dictionary<string, object>)Demo(s)["campaignProgress"])["0:" + label] =
			new Dictionary<string, object> { { "score", score }, { "rushTimes", 0 }, { "recoverTimes", 0 } };
	}

	private static int Icons(string ui)
	{
		// The parentheses are escaped because they are regex metacharacters; each match is one
		// icon clone in the dump.
		return Regex.Matches(ui, @"CampaignMapIcon\(Clone\)").Count;
	}

	[Fact]
	public void TheMapShowsTheBlockAndItsEliteSideAndThreeStarsEverywhereTakeTheBoxOnce()
	{
		using (Session s = new Session())
		{
			// Three stars on all three campaigns of the block is what lets its box pay, so the 50
			// diamonds from the box are added to the 80 the demo account starts with.
			foreach (string label in new[] { "CPG_1_1", "CPG_1_2", "CPG_1_3" })
				Stars(s, label, 3);
			s.Script(Login + "\ncall ManorUI.onCampaignButtonClick\nframes 10");
			string map = s.Run("show CampaignMapUI(Clone)");
			Assert.Contains("labelBlockName text=\"Outpost Ridge\"", map);
			Assert.Equal(3, Icons(map));
			s.Script("call CampaignMapUI.viewAwardLoottable\nframes 10");
			Assert.Contains("Reward for perfect completing", s.Run("show MissionAwardUI(Clone)"));
			Assert.Contains("sprite=yz_baoxiang2", s.Run("show awardBox"));
			Assert.Equal(80 + 50, Demo(s)["token"]);
			s.Script("call CampaignMapUI.eliteButtonClick\nframes 10");
			// The elite side of the same block shows one icon, against the normal side's three.
			Assert.Equal(1, Icons(s.Run("show iconPanel")));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void RidgeFortressFallsWithThreeStarsToMechasRaisedToLevelTenAndTheBlocksBoxPays()
	{
		using (Session s = new Session())
		{
			// CPG_1_2 is left unseeded, so the win below is what gives every campaign of the block
			// three stars.
			Stars(s, "CPG_1_1", 3);
			Stars(s, "CPG_1_3", 3);
			// Raises the first accessory of every owned mecha to level 10 before login.
			foreach (Dictionary<string, object> mech in (List<object>)Demo(s)["mechs"])
				((Dictionary<string, object>)((List<object>)mech["accessoryList"])[0])["level"] = 10;
			s.Script(Login + "\ncall ManorUI.onCampaignButtonClick\nframes 10\nclick iconPanel/CampaignMapIcon(Clone)#1\nframes 10\nclick attackButton\nframes 10");
			s.Script("click storedMechListView/grid/ArmorIcon(Clone)#0\nclick storedMechListView/grid/ArmorIcon(Clone)#1\nclick storedSoldierListView/grid/SimpleSoldierIcon(Clone)");
			// The confirm button raises a CommonTip, and the battle starts after that tip is
			// confirmed.
			s.Script("click confirmButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 10");
			string won = s.FightToTheEnd();
			Assert.Contains("star3", won);
			Assert.Contains("winWidget", won);
			// Every campaign of the block has three stars: its box pays.
			s.Script("call DropListPane.exitBattle\nframes 40\ncall CampaignMapUI.viewAwardLoottable\nframes 10");
			Assert.Contains("sprite=yz_baoxiang2", s.Run("show awardBox"));
			Assert.Equal(80 + 50, Demo(s)["token"]);
			// The map's close button returns to the base's HUD.
			s.Script("click MissionAwardUI(Clone)/quedingButton2\nframes 3\nclick CampaignMapUI(Clone)/cpgMapWidget/closeBtn\nframes 10");
			Assert.Contains("mainWidget", s.Run("show Anchor/ManorUI(Clone)"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void APassedCampaignIsSweptPaidForAndResetUntilTheStaminaRunsShort()
	{
		using (Session s = new Session())
		{
			Stars(s, "CPG_1_1", 1);
			Stars(s, "CPG_1_3", 3);
			// As the asserts trace it, the first RushButton sweep uses this ticket and the count
			// goes from 10 to 9. The other nine sweeps are bought at 1 diamond each, and BuyButton
			// then resets the count to 10 for 20 diamonds.
			Demo(s)["sweepTicket"] = 1;
			s.Script(Login + "\ncall ManorUI.onCampaignButtonClick\nframes 10\nclick CampaignMapIcon(Clone)\nframes 10");
			Assert.Contains("CampaignName text=\"Supply Depot\"", s.Run("show GameLevelUI(Clone)"));
			s.Script("click RushButton\nframes 20");
			Assert.Contains("rushname text=\"Battle 1\"", s.Run("show ShowRushCampaignUI(Clone)"));
			Assert.Contains("text=\"9\"", s.Run("show rushTimesLabel"));
			s.Script("click RushTimesButton\nframes 5");
			Assert.Contains("cost [ff00ff]9 Diamond[-] to buy 9", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\nframes 10");
			Assert.Contains("text=\"0\"", s.Run("show rushTimesLabel"));
			s.Script("click BuyButton\nframes 10");
			Assert.Contains("text=\"10\"", s.Run("show rushTimesLabel"));
			Assert.Equal(80 - 9 - 20, Demo(s)["token"]);
			// Ten sweeps at 5 stamina each take 54 down to 4, which is too little for one more
			// sweep, so the next RushButton offers stamina instead.
			Assert.Equal(54 - 10 * 5, Demo(s)["stamina"]);
			s.Script("click RushButton\nframes 5");
			Assert.Contains("to buy[ffff00] 120 Stamina", s.Run("show tip"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void TheChallengesCountTheDaysAttemptsAndTheTimedDefenceIsHeldToTheEndOfItsWaves()
	{
		using (Session s = new Session())
		{
			// Set before login so the client starts at level 15.
			Demo(s)["level"] = 15.0;
			s.Script(Login + "\ncall ManorUI.onPVPClick\nframes 5");
			// The challenges count down from what the login brought: the arena's attempts, the expedition's resets.
			string challenges = s.Run("show ChallengeListUI(Clone)/scrollView");
			Assert.Contains("Remaining Arena time(s) [00ff00]5[-]", challenges);
			Assert.Contains("Remaining reset time(s) [00ff00]2[-]", challenges);
			s.Script("click scrollView/cardDefence\nframes 10");
			string list = s.Run("show DefendCpgUI(Clone)");
			Assert.Contains("nameLabel text=\"Hold the Line\"", list);
			Assert.Contains("Remaining defence time for today:3", list);
			s.Script("click DefendCpgButton(Clone)\nframes 10");
			string level = s.Run("show GameLevelUI(Clone)");
			Assert.Contains("CampaignName text=\"Hold the Line\"", level);
			Assert.Contains("chicken text=\"6/54\"", level);
			// The raiders come in waves, the later ones once the earlier are beaten.
			s.Script("click attackButton\nframes 10\nclick storedMechListView/grid/ArmorIcon(Clone)\nclick storedSoldierListView/grid/SimpleSoldierIcon(Clone)");
			s.Script("click confirmButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 10");
			Assert.Contains("winWidget", s.FightToTheEnd());
			s.Script("call DropListPane.exitBattle\nframes 40");
			// The win spent one defence attempt: 3 for today became 2.
			Assert.Contains("Remaining defence time for today:2", s.Run("show DefendCpgUI(Clone)"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void ExploringSpendsAChanceForLootAndAnotherChanceIsBought()
	{
		using (Session s = new Session())
		{
			// A single chance: exploring spends it at once and adds 50 money to the 1200 the demo
			// account holds.
			Demo(s)["exploreTimes"] = 1;
			s.Script(Login + "\ncall ManorUI.onExploreButtonClick\nframes 10");
			Assert.Contains("amountLabel text=\"50\"", s.Run("show ExploreUI(Clone)"));
			Assert.Equal(0, Demo(s)["exploreTimes"]);
			Assert.Equal(1200 + 50, Demo(s)["money"]);
			// Kept so the purchase is checked as a 20-diamond difference from whatever the balance
			// is at this point.
			int token = (int)Demo(s)["token"];
			// With none left, the explore button offers to buy one.
			s.Script("call ExploreUI.fanhui\nframes 5\ncall ManorUI.onExploreButtonClick\nframes 5");
			Assert.Contains("spend [ff00ff]20 Diamonds[-] to buy", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\nframes 10");
			Assert.Equal(1, Demo(s)["exploreTimes"]);
			Assert.Equal(token - 20, Demo(s)["token"]);
			Assert.Equal(0, s.ScriptErrors);
		}
	}
}
