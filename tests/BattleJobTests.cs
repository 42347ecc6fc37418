using System;
using Xunit;

public class BattleJobTests
{
	private const string Login = "type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 10";

	/// <summary>
	/// Runs the battle at the fast speed until the result screen opens, without a script error on
	/// the way; returns what the screen shows.
	/// </summary>
	private static string FightToTheEnd(Session s)
	{
		int errors = s.ScriptErrors;
		s.Run("call DynBattleManager.changeGameSpeed 3");
		for (int i = 0; i < 60; i++)
		{
			s.Run("frames 30");
			if (s.Run("show").Contains("DropListPane"))
			{
				Assert.Equal(errors, s.ScriptErrors);
				return s.Run("show DropListPane(Clone)");
			}
		}
		throw new Exception("the battle did not end");
	}

	private static int Stars(Session s)
	{
		return int.Parse(s.Run("call DynBattleManager.get_rank").Substring(2));
	}

	[Fact]
	public void AWonAndALostCampaignEndOnTheResultScreenWithTheirScoreAndLoot()
	{
		using (Session s = new Session())
		{
			s.Script(Login);
			s.Script("call GameManager.startPVEBattle CPG_1_1 7001,7011 SC_MARINE 0 0\nframes 10");
			string hud = s.Run("show BattleUI(Clone)");
			Assert.Contains("HeroButton(Clone)", hud);
			Assert.Contains("SoldierButton(Clone)", hud);
			Assert.Contains("moneyValue text=\"200\"", hud);
			// A squad of marines is dropped next to a mech for 50 of the money.
			s.Script("click SoldierButton(Clone)\ntap Warhound(Clone)\nframes 10");
			Assert.Contains("moneyValue text=\"150\"", s.Run("show BattleUI(Clone)"));
			Assert.Contains("Marine(Clone)", s.Run("show Marine(Clone)"));

			string won = FightToTheEnd(s);
			Assert.Contains("winWidget", won);
			Assert.DoesNotContain("loseWidget", won);
			Assert.Contains("money text=\"100\"", won);
			Assert.Contains("gas text=\"150\"", won);
			Assert.Equal(3, Stars(s));

			s.Script("call DropListPane.exitBattle\nframes 10");
			Assert.Contains("ManorUI", s.Run("show"));
			s.Script("call GameManager.startPVEBattle CPG_1_2 7001,7011 SC_MARINE 0 0\nframes 5");
			string lost = FightToTheEnd(s);
			Assert.Contains("loseWidget", lost);
			Assert.Contains("money text=\"0\"", lost);
			Assert.Contains("DefeatTipsUI", s.Run("show"));
			Assert.Equal(0, Stars(s));
		}
	}

	[Fact]
	public void TheReplayOfAFoughtBattleReachesTheSameEnd()
	{
		using (Session s = new Session())
		{
			s.Script(Login);
			s.Script("call GameManager.startPVEBattle CPG_1_1 7001,7011 SC_MARINE 0 0\nframes 10");
			s.Script("click SoldierButton(Clone)\ntap Raptor(Clone)\nframes 5");
			FightToTheEnd(s);
			string fight = s.Run("call DynBattleManager.getTotalFrames") + " stars " + Stars(s);

			s.Script("call DropListPane.exitBattle\nframes 10\ncall GameManager.doReplayBattle\nframes 5");
			Assert.Contains("replayUI", s.Run("show BattleUI(Clone)"));
			string replay = FightToTheEnd(s);
			Assert.Contains("winWidget", replay);
			Assert.Equal(fight, s.Run("call DynBattleManager.getTotalFrames") + " stars " + Stars(s));
		}
	}
}
