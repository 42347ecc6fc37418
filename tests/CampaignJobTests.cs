using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class CampaignJobTests
{
	private const string Login = "type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20";

	/// <summary>The demo player as the server holds it.</summary>
	private static Dictionary<string, object> Demo(Session s)
	{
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
		return Regex.Matches(ui, @"CampaignMapIcon\(Clone\)").Count;
	}

	[Fact]
	public void TheMapShowsTheBlockAndItsEliteSideAndThreeStarsEverywhereTakeTheBoxOnce()
	{
		using (Session s = new Session())
		{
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
			Assert.Equal(1, Icons(s.Run("show iconPanel")));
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
			Assert.Equal(54 - 10 * 5, Demo(s)["stamina"]);
			s.Script("click RushButton\nframes 5");
			Assert.Contains("to buy[ffff00] 120 Stamina", s.Run("show tip"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void TheTimedDefenceIsListedFromTheChallengesAndItsLevelScreenOpens()
	{
		using (Session s = new Session())
		{
			Demo(s)["level"] = 5.0;
			s.Script(Login + "\ncall ManorUI.onPVPClick\nframes 5\nclick scrollView/cardDefence\nframes 10");
			string list = s.Run("show DefendCpgUI(Clone)");
			Assert.Contains("nameLabel text=\"Hold the Line\"", list);
			Assert.Contains("Remaining defence time for today:3", list);
			s.Script("click DefendCpgButton(Clone)\nframes 10");
			string level = s.Run("show GameLevelUI(Clone)");
			Assert.Contains("CampaignName text=\"Hold the Line\"", level);
			Assert.Contains("chicken text=\"6/54\"", level);
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void ExploringSpendsAChanceForLootAndAnotherChanceIsBought()
	{
		using (Session s = new Session())
		{
			Demo(s)["exploreTimes"] = 1;
			s.Script(Login + "\ncall ManorUI.onExploreButtonClick\nframes 10");
			Assert.Contains("amountLabel text=\"50\"", s.Run("show ExploreUI(Clone)"));
			Assert.Equal(0, Demo(s)["exploreTimes"]);
			Assert.Equal(1200 + 50, Demo(s)["money"]);
			int token = (int)Demo(s)["token"];
			s.Script("call ExploreUI.fanhui\nframes 5\ncall ManorUI.buyExploreTimesOnClick\nframes 5\ncall CommonTip.onConfirmButtonClick\nframes 10");
			Assert.Equal(1, Demo(s)["exploreTimes"]);
			Assert.Equal(token - 20, Demo(s)["token"]);
			Assert.Equal(0, s.ScriptErrors);
		}
	}
}
