/*
 * Plays whole battles through a Session: campaign wins and losses, a map campaign with a mech
 * skill, the alliance's zerg attack, and replays from the arena log and from the mails. Attack
 * picks the army on the level screen and confirms it. FightToTheEnd's returned text is checked for
 * the result widgets and loot, and Stars reads the battle manager's rank. After each battle,
 * DropListPane.exitBattle leaves the result screen, and the tests check which screen comes back.
 */
using System.Collections.Generic;
using GameServer;
using Xunit;

public class BattleJobTests
{
	private const string Login = "type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 10";

	/// <summary>The level screen's attack: the first two mechas and the first soldiers, confirmed.</summary>
	private static void Attack(Session s)
	{
		// #0 and #1 select the first and second ArmorIcon of the stored mech grid.
		s.Script("click attackButton\nframes 10\nclick storedMechListView/grid/ArmorIcon(Clone)#0\nclick storedMechListView/grid/ArmorIcon(Clone)#1");
		// Confirming the army opens a CommonTip, which must be confirmed too before the battle
		// starts.
		s.Script("click storedSoldierListView/grid/SimpleSoldierIcon(Clone)#0\nclick confirmButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 10");
	}

	private static int Stars(Session s)
	{
		// Skips the first two characters of the call's answer and parses the rest as the rank, the
		// star count.
		return int.Parse(s.Run("call DynBattleManager.get_rank").Substring(2));
	}

	[Fact]
	public void AWonAndALostCampaignEndOnTheResultScreenWithTheirScoreAndLoot()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onCampaignButtonClick\nframes 10\nclick iconPanel/CampaignMapIcon(Clone)#0\nframes 10");
			Attack(s);
			string hud = s.Run("show BattleUI(Clone)");
			Assert.Contains("HeroButton(Clone)", hud);
			Assert.Contains("SoldierButton(Clone)", hud);
			// The battle starts with 200 money. The marine squad costs 50, leaving the 150 checked
			// below.
			Assert.Contains("moneyValue text=\"200\"", hud);
			// A squad of marines is dropped next to a mech for 50 of the money.
			s.Script("click SoldierButton(Clone)\ntap Warhound(Clone)\nframes 10");
			Assert.Contains("moneyValue text=\"150\"", s.Run("show BattleUI(Clone)"));
			Assert.Contains("Marine(Clone)", s.Run("show Marine(Clone)"));

			// The won battle pays 100 money and 150 gas and ranks 3 stars.
			string won = s.FightToTheEnd();
			Assert.Contains("winWidget", won);
			Assert.DoesNotContain("loseWidget", won);
			Assert.Contains("money text=\"100\"", won);
			Assert.Contains("gas text=\"150\"", won);
			Assert.Equal(3, Stars(s));

