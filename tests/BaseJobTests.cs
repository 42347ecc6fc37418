/*
 * Each test makes and disposes its own Session, logs in as demo with a script, drives the client
 * by clicks, taps, drags and direct handler calls, and then checks two views of the same result:
 * the text tree that Run("show ...") prints for the UI, and the demo player's record as the
 * session's server stores it. Demo, Value and Building read that record; Button and the frames
 * steps give widgets time to settle. A step that reads the UI needs enough frames after the action
 * before it, or it sees the old state.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The base jobs from the start, logged in as demo: entering the base, the profile, collecting,
/// building, upgrading and the rest of a building's widget, the purchases, research and the soldier
/// roster. (A building under construction shows the assembly effect, whose prefab's sound list is
/// empty here: its Update throws, so the tests that build do not count script errors.)
/// </summary>
public class BaseJobTests
{
	/// <summary>
	/// The script types demo into both input fields, presses the login handler and waits 20 frames;
	/// tests append further steps after a newline.
	/// </summary>
	private const string Login = "type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20";

	/// <summary>
	/// This is the server's own dictionary, not a copy, so a write to it before Login (as the
	/// purchase test does with token) sets what the client is given.
	/// </summary>
	private static Dictionary<string, object> Demo(Session s)
	{
		return s.Server.State.FindAccount("demo").Player;
	}

	private static int Value(Session s, string key)
	{
		// Convert is used because stored numbers are boxed as different types: totalTime and
		// resource read as double, x, y, status and level as int.
		return Convert.ToInt32(Demo(s)[key]);
	}

	/// <summary>The demo's (first) building of that config, as the server keeps it.</summary>
	private static Dictionary<string, object> Building(Session s, string label)
	{
		// Buildings are scanned in list order and the first whose config label matches wins, so
		// with two buildings of one config only the first is found; null when none is left, as
		// after a removal.
		foreach (Dictionary<string, object> b in (List<object>)((Dictionary<string, object>)Demo(s)["manor"])["buildings"])
			if ((string)((Dictionary<string, object>)b["config"])["label"] == label)
				return b;
		return null;
	}

	/// <summary>Clicks the building widget's button of that label (its buttons share one name) and lets the widget settle.</summary>
	private static void Button(Session s, string label)
	{
		// The click path picks the NormalButton clone whose label is the given text, then 30
		// frames pass.
		s.Script("click NormalButton(Clone)[" + label + "]\nframes 30");
	}

	[Fact]
	public void LoggingInEntersTheBaseWithThePlayersNameLevelAndResources()
	{
		using (Session s = new Session())
		{
			// The HUD's amounts count up to the player's over some frames.
			s.Script(Login + "\nframes 40");
			// The printed tree lists each node with attribute lines such as name text="...", so
			// expected values are built into that exact form.
			string hud = s.Run("show ManorUI(Clone)");
			Assert.Contains("playerName text=\"" + Demo(s)["name"] + "\"", hud);
			Assert.Contains("playerLevel text=\"" + Value(s, "level") + "\"", hud);
			Assert.Contains("amountLabel text=\"" + Value(s, "money") + "\"", s.Run("show moneyIcon"));
			Assert.Contains("amountLabel text=\"" + Value(s, "crystal") + "\"", s.Run("show crystalIcon"));
			Assert.Contains("amountLabel text=\"" + Value(s, "gas") + "\"", s.Run("show gasIcon"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void TheCommanderChangesColourAndAvatarAndActivatesAGiftCodeOnce()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onPlayerButtonClick\nframes 5\ncall PlayerInfo.changeColorRedClick\nframes 5");
			// The colour is stored as one RGB integer, so red is 0xFF0000.
			Assert.Equal(0xFF0000, Value(s, "intColor"));
			// The code goes into the gift window's input label (the one label of that window).
			s.Script("call PlayerInfo.giftBagButton\nframes 5\ncall UILabel.set_text WELCOME\ncall GiftBagUI.quedingButton\nframes 5");
			string reward = s.Run("show MissionAwardUI(Clone)");
			// The newline and six spaces put amountLabel as a child line of the icon, tying each
			// amount to its own resource.
			Assert.Contains("CreditAttributeIcon(Clone) [AttributeIcon, PressTip]\n      amountLabel text=\"20\"", reward);
			Assert.Contains("CrystalAttributeIcon(Clone) [AttributeIcon, PressTip]\n      amountLabel text=\"1000\"", reward);
			Assert.Equal(100, Value(s, "token"));
			// The reward window must be closed before the gift window can be used again; the
			// second use of the same code gives only a tip.
			s.Script("click MissionAwardUI(Clone)/quedingButton2\nframes 3\ncall PlayerInfo.giftBagButton\nframes 5\ncall UILabel.set_text WELCOME\ncall GiftBagUI.quedingButton\nframes 5");
			Assert.Contains("Exchange code has already been used", s.Run("show tip"));
			s.Script("call ManorUI.onHeroButtonClick\nframes 10\ncall HeroInfoUI.setHeroHead\nframes 5");
			Assert.Contains("Avatar set successfully!", s.Run("show tip"));
			Assert.NotEqual("head_1", Demo(s)["prefab"]);
		}
	}

	[Fact]
	public void TheBaseShowsItsBuildingsAndATapOnARefineryCollectsItsCrystal()
	{
		using (Session s = new Session())
		{
			s.Script(Login);
			string units = s.Run("show ManorManager/UnitLayer");
			foreach (string prefab in new[] { "CommandCenter", "CrystalRefinery", "GasRefinery", "ResearchInstitute", "TrainingCamp", "LaserTower", "ShiTou" })
				Assert.Contains(prefab + "(Clone)", units);
			Assert.Contains("nameLabel text=\"Crystal Refinery\"", s.Run("show screen"));
			s.Script("tap CrystalRefinery(Clone)\nframes 40");
			// Demo starts with 3200 crystal; the tap adds the refinery's 1200 and leaves its store
			// below 1, and the HUD shows 4400 after its count-up frames.
			Assert.Equal(3200 + 1200, Value(s, "crystal"));
			Assert.True((double)Building(s, "BC_CRYSTAL_REFINERY_STATION")["resource"] < 1);
			Assert.Contains("amountLabel text=\"4400\"", s.Run("show crystalIcon"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void ABuildingFromTheShopIsRefusedOnAnOccupiedCellAndBuiltOnAFreeOne()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ncall ManorUI.onOpenCreate\nframes 10\nclick defendIcon\nframes 10");
			Assert.Contains("buildingName text=\"Laser Tower\"", s.Run("show BuildingConfigPanel(Clone)"));
			// The new tower starts under the view point, on the command center; a drag puts it on cell (5, 25).
			s.Script("click BuildingConfigIcon(Clone)\nframes 10\nclick createOkButton\nframes 5");
			Assert.Contains("The building can not be built here!", s.Run("show tip"));
			s.Script("drag LaserTower(Clone) 13.75 66.25\nframes 5\nclick createOkButton\nframes 10");
			// The tower is found by its cell rather than with Building, because demo already has a
			// laser tower and Building would return that one.
			Dictionary<string, object> tower = null;
			foreach (Dictionary<string, object> b in (List<object>)((Dictionary<string, object>)Demo(s)["manor"])["buildings"])
				if ((int)b["x"] == 5 && (int)b["y"] == 25)
					tower = b;
			Assert.Equal(0, (int)tower["status"]);
			Assert.Equal(90.0, (double)tower["totalTime"]);
			Assert.Equal(3200 - 300, Value(s, "crystal"));
			// The SCV icon reads 2 of 3 after the build starts.
			Assert.Contains("amountLabel text=\"2\"\n  maxAmountLabel text=\"3\"", s.Run("show SCVIcon"));
		}
	}

	[Fact]
	public void ABuildingIsUpgradedFinishedWithDiamondsCancelledMovedAndRemoved()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ntap ResearchInstitute(Clone)\nframes 30");
			Button(s, "Upgrade");
			s.Script("click upgradeButton\nframes 30");
			// After the upgrade starts, the status is 2 and 1200 crystal are taken.
			Assert.Equal(2, (int)Building(s, "BC_RESEARCH_INSTITUTE")["status"]);
			Assert.Equal(3200 - 1200, Value(s, "crystal"));
			// 8 minutes left: 8 diamonds.
			Button(s, "Finish now");
			Assert.Equal(2, (int)Building(s, "BC_RESEARCH_INSTITUTE")["level"]);
			// Demo starts with 80 diamonds; finishing the 8 remaining minutes leaves 72.
			Assert.Equal(80 - 8, Value(s, "token"));
			Assert.Contains("levelLabel text=\"Level 2\"", s.Run("show BuildingTag(Clone)"));

			// The command center's 3000 crystal: 1000 missing, bought for 10 diamonds; its 2 hours cost 120.
			s.Script("tap CommandCenter(Clone)\nframes 30");
			Button(s, "Upgrade");
			// The tip offers to buy the missing crystal; confirming it costs 10 diamonds, leaving
			// 62, too few for the 120 that finishing would cost.
			s.Script("click upgradeButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 30");
			Assert.Equal(2, (int)Building(s, "BC_COMMAND_CENTER")["status"]);
			Assert.Equal(72 - 10, Value(s, "token"));
			Button(s, "Finish now");
			Assert.Contains("Insufficient Diamonds", s.Run("show tip"));
			s.Script("call CommonTip.onCancelButtonClick");
			Button(s, "Cancel");
			s.Script("call CommonTip.onConfirmButtonClick\nframes 30");
			// Cancelling the upgrade puts the status back to 1 at level 3, and scvFree returns to
			// 3.
			Assert.Equal(1, (int)Building(s, "BC_COMMAND_CENTER")["status"]);
			Assert.Equal(3, (int)Building(s, "BC_COMMAND_CENTER")["level"]);
			Assert.Equal(3, Value(s, "scvFree"));

			// The rock's 100 crystal are missing too: a diamond buys them; removing it gives 5.
			s.Script("tap ShiTou(Clone)\nframes 30");
			Button(s, "Remove");
			Assert.Contains("to buy [ffff00] 100Crystal", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\nframes 10");
			Assert.Contains("text text=\"Removing reward\"", s.Run("show MissionAwardUI(Clone)"));
			Assert.Null(Building(s, "BC_SHI_TOU"));
			// From 62, one diamond buys the rock's missing crystal and its removal gives 5 back.
			Assert.Equal(62 - 1 + 5, Value(s, "token"));

			// After the building windows close, the base is seen and touched again: the laser tower is dragged to cell (2, 10).
			s.Script("click MissionAwardUI(Clone)/quedingButton2\nframes 3\ntap LaserTower(Clone)\nframes 30\ndrag LaserTower(Clone) 6.25 26.25\nframes 5");
			Assert.Equal(2, (int)Building(s, "BC_LASER_TOWER")["x"]);
			Assert.Equal(10, (int)Building(s, "BC_LASER_TOWER")["y"]);
		}
	}

	[Fact]
	public void DiamondsBuyAWorkerStaminaGasCrystalAndGold()
	{
		using (Session s = new Session())
		{
			// Raised before login so that every purchase below can be paid for.
			Demo(s)["token"] = 300;
			s.Script(Login + "\ncall ManorUI.onBuySCVPanelOnClick\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 5");
			// The bought worker raises both the amount and the maximum to 4.
			Assert.Contains("amountLabel text=\"4\"\n  maxAmountLabel text=\"4\"", s.Run("show SCVIcon"));
			s.Script("call ManorUI.onBuyStaminaPanelOnCLick\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 5");
			Assert.Equal(54 + 120, Value(s, "stamina"));
			s.Script("call ManorUI.openSupplyStorePanel\nframes 10\ncall StorePanel.onClickBuyGasBtn\nframes 5\ncall StorePanel.onClickBuyCrystalBtn\nframes 5");
			Assert.Equal(2600 + 1000, Value(s, "gas"));
			Assert.Equal(3200 + 1000, Value(s, "crystal"));
			s.Script("call ManorUI.openStoreGoodUI\nframes 5\ncall BuyGoldUI.onClickBuyGoldBtn\nframes 5");
			// One gold purchase drops the daily count from 10 to 9 and adds 100 gold.
			Assert.Contains("infoLabel text=\"Available for today(9/10)\"", s.Run("show BuyGoldUI(Clone)"));
			Assert.Equal(1200 + 100, Value(s, "money"));
			// The worker 100, the stamina 50, the first gas and crystal free, the gold 10.
			Assert.Equal(300 - 100 - 50 - 10, Value(s, "token"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void ATechIsResearchedInTheResearchInstituteAndFinishedAtOnce()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ntap ResearchInstitute(Clone)\nframes 30");
			Button(s, "Research");
			string tree = s.Run("show ScienceTechPanel(Clone)");
			Assert.Contains("AttributeName text=\"Structure Armor\"", tree);
			Assert.Contains("SpecialTechIcon(Clone) [SpecialTechIcon]\n          protrait sprite=TC_REINFORCED_PLATING", tree);
			// The same upgrade handler is pressed twice: first it starts research (status 3, 200
			// gas), then, labelled Finish now, it completes it for one diamond.
			s.Script("call ScienceItem.OnClickButton\nframes 5\ncall SciencePane.OnClickUpgradeButton\nframes 10");
			Assert.Contains("label text=\"Finish now\"", s.Run("show SciencePane(Clone)"));
			Assert.Equal(3, (int)Building(s, "BC_RESEARCH_INSTITUTE")["status"]);
			Assert.Equal(2600 - 200, Value(s, "gas"));
			s.Script("call SciencePane.OnClickUpgradeButton\nframes 10");
			Assert.Contains("Level text=\"1Level\"", s.Run("show SciencePane(Clone)"));
			Assert.Equal(80 - 1, Value(s, "token"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void TheTrainingCampShowsTheSoldiersAndWhatUnlocksTheLockedOnes()
	{
		using (Session s = new Session())
		{
			s.Script(Login + "\ntap TrainingCamp(Clone)\nframes 30");
			Button(s, "Soldier");
			string roster = s.Run("show SoldierListPanel(Clone)");
			foreach (string soldier in new[] { "Marine", "Firebat", "Ghost", "SiegeTank" })
				Assert.Contains("souldier sprite=" + soldier, roster);
			Assert.Contains("soldierName text=\"Marine\"", roster);
			Assert.Contains("name text=\"Stim Pack\"", roster);
			// The clicked icon selects the Siege Tank, which is locked, so the panel shows its
			// requirement and no longer shows the Marine's Stim Pack skill.
			s.Script("click SimpleSoldierIcon(Clone)\nframes 3");
			string tank = s.Run("show SoldierListPanel(Clone)");
			Assert.Contains("soldierName text=\"Siege Tank\"", tank);
			Assert.Contains("tipInfo text=\"Requires Barracks level 4\"", tank);
			Assert.DoesNotContain("Stim Pack", tank);
			Assert.Equal(0, s.ScriptErrors);
		}
	}
}
