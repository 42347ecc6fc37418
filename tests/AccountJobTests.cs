/*
 * Drives the login, registration, server choice, phone binding, intro movie and logout screens
 * through a Session. The Session takes script commands such as type, click, call, frames and
 * seconds, and answers show with the named objects and their texts. Each test builds its own
 * Session in a using block, so it is disposed after the test. Assertions check the shown text of
 * tips and windows, the account fields the server stored, which can be read through
 * s.Server.State, and that no script error was counted.
 */
using Xunit;

public class AccountJobTests
{
	[Fact]
	public void TheServerListOffersTheLocalServerAndAClickChoosesIt()
	{
		using (Session s = new Session())
		{
			s.Run("call LoginUI.doXuanfu");
			string list = s.Run("show XuanfuUI(Clone)");
			Assert.Contains("name text=\"1 Local\"", list);
			// Clicking the server icon must copy its name into LoginUI's xuanfuName and close the
			// list window; a bare show lists the whole screen, where XuanfuUI must no longer
			// appear.
			s.Run("click servers/ServerIcon(Clone)");
			Assert.Contains("xuanfuName text=\"1 Local\"", s.Run("show LoginUI(Clone)"));
			Assert.DoesNotContain("XuanfuUI", s.Run("show"));
		}
	}

	[Fact]
	public void ARegisteredAccountLogsInAndANewOneCreatesItsCommander()
	{
		using (Session s = new Session())
		{
			// frames 3 lets the reply to the register request arrive and be handled before the tip
			// is read. The tip's callback then opens the commander screen, whose name field comes
			// pre-filled with two capitalised words run together, as the regex checks.
			s.Script("type userNameInput newbie\ntype passWordInput pw1\ncall LoginUI.onRegisterButtonClick\nframes 3");
			Assert.Contains("Register successfully", s.Run("show tip"));
			s.Script("call InfoTip.cb\nframes 3");
			string create = s.Run("show CreatePlayerUI(Clone)");
			Assert.Matches("nameInput input=\"[A-Z][a-z]+[A-Z][a-z]+\"", create);
			// The name holds & and =, the characters a url-encoded form splits on. The name the
			// server stores must equal it exactly, so it reached the server whole.
			s.Script("type nameInput Rock&Roll=1\nclick createButton\nframes 3");
			Assert.Contains("welcome, our conquest", s.Run("show tip"));
			Assert.Equal("Rock&Roll=1", s.Server.State.FindAccount("newbie").Player["name"]);
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void AWrongPasswordShowsTheErrorTipAndNothingElse()
	{
		using (Session s = new Session())
		{
			// A refused login must leave LoginUI on screen and must not start LoadingUI.
			s.Script("type userNameInput demo\ntype passWordInput wrong\ncall LoginUI.onLoginButtonClick\nframes 3");
			Assert.Contains("Incorrect password", s.Run("show tip"));
			Assert.Contains("LoginUI(Clone)", s.Run("show"));
			Assert.DoesNotContain("LoadingUI", s.Run("show"));
		}
	}

	[Fact]
	public void ATakenNameIsRefusedInTheGamesWordsAndAPasswordWithAnAmpersandIsKeptWhole()
	{
		using (Session s = new Session())
		{
			// kai already exists in the server state, so registering it is refused, and the
			// server's message appears verbatim as the tip's info text.
			s.Script("type userNameInput kai\ntype passWordInput other\ncall LoginUI.onRegisterButtonClick\nframes 3");
			Assert.Contains("info text=\"User already exists, please try again.\"", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\ntype userNameInput quill\ntype passWordInput qu1ll&7b\ncall LoginUI.onRegisterButtonClick\nframes 3");
			// quill was just registered with qu1ll&7b. A login with qu1ll&xx shares only the part
			// before the & and must fail, which it would not if the stored password had been cut
			// at the &.
			s.Script("type passWordInput qu1ll&xx\ncall LoginUI.onLoginButtonClick\nframes 3");
			Assert.Contains("Incorrect password", s.Run("show tip"));
		}
	}

	[Fact]
	public void TheProfileBindsAPhoneNumberTheServerTakes()
	{
		using (Session s = new Session())
		{
			s.Script("type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20\ncall ManorUI.onPlayerButtonClick\nframes 5");
			// 1.5 is a number to the screen but no phone number to the server.
			s.Script("call PlayerInfo.onClickBindingPhoneButton\nframes 5\ntype inputLabel 1.5\ncall BindingPhoneNumberUI.quedingButton\nframes 3");
			Assert.Contains("PARAM_INVALID", s.Run("show tip"));
			// After the error is dismissed, a valid number is accepted: the profile shows it and
			// the binding window closes.
			s.Script("call CommonTip.onConfirmButtonClick\ntype inputLabel 13712345678\ncall BindingPhoneNumberUI.quedingButton\nframes 3");
			Assert.Contains("phoneNumber text=\"13712345678\"", s.Run("show PlayerInfo(Clone)"));
			Assert.DoesNotContain("BindingPhoneNumberUI", s.Run("show"));
		}
	}

	[Fact]
	public void ACommanderCreatedAfterTheIntroLandsByTheMovieThenEntersTheBase()
	{
		using (Session s = new Session())
		{
			// seconds 26 lets the intro movie run out before registering. After the commander is
			// created, the BuildingAssembly scene plays first, and ManorUI is not yet shown.
			s.Script("call LoginUI.playMovie\nseconds 26\ntype userNameInput hale\ntype passWordInput h4lepw\ncall LoginUI.onRegisterButtonClick\nframes 3\ncall InfoTip.cb\nframes 5");
			s.Script("type nameInput Halcyon\nclick createButton\nframes 3\ncall InfoTip.cb\nseconds 9");
			Assert.Contains("BuildingAssembly(Clone) [BuildingAssembly]", s.Run("show BuildingAssembly(Clone)"));
			Assert.DoesNotContain("ManorUI", s.Run("show"));
			// Five more seconds and 30 frames let the assembly finish, after which ManorUI shows
			// the new commander's name.
			s.Script("seconds 5\nframes 30");
			Assert.Contains("playerName text=\"Halcyon\"", s.Run("show ManorUI(Clone)/playerName"));
		}
	}

	[Fact]
	public void LoggingOutClosesEveryWindowAndTheGuide()
	{
		using (Session s = new Session())
		{
			((System.Collections.Generic.Dictionary<string, object>)((System.Collections.Generic.List<object>)s.Server.State.FindAccount("demo").Player["dailyMissions"])[0])["goalProgress"] = 1;
			// The server edit above sets the first daily mission's goalProgress to 1 before login,
			// so its complete button works. Completing it opens a level-up pane, and after that
			// pane is closed a guide item is on screen.
			s.Script("type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20\ncall ManorUI.onDailyMissionButtonClick\nframes 5\ncall MissionIcon.completeButton\nframes 10\nclick LevelUpPane(Clone)/closeButton\nframes 3");
			Assert.Contains("GuideItem", s.Run("show GuidePanel"));
			// Logout asks for confirmation. Once confirmed, the guide and both mission windows
			// must be gone and LoginUI must be back.
			s.Script("call ManorUI.onLogoutButton\nframes 2\ncall CommonTip.onConfirmButtonClick\nframes 10");
			string screen = s.Run("show");
			Assert.DoesNotContain("GuideItem", screen);
			Assert.DoesNotContain("MissionAwardUI", screen);
			Assert.DoesNotContain("MissionUI", screen);
			Assert.Contains("LoginUI(Clone)", screen);
			Assert.Equal(0, s.ScriptErrors);
		}
	}
}