			// The army choice offers the same army again.
			s.Script("call DropListPane.exitBattle\nframes 40\nclick iconPanel/CampaignMapIcon(Clone)#1\nframes 10");
			s.Script("click attackButton\nframes 10\nclick confirmButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 10");
			// The second map icon's battle is lost: no money is paid, the defeat tips appear and
			// the rank is 0.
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
	public void AMapCampaignSellsTheSoldiersAtTheirPriceCastsTheMechSkillAndEndsBackOnTheMap()
	{
		using (Session s = new Session())
		{
			s.Script("type userNameInput zed\ntype passWordInput zed\ncall LoginUI.onLoginButtonClick\nframes 30\ncall ManorUI.onCampaignButtonClick\nframes 10");
			s.Script("click iconPanel/CampaignMapIcon(Clone)#0\nframes 10\nclick attackButton\nframes 10");
			s.Script("click storedMechListView/grid/ArmorIcon(Clone)\nclick storedSoldierListView/grid/SimpleSoldierIcon(Clone)\nclick confirmButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 10");
			// The Firebats cost 30 of the battle's money a squad of one.
			Assert.Contains("price text=\"30\"", s.Run("show BattleUI(Clone)/sbWidget"));
			s.Script("click SoldierButton(Clone)\ntap Raptor(Clone)\nframes 10");
			// One Firebat squad at 30 leaves 200 - 30 = 170, and the build limit label counts it
			// as 1 of 20.
			Assert.Contains("moneyValue text=\"170\"", s.Run("show BattleUI(Clone)/moneyValue"));
			Assert.Contains("text=\"1/20\"", s.Run("show BattleUI(Clone)/soldierBuildLimitLabel"));
			Assert.Contains("winWidget", s.FightToTheEnd());

			// The map opens again after the battle, also after one on the elite side.
			s.Script("call DropListPane.exitBattle\nframes 40");
			Assert.Contains("labelBlockName text=\"Outpost Ridge\"", s.Run("show CampaignMapUI(Clone)"));
			s.Script("call CampaignMapUI.eliteButtonClick\nframes 10\nclick iconPanel/CampaignMapIcon(Clone)\nframes 10\nclick attackButton\nframes 10");
			s.Script("click confirmButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 10");
			// Once its energy is full, the Raptor's skill aims within its scope and strikes.
			s.Script("frames 500\nclick HeroButton(Clone)\nframes 2");
			Assert.Contains("RangeIndicator(Clone)", s.Run("show Raptor(Clone)"));
			// The tap at 50, 90 on the battle ground aims the skill; four frames later a SkillCast
			// object sits under the Raptor.
			s.Script("tap BattleGround 50 90\nframes 4");
			Assert.Contains("SkillCast(Clone)", s.Run("show Raptor(Clone)"));
			Assert.Contains("winWidget", s.FightToTheEnd());
			s.Script("call DropListPane.exitBattle\nframes 40");
			Assert.Contains("labelBlockName text=\"Outpost Ridge\"", s.Run("show CampaignMapUI(Clone)"));
			// Back on the normal side, the second map icon opens the level screen of the next
			// campaign, Ridge Fortress.
			s.Script("call CampaignMapUI.normalButtonOnClick\nframes 10");
			Assert.Contains("CampaignName text=\"Ridge Fortress\"", s.Script("click iconPanel/CampaignMapIcon(Clone)#1\nframes 10\nshow GameLevelUI(Clone)"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void AZergAttackOfTheAlliancePaysForEachWaveDestroyedAndSpendsAnAttempt()
	{
		using (Session s = new Session())
		{
			// ace's login shows a MissionAwardUI, and its quedingButton2 is clicked before the
			// alliance buttons are used.
			s.Script("type userNameInput ace\ntype passWordInput ace\ncall LoginUI.onLoginButtonClick\nframes 30\nclick MissionAwardUI(Clone)/quedingButton2\nframes 3");
			s.Script("call ManorUI.onAllianceButtonClick\nframes 5\ncall AllianceInfoUI.onClickCampaignButton\nframes 5\ncall AllianceCampaignIcon.onClickStartCampaign\nframes 5");
			Attack(s);
			string result = s.FightToTheEnd();
			// Two insect waves wiped out pay 600 money, and the server's restZergAtkCampaignTimes
			// becomes 2, which the campaign tab shows as Today remaining 2.
			Assert.Contains("waveLabel text=\"Wipe out [ff7f00]2[-] group insects\"", result);
			Assert.Contains("money text=\"600\"", result);
			Dictionary<string, object> ace = s.Server.State.FindAccount("ace").Player;
			Assert.Equal(2, Obj.GetInt(Obj.GetObj(ace, "allianceData"), "restZergAtkCampaignTimes"));
			// Back on the alliance screen's zerg tab.
			s.Script("call DropListPane.exitBattle\nframes 40");
			Assert.Contains("chanceRemainLabel text=\"Today remaining 2\"", s.Run("show Panel/AllianceInfoUI(Clone)/campaignPanel"));
		}
	}

	[Fact]
	public void TheReplayOfAFoughtBattleReachesTheSameEnd()
	{
		using (Session s = new Session())
		{
			// Ace challenges the arena's newest opponent with the Raptor; the arena's log replays it.
			s.Script("type userNameInput ace\ntype passWordInput ace\ncall LoginUI.onLoginButtonClick\nframes 30\nclick MissionAwardUI(Clone)/quedingButton2\nframes 3");
			s.Script("call ManorUI.onArenaButtonClick\nframes 10\ncall OpponentIcon.challengeButtonOnClick\nframes 10");
			s.Script("click storedMechListView/grid/ArmorIcon(Clone)\nclick confirmButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 10");
			s.FightToTheEnd();
			// The total frames and the stars are joined into one string, so the replay must match
			// both.
			string fight = s.Run("call DynBattleManager.getTotalFrames") + " stars " + Stars(s);

			s.Script("call DropListPane.exitBattle\nframes 30\ncall ArenaUI.battleLogButtonOnClick\nframes 5\ncall BattleLogItem.buttonOnClick\nframes 20");
			string hud = s.Run("show BattleUI(Clone)");
			Assert.Contains("replayUI", hud);
			// A replay's HUD has replayUI and no menuBtn.
			Assert.DoesNotContain("menuBtn", hud);
			s.FightToTheEnd();
			Assert.Equal(fight, s.Run("call DynBattleManager.getTotalFrames") + " stars " + Stars(s));

			// The defence log in the mails holds its battle, replayed to its star.
			s.Script("call DropListPane.exitBattle\nframes 30\ncall ManorUI.onEmailButtonClick\nframes 5\ncall EmailPanel.DefenseBattleLogButtonOnClick\nframes 5");
			s.Script("call CampaignRecordItem.viewViedoButtonOnClick\nframes 20");
			Assert.Contains("replayUI", s.Run("show BattleUI(Clone)"));
			s.FightToTheEnd();
			// The defence battle from the mails replays to 1 star.
			Assert.Equal(1, Stars(s));
		}
	}
}
