/*
 * Drives the client against the in-process server as the demo account through scripted UI steps.
 * Each test checks both what the screens show and the account's record on the server. Each test
 * opens its own Session and may first edit the demo's server-side record, so the client loads that
 * state at login. It then runs the Login script and the screen's commands, reading results with
 * show and through Demo. The expected figures follow the demo's starting balances, such as 80
 * diamonds and 1200 gold, through the rewards and costs each step applies.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The reward jobs from the start, logged in as demo: missions, sign-in, events, chests, stores,
/// recharge and VIP, the level-up popup with the guide, and the staff tools.
/// </summary>
public class RewardJobTests
{
	/// <summary>
	/// Logs in as demo and waits 20 frames for the base, where Session.Login waits 30.
	/// </summary>
	private const string Login = "type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20";

	/// <summary>
	/// Returns the server's live player dictionary for demo. Writing to it changes what the server
	/// sends to the client, and reading it shows what the server stored.
	/// </summary>
	private static Dictionary<string, object> Demo(Session s)
	{
		return s.Server.State.FindAccount("demo").Player;
	}

	/// <summary>Counts the demo's store purchase of the day, which its daily mission asks for.</summary>
	private static void BoughtToday(Session s)
	{
		((Dictionary<string, object>)((List<object>)Demo(s)["dailyMissions"])[0])["goalProgress"] = 1;
	}

	[Fact]
	public void AReachedMissionPaysItsRewardAndOneNotDoneIsRefused()
	{
		using (Session s = new Session())
		{
			// Marks the daily purchase before login, so the daily mission is already reached when
			// the mission screen loads.
			BoughtToday(s);
			s.Script(Login + "\ncall ManorUI.onMissionButtonClick\nframes 5");
			Assert.Contains("missionName text=\"Commander\"", s.Run("show MissionUI(Clone)"));
			// Completing the first listed mission, which isn't done, is refused with
			// MISSION_NOT_COMPLETED.
			s.Script("call MissionIcon.completeButton\nframes 3");
			Assert.Contains("MISSION_NOT_COMPLETED", s.Run("show tip"));
			// Switching to the daily list and completing the reached mission opens the award
			// screen with an experience icon.
			s.Script("call MissionUI.dailyMissionOnClick\nframes 3\ncall MissionIcon.completeButton\nframes 5");
			Assert.Contains("EXPAttributeIcon(Clone)", s.Run("show MissionAwardUI(Clone)"));
			// The reward raises money from the starting 1200 to 1250.
			Assert.Equal(1250, (int)Demo(s)["money"]);
			// Closing the award screen and then the mission screen removes MissionUI from the
			// scene.
			s.Script("click MissionAwardUI(Clone)/quedingButton2\nframes 3\nclick MissionUI(Clone)/closeButton\nframes 5");
			Assert.DoesNotContain("MissionUI(Clone)", s.Run("show"));
		}
	}

	[Fact]
	public void SigningInPaysTheDayAMakeUpSignCostsDiamondsAndTheSeventhLoginDayPays()
	{
		using (Session s = new Session())
		{
			// Six login days, the last one before today: today's login is the seventh.
			Demo(s)["loginDays"] = 6;
			Demo(s)["lastLoginDay"] = "2000-01-01";
			s.Script(Login);
			// The sign-in button gains its red point only after it has been clicked.
			Assert.DoesNotContain("redPoint", s.Run("show diandaobutton"));
			s.Script("call ManorUI.onClickQianDaoButton\nframes 5");
			Assert.Contains("redPoint", s.Run("show diandaobutton"));
			// Signing today sets signed days to 1. A make-up sign then adds a second day and shows
			// 2 make-up signs remaining.
			s.Script("call SignUI.qiandaoButton\nframes 5");
			Assert.Contains("Signed Days: 1", s.Run("show label31"));
			s.Script("call SignUI.buqianButton\nframes 5");
			Assert.Contains("Signed Days: 2", s.Run("show label31"));
			Assert.Contains("[ffff00]2[-]", s.Run("show shengyuBuqian"));
			// A second sign on the same day is refused.
			s.Script("call SignUI.qiandaoButton\nframes 3");
			Assert.Contains("Signed today!", s.Run("show tip"));
			// Clicking the login-day item pays 50 diamonds. The token total is the 80 start, minus
			// 20 for the make-up sign, plus 50.
			s.Script("click signItemGrid/NoticeInfoItem(Clone)\nframes 5");
			Assert.Contains("text=\"50\"", s.Run("show MissionAwardUI(Clone)"));
			Assert.Equal(80 - 20 + 50, (int)Demo(s)["token"]);
		}
	}

	[Fact]
	public void TheEventsListShowsThePromotionsAndTheSignInEventLeadsToSigningIn()
	{
		using (Session s = new Session())
		{
			// The events list opens on the seven-day login event. Choosing the next item shows the
			// growth plan without the sign widget.
			s.Script(Login + "\ncall ManorUI.noticeButtonOnClick\nframes 5");
			Assert.Contains("nameLabel text=\"Seven-day login\"", s.Run("show infoWidget"));
			s.Script("click NoticeItem(Clone)\nframes 3");
			Assert.Contains("nameLabel text=\"Growth plan\"", s.Run("show infoWidget"));
			Assert.DoesNotContain("signWidget", s.Run("show infoWidget"));
			// The panel's go button opens SignUI.
			s.Script("call NoticePanel.qianwangButtonOnclick\nframes 5");
			Assert.Contains("SignUI(Clone)", s.Run("show"));
			// The titan button draws from the titan lucky draw for 50 of the 80 diamonds; the next is short.
			s.Script("call SignUI.onClickCloseBtn\nframes 3\ncall ManorUI.titanBtnClick\nframes 5");
			Assert.Contains("50 Diamonds", s.Run("show tip"));
			// Confirming draws after a five-second reveal and leaves 30 of the 80 diamonds.
			s.Script("call CommonTip.onConfirmButtonClick\nframes 5\nseconds 5");
			Assert.Contains("MaterialIcon(Clone)", s.Run("show gridOne"));
			Assert.Equal(30, (int)Demo(s)["token"]);
			s.Script("click ShowChestUI(Clone)/quedingButton\nframes 5\ncall ManorUI.titanBtnClick\nframes 5\ncall CommonTip.onConfirmButtonClick\nframes 3");
			Assert.Contains("Insufficient Diamonds", s.Run("show tip"));
		}
	}

	[Fact]
	public void AChestDrawsOnceForFreeTenTimesForGoldAndRevealsWhatItGave()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onChestButtonClick\nframes 5");
			// The single gold draw is priced Free, while the ten-draw diamond button is refused
			// for lack of diamonds.
			Assert.Contains("jinbiMoney text=\"Free\"", s.Run("show ChestUI(Clone)"));
			s.Script("call ChestUI.zuanshiTurnOverTenButton\nframes 3");
			Assert.Contains("Insufficient Diamonds", s.Run("show tip"));
			// The free gold draw shows its one item in gridOne after the wait.
			s.Script("call ChestUI.jinbiTurnOverButton\nframes 3\nseconds 5");
			Assert.Contains("MaterialIcon(Clone)", s.Run("show gridOne"));
			s.Script("click ShowChestUI(Clone)/quedingButton\nframes 5\ncall ChestUI.jinbiTurnOverTenButton\nframes 3\nseconds 4.4");
			// The ten draws are revealed one at a time, 0.3 s apart, after the 4 s wait.
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(s.Run("show gridTen"), "MaterialIcon\\(Clone\\)"));
			// The 4.4 and 4.6 seconds add up to 9 s, by which all ten draws are shown. The ten
			// gold draws cost 900 of the 1200 gold, the single draw having been free.
			s.Script("seconds 4.6");
			Assert.Equal(10, System.Text.RegularExpressions.Regex.Matches(s.Run("show gridTen"), "MaterialIcon\\(Clone\\)").Count);
			Assert.Equal(1200 - 900, (int)Demo(s)["money"]);
			// The free diamond draw builds the drawn plan's mech in the 3-D reveal.
			s.Script("click ShowChestUI(Clone)/quedingButton\nframes 5\ncall ChestUI.zuanshiTurnOverButton\nframes 3\nseconds 8");
			Assert.Contains("Plan[-]", s.Run("show mechName"));
		}
	}

	[Fact]
	public void AStoreSellsALimitedPackRefreshesForDiamondsAndSaysWhenGoldIsShort()
	{
		using (Session s = new Session())
		{
			// Opens the store's gift-bag tab and buys one limited pack, which uses one of its two
			// daily purchases.
			s.Script(Login + "\ncall ManorUI.onStoreButtononClick\nframes 5\ncall StorePanel.giftBagButtonOnClick\nframes 5");
			s.Script("click LimitBagIcon(Clone)\nframes 3\ncall LimitBagPanel.buyBagButtonOnClick\nframes 5");
			Assert.Contains("Daily purchase:1/2", s.Run("show limitGoodsList"));
			// In the mystical store, a gold-priced item is refused for lack of gold.
			s.Script("call StorePanel.mistycalButtonOnClick\nframes 5\nclick goodsList/MaterialIcon(Clone)\nframes 3");
			Assert.Contains("Insufficient Gold", s.Run("show tip"));
			// The refresh costs diamonds and needs confirming; afterwards the header shows credit
			// 60 and gold 400.
			s.Script("call StorePanel.refreshButtonOnClick\nframes 2\ncall CommonTip.onConfirmButtonClick\nframes 5");
			Assert.Contains("creditResource text=\"60\"", s.Run("show creditResource"));
			Assert.Contains("goldResource text=\"400\"", s.Run("show goldResource"));
			// The exchange stores: Warhound plans for 10 of the 30 almighty plans, an engine for 30 of the 40 equipment parts.
			s.Script("call StorePanel.removeUIWithoutTween\nframes 2\ncall ManorUI.openConversionStorePanel\nframes 5");
			s.Script("click LimitBagIcon(Clone)[Warhound plans]\nframes 3\ncall LimitBagPanel.buyBagButtonOnClick\nframes 5");
			// 10 of the 30 almighty plans are spent, leaving 20.
			Assert.Contains("Label text=\"20\"", s.Run("show lantuBG"));
			s.Script("call StorePanel.accessoryButtonOnclick\nframes 5\nclick LimitBagIcon(Clone)[Ion Engine]\nframes 3\ncall LimitBagPanel.buyBagButtonOnClick\nframes 5");
			// 30 of the 40 equipment parts are spent on the engine, leaving 10.
			Assert.Contains("Label text=\"10\"", s.Run("show lingjianBG"));
			// Armory.Count reads the server's stored record, so these two checks confirm that both
			// exchanges reached the demo's account.
			Assert.Equal(12 + 5, GameServer.Armory.Count(Demo(s), "materials", "MAT_BP_WARHOUND"));
			Assert.Equal(2, GameServer.Armory.Count(Demo(s), "accessorys", "ACC_ENGINE"));
		}
	}

	[Fact]
	public void ARechargeStaysUnpaidOnTheServerAndThroughThePlatform()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onRechargeButtonClick\nframes 5");
			Assert.Contains("leftvip text=\"VIP0\"", s.Run("show leftvip"));
			Assert.Contains("Buy stamina 3 times a day", s.Run("show RechargeUI(Clone)"));
			// On the default platform, tapping a recharge item is refused as not paid.
			s.Script("click RechargeIcon(Clone)\nframes 3");
			Assert.Contains("RECHARGE_NOT_PAID", s.Run("show tip"));
			// The client runs in the session's own load context, so Platform has to be set on that
			// context's FrameLoop type. Even through Android the tap pays nothing: diamonds stay
			// at 80 and the month card stays at 0 days.
			s.Type("UnityEngine", "UnityEngine.FrameLoop").GetField("Platform").SetValue(null, UnityEngine.RuntimePlatform.Android);
			s.Script("click RechargeIcon(Clone)\nframes 3");
			Assert.Equal(80, (int)Demo(s)["token"]);
			Assert.Equal(0, (int)Demo(s)["monthCardLastDays"]);
		}
	}

	[Fact]
	public void ALevelUpShowsThePopupAndThenTheGuidePointsAtTheCampaignButton()
	{
		using (Session s = new Session())
		{
			// Completing the reached daily mission gives demo enough experience to go from level 3
			// to 4, which opens LevelUpPane.
			BoughtToday(s);
			s.Script(Login + "\ncall ManorUI.onDailyMissionButtonClick\nframes 3\ncall MissionIcon.completeButton\nframes 10");
			Assert.Contains("levelLabel text=\"3  ->  4\"", s.Run("show LevelUpPane(Clone)"));
			// Closing the popup starts the guide, whose arrow and text point at the campaign
			// button.
			s.Script("click LevelUpPane(Clone)/closeButton\nframes 3");
			string guide = s.Run("show GuidePanel");
			Assert.Contains("GuideArrow(Clone)", guide);
			Assert.Contains("Now let us take the initiative", guide);
			// Level 4 is even: the platform's AD popup opens too.
			Assert.Contains("ADBannerPanel(Clone) [ADBannerPanel]", s.Run("show Anchor"));
			// Clicking the button the guide points at clears its guide items.
			s.Script("click campaignButton\nframes 3");
			Assert.DoesNotContain("GuideItem", s.Run("show GuidePanel"));
		}
	}

	[Fact]
	public void TheStaffStartShowsTheServersFigures()
	{
		// The staff start skips login and opens the revenue screen.
		using (Session s = new Session(staff: true))
		{
			s.Script("frames 5");
			// Counts the server's accounts that hold a player record; the screen must show this
			// number as the total of roles.
			int players = s.Server.State.Accounts.FindAll(a => a.Player != null).Count;
			string money = s.Run("show MoneyUI(Clone)");
			Assert.Contains("Total role [ffff00]" + players + "[-]", money);
			Assert.Contains("name text=\"Local\"", money);
			Assert.DoesNotContain("LoginUI", s.Run("show"));
		}
	}

	[Fact]
	public void TheTestToolsAreThereOnTheTestPlatform()
	{
		using (Session s = new Session())
		{
			// The log window collects both debug and info lines, and JustInfo hides the debug
			// ones.
			s.Script("call LogDisplay.DebugLog ready\ncall LogDisplay.InfoLog steady\nframes 1");
			string log = s.Run("show setLogWindowActive(Clone)");
			Assert.Contains("Debug : ready", log);
			Assert.Contains("Info : steady", log);
			s.Script("call LogDisplay.JustInfo");
			Assert.DoesNotContain("Debug : ready", s.Run("show setLogWindowActive(Clone)"));
			s.Script(Login);
			Assert.Contains("cheatButton", s.Run("show ManorUI(Clone)"));
			// Keeps a reference to the server's own mechs list, so the count taken after the call
			// sees whatever the call added.
			System.Collections.Generic.List<object> mechs = (System.Collections.Generic.List<object>)s.Server.State.FindAccount("demo").Player["mechs"];
			int before = mechs.Count;
			// The test-get call, behind the cheat button, must add mechs without the server
			// rejecting the command.
			s.Script("call ManorUI.onTestGetClick\nframes 5");
			Assert.True(mechs.Count > before);
			Assert.DoesNotContain("UNKNOWN_COMMAND", s.Run("show tip"));
		}
	}
}
