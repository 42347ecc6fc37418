/*
 * Drives prefab wiring from a Session as a player would: the intro movie, a building advance gated
 * on research, a mech level-up, revenge in the defence log, and an alliance's member and campaign
 * tabs. Three tests end by requiring ScriptErrors to be 0, so any exception the engine logged
 * along the way fails them.
 */
using System.Collections.Generic;
using GameServer;
using Xunit;

/// <summary>
/// Parts that the prefabs join (a button's click list, a tween's finish, a child that starts hidden),
/// pressed from the start as a player presses them.
/// </summary>
public class WiringJobTests
{
	[Fact]
	public void TheIntroMovieLaunchesItsDropPodsAndEndsOnTheLoginScreen()
	{
		using (Session s = new Session())
		{
			// seconds advances time rather than frames. At 12 seconds the movie holds
			// KongJiangCang(Clone), and after 14 more the movie is gone and the login screen is
			// up.
			s.Script("call LoginUI.playMovie\nseconds 12");
			Assert.Contains("KongJiangCang(Clone)", s.Run("show Movie1Manager(Clone)"));
			s.Script("seconds 14");
			Assert.DoesNotContain("Movie1Manager", s.Run("show"));
			Assert.Contains("LoginUI(Clone)", s.Run("show"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	/// <summary>
	/// The confirm is first checked to do nothing. Structure Armor is then researched and the
	/// advance confirmed by buying the missing crystal. Finish now must leave LaserTower2(Clone) in
	/// the unit layer.
	/// </summary>
	[Fact]
	public void ABuildingsAdvanceIsConfirmedOnItsPanelOnceItsTechIsResearched()
	{
		using (Session s = new Session())
		{
			// A laser tower advances from its level 3.
			foreach (Dictionary<string, object> b in Obj.Items(Obj.GetObj(s.Server.State.FindAccount("ace").Player, "manor"), "buildings"))
				if (ManorRules.LabelOf(b) == "BC_LASER_TOWER")
					b["level"] = 3;
			s.Script(Session.Login("ace") + "\ntap LaserTower(Clone)\nframes 30\nclick NormalButton(Clone)[Evolve]\nframes 10");
			Assert.Contains("labelNextName text=\"Pulse Laser Tower\"", s.Run("show BuildingAdvancePanel(Clone)"));
			// Without Structure Armor the confirm does nothing.
			s.Script("click confirmBtn\nframes 5");
			// Since no CommonTip appears, the confirm did not even ask for payment.
			Assert.DoesNotContain("CommonTip", s.Run("show tip"));
			s.Script("call BuildingAdvancePanel.onClickCloseButton\nframes 5\ntap ResearchInstitute(Clone)\nframes 30\nclick NormalButton(Clone)[Research]\nframes 10");
			// Researched (200 crystal) and finished at once.
			s.Script("call ScienceItem[Structure Armor].OnClickButton\nframes 5\ncall SciencePane.OnClickUpgradeButton\nframes 10\ncall SciencePane.OnClickUpgradeButton\nframes 10");
			s.Script("call SciencePane.removeUIWithoutTween\nframes 5\ncall ScienceTechPanel.removeUIWithoutTween\nframes 5");
			// The 2000 crystal of the advance: the 200 missing are bought for 2 diamonds.
			s.Script("tap LaserTower(Clone)\nframes 30\nclick NormalButton(Clone)[Evolve]\nframes 10\nclick confirmBtn\nframes 3");
			Assert.Contains("[ff00ff]2 Diamonds[-] to buy [ffff00] 2000Crystal", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\nframes 40\ntap LaserTower(Clone)\nframes 30\nclick NormalButton(Clone)[Finish now]\nframes 40");
			Assert.Contains("LaserTower2(Clone)", s.Run("show ManorManager/UnitLayer"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	/// <summary>
	/// Before the level-up the value reads 900; afterwards it reads 990 with +90 beside it.
	/// </summary>
	[Fact]
	public void AMechsLevelUpCountsItsValuesUpToTheNewOnes()
	{
		using (Session s = new Session())
		{
			s.Script(Session.Login("demo") + "\ncall ManorUI.onMechButtonClick\nframes 5\nclick grid1/MechPane(Clone)\nframes 10");
			Assert.Contains("orgLabel text=\"900\"", s.Run("show WeaponInfo(Clone)"));
			// shengji starts the level-up, and 90 frames let the counting reach the new value.
			s.Script("call WeaponInfo.shengji\nframes 90");
			string info = s.Run("show WeaponInfo(Clone)");
			Assert.Contains("orgLabel text=\"990\"", info);
			Assert.Contains("addLabel text=\"+90\"", info);
		}
	}

	/// <summary>
	/// The revenge button follows revengeAble in the mail's campaignRecord on the server. Once it
	/// is set false and the panel reopened, Vex's row stays but has no button.
	/// </summary>
	[Fact]
	public void ADefenceLogOffersARevengeOnlyWhileItsRecordAllowsOne()
	{
		using (Session s = new Session())
		{
			string open = "call ManorUI.onEmailButtonClick\nframes 5\ncall EmailPanel.DefenseBattleLogButtonOnClick\nframes 5";
			s.Script(Session.Login("demo") + "\n" + open);
			Assert.Contains("revengeButton", s.Run("show EmailPanel(Clone)/mailItemList"));
			Dictionary<string, object> mail = (Dictionary<string, object>)Obj.GetList(s.Server.State.FindAccount("demo").Player, "defencePlunderMails")[0];
			// The change is made on the server's copy, so the panel is closed and opened again to
			// fetch it.
			Obj.GetObj(mail, "campaignRecord")["revengeAble"] = false;
			s.Script("call EmailPanel.removeUIWithoutTween\nframes 5\n" + open);
			string log = s.Run("show EmailPanel(Clone)/mailItemList");
			Assert.Contains("opponentName text=\"Vex\"", log);
			Assert.DoesNotContain("revengeButton", log);
		}
	}

	/// <summary>
	/// After luna logs in, the MissionAwardUI is closed through quedingButton2 before the alliance
	/// button is used. The member row must then open its panel, and the campaign tab must show
	/// today's remaining attempts.
	/// </summary>
	[Fact]
	public void AnAlliancesMemberRowOpensItsPanelAndTheZergTabListsTodaysAttempts()
	{
		using (Session s = new Session())
		{
			s.Script(Session.Login("luna") + "\nclick MissionAwardUI(Clone)/quedingButton2\nframes 2\ncall ManorUI.onAllianceButtonClick\nframes 5");
			s.Script("click AllianceMemberIcon(Clone)\nframes 3");
			Assert.Contains("AllianceMemberPanel(Clone)", s.Run("show"));
			s.Script("call AllianceMemberPanel.removeUIWithoutTween\nframes 3\ncall AllianceInfoUI.onClickCampaignButton\nframes 5");
			Assert.Contains("chanceRemainLabel text=\"Today remaining", s.Run("show Panel/AllianceInfoUI(Clone)/campaignPanel"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}
}
