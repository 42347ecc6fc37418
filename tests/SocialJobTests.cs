/*
 * Plays the social jobs through a Session. Each test logs in as one of the server's accounts with
 * LogIn, then drives the UI with call, click and type commands, letting frames pass between them,
 * and reads screen text with show. Alliance, chat and mail changes go through the server, so later
 * screens in the same session reflect them, and one test also reads the server's account record. A
 * tip read with show tip is closed with InfoTip.cb or CommonTip.onConfirmButtonClick before the
 * next step.
 */
using System;
using Xunit;

/// <summary>
/// The social jobs from the start: alliances, chat, mail, rankings. The guild button opens from
/// level 6 (GameConfiguration.allianceLevelLimit) and demo is level 3, so the alliance jobs are
/// played by the server's other accounts: zed (level 7, in no alliance) and rex (leader of the Iron
/// Legion: deputy Mara, member Ozzy, a join request from Zed).
/// </summary>
public class SocialJobTests
{
	/// <summary>
	/// Runs Session.Login for that account: the user name is also typed as the password, and 30
	/// frames pass for the base to open.
	/// </summary>
	private static void LogIn(Session s, string user)
	{
		s.Script(Session.Login(user));
	}

	/// <summary>
	/// zed sees the alliances listed, then finds one by searching the number 1001 and joins Iron
	/// Legion, which then counts 4 of 30 members with Zed among them. After zed quits, the select
	/// screen's quedingButton is refused with the 24-hour wait.
	/// </summary>
	[Fact]
	public void APlayerFindsSearchesAndJoinsAnAllianceThenQuitsIt()
	{
		using (Session s = new Session())
		{
			LogIn(s, "zed");
			s.Script("call ManorUI.onAllianceButtonClick\nframes 5");
			string list = s.Run("show SelectAllianceUI(Clone)/grid");
			Assert.Contains("alliancename text=\"Closed Ring\"", list);
			Assert.Contains("alliancename text=\"Star Wolves\"", list);
			s.Run("type selectNumber 1001");
			s.Script("call SelectAllianceUI.selectAllianceButton\nframes 5\nclick AllianceIcon(Clone)\nframes 5");
			Assert.Contains("Hold the line", s.Run("show SelectAllianceUI(Clone)/rightInfo"));
			s.Script("call SelectAllianceUI.joinButton\nframes 5");
			string info = s.Run("show Panel/AllianceInfoUI(Clone)");
			Assert.Contains("alliancename text=\"Iron Legion\"", info);
			// 4/30: Iron Legion held rex, Mara and Ozzy before zed joined.
			Assert.Contains("number text=\"4/30\"", info);
			Assert.Contains("allianceID text=\"Zed\"", info);

			s.Script("call AllianceInfoUI.exitButton\nframes 5");
			// The confirm answers the prompt that exitButton raised. Reopening the alliance button
			// then shows the select screen, where the wait after quitting applies.
			s.Script("call CommonTip.onConfirmButtonClick\nframes 5\ncall ManorUI.onAllianceButtonClick\nframes 5\ncall SelectAllianceUI.quedingButton\nframes 2");
			Assert.Contains("You quit the Guild just now, still need 24H", s.Run("show tip"));
		}
	}

