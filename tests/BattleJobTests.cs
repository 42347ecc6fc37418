using Xunit;

public class BattleJobTests
{
	private const string Login = "type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 10";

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

			string won = s.FightToTheEnd();
			Assert.Contains("winWidget", won);
			Assert.DoesNotContain("loseWidget", won);
			Assert.Contains("money text=\"100\"", won);
			Assert.Contains("gas text=\"150\"", won);
			Assert.Equal(3, Stars(s));

			s.Script("call DropListPane.exitBattle\nframes 10");
			Assert.Contains("ManorUI", s.Run("show"));
			s.Script("call GameManager.startPVEBattle CPG_1_2 7001,7011 SC_MARINE 0 0\nframes 5");
			string lost = s.FightToTheEnd();
			Assert.Contains("loseWidget", lost);
			Assert.Contains("money text=\"0\"", lost);
			Assert.Contains("DefeatTipsUI", s.Run("show"));
			Assert.Equal(0, Stars(s));
			// The defeat tips' research button leads back to the base, to the building techs.
			s.Script("click upgradeTechButton\nframes 20");
			Assert.Contains("ScienceTechPanel(Clone)", s.Run("show"));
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
			s.FightToTheEnd();
			string fight = s.Run("call DynBattleManager.getTotalFrames") + " stars " + Stars(s);

			s.Script("call DropListPane.exitBattle\nframes 10\ncall GameManager.doReplayBattle\nframes 5");
			string hud = s.Run("show BattleUI(Clone)");
			Assert.Contains("replayUI", hud);
			Assert.DoesNotContain("menuBtn", hud);
			string replay = s.FightToTheEnd();
			Assert.Contains("winWidget", replay);
			Assert.Equal(fight, s.Run("call DynBattleManager.getTotalFrames") + " stars " + Stars(s));
		}
	}
}
