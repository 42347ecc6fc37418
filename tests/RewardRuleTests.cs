/*
 * Checks reward rules through the client's own code, in two styles. Two tests reset the frame loop
 * and call a UI class or a utility directly in the test process. The rest open a Session, log in
 * with the shared Login steps and change the server's account state, then read the printed screen
 * or tip and sometimes the server record. Each Session starts its server from the shipped data and
 * loads the client anew, so the state edits below are made per test.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the reward jobs rest on, through the game's own code: loot tables, card renewal,
/// VIP gates, store prices (in currencies and in materials) and sold-out lists.
/// </summary>
public class RewardRuleTests
{
	/// <summary>
	/// Login steps for the demo account, whose password is its user name, with 20 frames after the
	/// click; Session.Login builds the same steps but waits 30 frames.
	/// </summary>
	private const string Login = "type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20";

	/// <summary>
	/// Of the three rules, the MONEY rule becomes one label row showing 30 and the MISC rule,
	/// marked invisible, draws nothing. The ITEM_COMPLETE rule becomes one item icon whose Count
	/// child reads 4, so each grid holds one child.
	/// </summary>
	[Fact]
	public void ALootTableDrawsEachVisibleRuleCurrenciesAsLabelsAndItemsAsIcons()
	{
		FrameLoop.Reset();
		LootTableUI loot = new LootTableUI();
		loot.lootLabels = new GameObject("labels").AddComponent<UIGrid>();
		loot.lootItems = new GameObject("items").AddComponent<UIGrid>();
		loot.addPressTip = false;
		loot.lootSettings = "<loot><group><rule type=\"MONEY\"><item type=\"TOKEN\" amount=\"30\"/></rule>"
			+ "<rule type=\"MISC\" invisible=\"1\"><item type=\"EXP\" amount=\"5\"/></rule></group>"
			+ "<group><rule type=\"ITEM_COMPLETE\" className=\"MaterialConfig\" label=\"MC_ORE\" amount=\"4\"/></group></loot>";
		loot.showLootList(true);
		// The grids are counted only after one frame of the loop has run past showLootList.
		FrameLoop.RunFrames(1);
		Assert.Equal(1, loot.lootLabels.transform.childCount);
		Assert.Equal("30", loot.lootLabels.transform.GetChild(0).GetComponent<AttributeIcon>().amountLabel.text);
		Assert.Equal(1, loot.lootItems.transform.childCount);
		Assert.Equal("4", loot.lootItems.transform.GetChild(0).Find("Count").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// With three loot fields set, processLootResult gives one line for each in the order tech
	/// point, plunder time, guild coin: the name from the name table, then X and the amount between
	/// the markup codes.
	/// </summary>
	[Fact]
	public void ALootsLinesNameItsAttributesAsTheNameTableHoldsThem()
	{
		LootResult loot = new LootResult();
		loot.soldierTechPointLoot = 4;
		loot.plunderTimesLoot = 1;
		loot.allianceTokenLoot = 2;
		Assert.Equal(new[] { "Soldier Tech point[-]X4[-]", "Plunder time[-]X1[-]", "Guild coin[-]X2[-]" }, UIUtil.processLootResult(loot, "", ""));
	}

	/// <summary>
	/// Renewal is checked against monthCardLastDays on the server. At 31 the tip refuses with the
	/// 30-day limit. At 30 the buy passes that check and stops at RECHARGE_NOT_PAID, because this
	/// test confirms no payment.
	/// </summary>
	[Fact]
	public void ACardCanBeRenewedOnlyWhileNoMoreDaysRemainThanOneCardLasts()
	{
		using (Session s = new Session())
		{
			s.Server.State.FindAccount("demo").Player["monthCardLastDays"] = 31;
			s.Script(Login + "\ncall ManorUI.onRechargeButtonClick\nframes 5\nclick RechargeIcon(Clone)\nframes 3");
			Assert.Contains("less than [f0f000]30[-] day(s)", s.Run("show tip"));
			s.Server.State.FindAccount("demo").Player["monthCardLastDays"] = 30;
			// The second try reopens the recharge UI within the same login rather than logging in
			// again.
			s.Script("call RechargeUI.openRechargeUI\nframes 5\nclick RechargeIcon(Clone)\nframes 3");
			Assert.Contains("RECHARGE_NOT_PAID", s.Run("show tip"));
		}
	}

	/// <summary>
	/// The pack is listed as needing VIP-5 even with 1000 tokens. The buy is refused with the VIP
	/// tip, and the server's token count is still 1000 afterwards, so nothing was charged.
	/// </summary>
	[Fact]
	public void AVipPackShowsTheVipLevelItNeedsAndTheServerHoldsToIt()
	{
		using (Session s = new Session())
		{
			s.Server.State.FindAccount("demo").Player["token"] = 1000;
			s.Script(Login + "\ncall ManorUI.onStoreButtononClick\nframes 5\ncall StorePanel.vipButtonOnClick\nframes 5");
			Assert.Contains("label text=\"Need VIP-5\"", s.Run("show vipGoodsList"));
			s.Script("click LimitBagIcon(Clone)\nframes 3\ncall LimitBagPanel.buyBagButtonOnClick\nframes 5");
			Assert.Contains("Insufficient Vip level", s.Run("show tip"));
			Assert.Equal(1000, (int)s.Server.State.FindAccount("demo").Player["token"]);
		}
	}

	[Fact]
	public void AnExchangeIsRefusedWhenThePlayerNoLongerHoldsThePlansItCosts()
	{
		using (Session s = new Session())
		{
			System.Collections.Generic.Dictionary<string, object> demo = s.Server.State.FindAccount("demo").Player;
			s.Script(Login + "\ncall ManorUI.openConversionStorePanel\nframes 5");
			// The 25 plans are taken on the server after the conversion store has opened, so the
			// store the client shows was loaded before they left.
			GameServer.Armory.Take(demo, "materials", "MAT_BP_ALMIGHTY", 25, "MATERIAL_NOT_ENOUGH");
			s.Script("click LimitBagIcon(Clone)[Warhound plans]\nframes 3\ncall LimitBagPanel.buyBagButtonOnClick\nframes 5");
			Assert.Contains("Insufficient material", s.Run("show tip"));
			// After the refusal neither material count has moved: 5 MAT_BP_ALMIGHTY and 12
			// MAT_BP_WARHOUND remain.
			Assert.Equal(5, GameServer.Armory.Count(demo, "materials", "MAT_BP_ALMIGHTY"));
			Assert.Equal(12, GameServer.Armory.Count(demo, "materials", "MAT_BP_WARHOUND"));
		}
	}

	[Fact]
	public void APackBoughtUpToItsDailyLimitIsSoldOut()
	{
		using (Session s = new Session())
		{
			// The sold-out record carries today's UTC date as its day, so it applies to the
			// current day.
			string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
			s.Server.State.FindAccount("demo").Player["storeSoldOut"] = new System.Collections.Generic.Dictionary<string, object>
			{
				{ "day", today },
				{ "5", new System.Collections.Generic.Dictionary<string, object> { { "LT_PACK_COMMANDER", 2 } } },
			};
			s.Script(Login + "\ncall ManorUI.onStoreButtononClick\nframes 5\ncall StorePanel.giftBagButtonOnClick\nframes 5");
			// LT_PACK_COMMANDER is recorded as bought twice under key 5, which reaches its daily
			// limit: the list reads 2/2 and a click on the pack is refused.
			Assert.Contains("Daily purchase:2/2", s.Run("show limitGoodsList"));
			s.Script("click LimitBagIcon(Clone)\nframes 3");
			Assert.Contains("Unable to buy this package again today.", s.Run("show tip"));
		}
	}

	[Fact]
	public void TheStaffReportCountsTodaysPaidRecharges()
	{
		using (Session s = new Session())
		{
			// A cc.monthcard payment is confirmed on the server before the login and the recharge
			// click.
			GameServer.PlayerAction.ConfirmPayment(s.Server.State, "demo", "cc.monthcard");
			s.Script(Login + "\ncall ManorUI.onRechargeButtonClick\nframes 5\nclick RechargeIcon(Clone)\nframes 3");
			// The staff report from the /money endpoint is split into lines; its ninth line must
			// read today and its tenth 25.
			string[] report = new System.Net.Http.HttpClient().GetStringAsync("http://127.0.0.1:" + s.Server.Port + "/money?&id=1").Result.Split('\n');
			Assert.Equal("today", report[8]);
			Assert.Equal("25", report[9]);
		}
	}

	[Fact]
	public void LoginsOnTheSameDayCountOneLoginDay()
	{
		using (Session s = new Session())
		{
			// Login, logout with its confirm, then login again, all on the same day.
			s.Script(Login + "\ncall ManorUI.onLogoutButton\nframes 2\ncall CommonTip.onConfirmButtonClick\nframes 5\n" + Login);
			// After the two logins loginDays reads 3, so the second login on the same day adds no
			// day.
			Assert.Equal(3, (int)s.Server.State.FindAccount("demo").Player["loginDays"]);
		}
	}
}