	/// <summary>
	/// Creating with a blank name is refused first. Once a name is typed, the new guild opens with
	/// a Manage button for its founder. Choosing a side through choseLianbang sets the camp icon,
	/// and disbanding takes the guild off the list.
	/// </summary>
	[Fact]
	public void APlayerFoundsAnAllianceChoosesItsSideAndDisbandsIt()
	{
		using (Session s = new Session())
		{
			LogIn(s, "zed");
			s.Script("call ManorUI.onAllianceButtonClick\nframes 5\ncall SelectAllianceUI.createButton\ncall SelectAllianceUI.quedingButton\nframes 2");
			Assert.Contains("Guild name blank, unable to create!", s.Run("show tip"));
			// InfoTip.cb closes the blank-name tip so the name field can be typed.
			s.Script("call InfoTip.cb");
			s.Run("type SelectAllianceUI(Clone)/inputname Nova Guard");
			s.Script("call SelectAllianceUI.quedingButton\nframes 5");
			string info = s.Run("show Panel/AllianceInfoUI(Clone)");
			Assert.Contains("alliancename text=\"Nova Guard\"", info);
			Assert.Contains("exitButtonLabel text=\"Manage\"", info);
			// 30 frames pass before the money label is read, and it must then show 700.
			s.Run("frames 30");
			Assert.Contains("amountLabel text=\"700\"", s.Run("show moneyIcon"));

			s.Script("call AllianceInfoUI.onClickTeamButton\nframes 5");
			s.Script("call AllianceSideUI.choseLianbang\nframes 2\ncall CommonTip.onConfirmButtonClick\nframes 5\ncall ManorUI.onAllianceButtonClick\nframes 5");
			Assert.Contains("campIcon sprite=camp_haidao1", s.Run("show Panel/AllianceInfoUI(Clone)"));

			// For the leader, exitButton opens the apply list, whose onDismiss disbands the guild
			// once confirmed.
			s.Script("call AllianceInfoUI.exitButton\nframes 5");
			s.Script("call AllianceApplyListUI.onDismiss\nframes 2\ncall CommonTip.onConfirmButtonClick\nframes 5\ncall ManorUI.onAllianceButtonClick\nframes 5");
			Assert.DoesNotContain("Nova Guard", s.Run("show SelectAllianceUI(Clone)/grid"));
		}
	}

	/// <summary>
	/// rex opens Ozzy's row, promotes him, and is refused when he tries to expel a vice leader.
	/// After demoting him, the expel goes through with the confirm. Zed's join request is then
	/// agreed, and the member grid shows Zed next to Mara.
	/// </summary>
	[Fact]
	public void ALeaderPromotesExpelsAndAcceptsARequest()
	{
		using (Session s = new Session())
		{
			LogIn(s, "rex");
			s.Script("call ManorUI.onAllianceButtonClick\nframes 5\nclick AllianceMemberIcon(Clone)\nframes 3");
			Assert.Contains("name text=\"Ozzy\"", s.Run("show AllianceMemberPanel(Clone)"));
			s.Script("call AllianceMemberPanel.setViceLeader\nframes 3");
			Assert.Contains("job text=\"Vice leader\"", s.Run("show AllianceMemberPanel(Clone)"));
			s.Script("call AllianceMemberPanel.kickout\nframes 2");
			Assert.Contains("please demote first", s.Run("show tip"));
			// InfoTip.cb closes the refusal tip before setMember demotes Ozzy back to member.
			s.Script("call InfoTip.cb\ncall AllianceMemberPanel.setMember\nframes 3\ncall AllianceMemberPanel.kickout\nframes 2\ncall CommonTip.onConfirmButtonClick\nframes 5");
			Assert.DoesNotContain("Ozzy", s.Run("show Panel/AllianceInfoUI(Clone)/grid"));

			s.Script("call AllianceInfoUI.exitButton\nframes 5");
			Assert.Contains("playerName text=\"Zed\"", s.Run("show AllianceApplyListUI(Clone)/mailItemList"));
			s.Script("call EmailInfoItem.agreeButtonOnClick\nframes 5\ncall AllianceApplyListUI.fanhui\ncall ManorUI.onAllianceButtonClick\nframes 5");
			string members = s.Run("show Panel/AllianceInfoUI(Clone)/grid");
			Assert.Contains("allianceID text=\"Zed\"", members);
			Assert.Contains("allianceID text=\"Mara\"", members);
		}
	}

	/// <summary>
	/// rex sets Mass Treatment as the default ship tech, and the button label then reads Set
	/// already. After the gas donation the progress label reads 800/2000 and the gas label 1800.
	/// </summary>
	[Fact]
	public void AMemberDonatesGasToAShipTech()
	{
		using (Session s = new Session())
		{
			LogIn(s, "rex");
			s.Script("call ManorUI.onAllianceButtonClick\nframes 5");
			s.Script("call AllianceInfoUI.onClickShipButton\nframes 5");
			Assert.Contains("nameLabel text=\"Ion Cannon\"", s.Run("show Panel/AllianceInfoUI(Clone)/shipPanel"));
			// ShipTechIcon.onClick opens a tech panel, and setDefault marks that tech as the
			// default.
			s.Script("call ShipTechIcon.onClick\nframes 3\ncall ShipTechPanel.setDefault\nframes 3");
			string panel = s.Run("show ShipTechPanel(Clone)");
			Assert.Contains("techName text=\"Mass Treatment\"", panel);
			Assert.Contains("setDefaultButtonLabel text=\"Set already\"", panel);
			// The newest slider is the panel's gas slider: a tenth of the 8000 gas capacity.
			s.Script("call UISlider.set_value 0.1\ncall ShipTechPanel.gasValueChanged\ncall ShipTechPanel.donate\nframes 5");
			panel = s.Run("show ShipTechPanel(Clone)");
			Assert.Contains("processLabel text=\"800/2000\"", panel);
			Assert.Contains("capGas text=\"1800\"", panel);
		}
	}

	/// <summary>
	/// zed founds Nova Guard, so a guild channel exists, but the camp channel is refused because
	/// zed has no camp. The &amp; in the world message arrives as the fullwidth ＆, and the world
	/// channel also carries the line announcing the new guild. rex then talks in his camp, and that
	/// line does not appear in his guild channel.
	/// </summary>
	[Fact]
	public void ChatGoesToEachChannelAndASystemAnnouncementArrivesByListening()
	{
		using (Session s = new Session())
		{
			LogIn(s, "zed");
			s.Script("call ManorUI.onAllianceButtonClick\nframes 5\ncall SelectAllianceUI.createButton");
			s.Run("type SelectAllianceUI(Clone)/inputname Nova Guard");
			s.Script("call SelectAllianceUI.quedingButton\nframes 5\ncall AllianceInfoUI.fanhui\nframes 5\ncall ChatWidget.openChatWindow\nframes 2");
			s.Script("call ChatWindow.onClickTabBtnSide\nframes 2");
			Assert.Contains("Please join a Camp first", s.Run("show tip"));
			s.Script("call InfoTip.cb\ntype chatInput hello & all\ncall ChatWindow.onClickSendButton\nframes 3");
			s.Script("call ChatWindow.onClickTabBtnAlly\ntype chatInput guild talk\ncall ChatWindow.onClickSendButton\nframes 5");
			Assert.Contains("chatContent text=\"guild talk\"", s.Run("show ChatWindow(Clone)/widget"));
			// Ten frames on the world tab give the system announcement time to arrive by
			// listening.
			s.Script("call ChatWindow.onClickTabBtnWorld\nframes 10");
			string world = s.Run("show ChatWindow(Clone)/widget");
			Assert.Contains("chatContent text=\"hello ＆ all\"", world);
			Assert.Contains("created Guild [ee00ee]Nova Guard", world);

			// Rex (camp Honor) talks in his camp; his guild's channel does not show it.
			s.Script("call ManorUI.onLogoutButton\nframes 2\ncall CommonTip.onConfirmButtonClick\nframes 5");
			LogIn(s, "rex");
			s.Script("call ChatWidget.openChatWindow\nframes 2\ncall ChatWindow.onClickTabBtnSide\ntype chatInput camp talk\ncall ChatWindow.onClickSendButton\nframes 5");
			Assert.Contains("chatContent text=\"camp talk\"", s.Run("show ChatWindow(Clone)/widget"));
			s.Script("call ChatWindow.onClickTabBtnAlly\nframes 5");
			Assert.DoesNotContain("camp talk", s.Run("show ChatWindow(Clone)/widget"));
		}
	}

	/// <summary>
	/// demo claims the reward of mail 30301; the money icon then reads 1500 and the mail leaves the
	/// list. Accepting the invitation in mail 30303 removes it from the list, leaves Maintenance
	/// done in it, and puts demo into Iron Legion. The notice panel then shows its text.
	/// </summary>
	[Fact]
	public void MailIsReadItsRewardTakenAnInvitationAcceptedAndTheNoticesShown()
	{
		using (Session s = new Session())
		{
			LogIn(s, "demo");
			s.Script("call ManorUI.onEmailButtonClick\nframes 5\ncall EmailPanel.viewEmailContent 30301\nframes 5");
			string mail = s.Run("show EmailRewardPanel(Clone)");
			Assert.Contains("subject text=\"Welcome pack\"", mail);
			Assert.Contains("buttonText text=\"Claim\"", mail);
			s.Script("call EmailRewardPanel.getRewardButtonOnClick\nframes 30");
			Assert.Contains("amountLabel text=\"1500\"", s.Run("show moneyIcon"));
			Assert.DoesNotContain("Welcome pack", s.Run("show EmailPanel(Clone)/mailItemList"));
			// The claimed mail is viewed and claimed once more, which must give the
			// MAIL_REWARD_TAKEN tip.
			s.Script("call EmailPanel.viewEmailContent 30301\nframes 5\ncall EmailRewardPanel.getRewardButtonOnClick\nframes 3");
			Assert.Contains("(MAIL_REWARD_TAKEN)", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\ncall EmailRewardPanel.removeUIWithoutTween");

			s.Script("call EmailPanel.viewEmailContent 30303\nframes 5");
			Assert.Contains("subject text=\"Invite to join the Guild\"", s.Run("show EmailRewardPanel(Clone)"));
			s.Script("call EmailRewardPanel.agreeButtonOnClick\nframes 5");
			string list = s.Run("show EmailPanel(Clone)/mailItemList");
			Assert.DoesNotContain("Invite to join the Guild", list);
			Assert.Contains("Maintenance done", list);
			// The alliance is read from demo's server record rather than the screen, so the join
			// is proven on the server.
			Assert.Equal("Iron Legion", GameServer.Obj.GetString(GameServer.Obj.GetObj(s.Server.State.FindAccount("demo").Player, "alliance"), "name"));

			s.Script("call ManorUI.noticeButtonOnClick\nframes 5\ncall NoticePanel.noticeButtonOnClick\nframes 5");
			Assert.Contains("Welcome, Commanders!\nBuild your base", s.Run("show NoticePanel(Clone)/infoWidget"));
		}
	}

	/// <summary>
	/// Alliance rankings list Closed Ring, and in the cup rankings Vex comes before Rex.
	/// viewPlayerTeamOnClick on a ranking row opens a visit view whose opponent label reads Kai.
	/// </summary>
	[Fact]
	public void RankingsListPlayersAndAlliancesAndACupRowVisitsThatBase()
	{
		using (Session s = new Session())
		{
			LogIn(s, "demo");
			s.Script("call ManorUI.onRankinglistButtonClick\nframes 5\ncall RankingListPanel.touchAllianceButton\nframes 5");
			Assert.Contains("ranking text=\"Closed Ring\"", s.Run("show RankingListPanel(Clone)/rankingList"));
			s.Script("call RankingListPanel.touchCupButton\nframes 5");
			string cups = s.Run("show RankingListPanel(Clone)/rankingList");
			// The order is checked by where each name first appears in the printed list.
			Assert.True(cups.IndexOf("name text=\"Vex\"", StringComparison.Ordinal) < cups.IndexOf("name text=\"Rex\"", StringComparison.Ordinal));
			s.Script("call RankingItem.viewPlayerTeamOnClick\nframes 30");
			Assert.Contains("currOpponentNameLabel text=\"Kai\"", s.Run("show ViewModeManorUI(Clone)"));
		}
	}
}
