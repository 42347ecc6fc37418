/*
 * Tests the base's rules, first on hand-built objects and then, in the last three tests, through a
 * Session. The rules covered are building footprints and positions, level-up status from
 * requirements, the gem cost of missing resources, the resource tip's totals, Hand of Midas
 * pricing, refinery collection and the tower's evolve offer. The helpers Config, Building and Req
 * fill only the fields these rules read. The Session tests change the demo account in the server
 * state, then check what the screens show.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BaseRuleTests
{
	/// <summary>
	/// Gives a cube of size cells on each axis; a test changes one axis afterwards to see which
	/// axis a rule reads.
	/// </summary>
	private static BuildingConfig Config(string label, int size)
	{
		BuildingConfig config = new BuildingConfig();
		config.setLabel(label);
		config.buildingSizeX = size;
		config.buildingSizeY = size;
		config.buildingSizeZ = size;
		return config;
	}

	private static Building Building(BuildingConfig config, int level, int x = 0, int y = 0)
	{
		Building b = new Building();
		b.config = config;
		b.level = level;
		b.x = x;
		b.y = y;
		return b;
	}

	private static PlayerAttributeReq Req(PlayerAttribute type, double value)
	{
		PlayerAttributeReq req = new PlayerAttributeReq();
		req.paType = (int)type;
		req.value = value;
		return req;
	}

	[Fact]
	public void ABuildingCoversItsCellsFromItsCornerAndStandsOnTheirCentre()
	{
		// Corner (12,14) and size 3 give the rect (12,14,3,3). The centre is the corner plus half
		// the size, 12+1.5 = 13.5 and 14+1.5 = 15.5 cells, times the grid size.
		Building b = Building(Config("BC_RESEARCH_INSTITUTE", 3), 1, 12, 14);
		Assert.Equal(new Rect(12, 14, 3, 3), b.calRect());
		Assert.Equal(new Vector3(13.5f * GameConstants.MANOR_GRID_SIZE, 0, 15.5f * GameConstants.MANOR_GRID_SIZE), b.calPos());
		// The rect's height is the config's buildingSizeY, the centre's depth its buildingSizeZ.
		b.config.buildingSizeZ = 5;
		Assert.Equal(new Rect(12, 14, 3, 3), b.calRect());
		// With depth 5 the centre's z becomes 14 + 5/2 = 16.5 cells, while the rect keeps its
		// height of 3.
		Assert.Equal(16.5f * GameConstants.MANOR_GRID_SIZE, b.calPos().z);
		// Cell (28,17) maps to crystal station index 0, while (28,18), one cell further, maps to
		// no station and gives -1.
		Assert.Equal(0, Manor.getCrystalStationIndexByPos(28, 17));
		Assert.Equal(-1, Manor.getCrystalStationIndexByPos(28, 18));
	}

	[Fact]
	public void ABuildingMayLevelUpWhenTheCommandCenterAndThePlayerAreHighEnough()
	{
		Player player = new Player();
		player.level = 3;
		player.crystal = 500;
		Building cc = Building(Config("BC_COMMAND_CENTER", 4), 3);
		Building tower = Building(Config("BC_LASER_TOWER", 2), 2);
		Manor manor = new Manor();
		manor.buildings = new[] { cc, tower };
		player.manor = manor;

		BuildingLevelReq ccReq = new BuildingLevelReq();
		ccReq.config = cc.config;
		ccReq.value = 3;
		// The tower needs the command center at level 3 and 500 crystal. Both met gives ALLOW, and
		// only the crystal short (499) gives ALLOW_NO_RES. A building requirement unmet (level 4
		// wanted, 3 held) gives DISALLOW, even though crystal is also short.
		tower.levelUpRequirementList = new BaseRequirement[] { ccReq, Req(PlayerAttribute.CRYSTAL, 500) };
		Assert.Equal(BuildingLevelUpStatus.ALLOW, tower.getLevelUpStatus());
		player.crystal = 499;
		Assert.Equal(BuildingLevelUpStatus.ALLOW_NO_RES, tower.getLevelUpStatus());
		ccReq.value = 4;
		Assert.Equal(BuildingLevelUpStatus.DISALLOW, tower.getLevelUpStatus());

		// A player level requirement works the same way: level 3 of 4 disallows. The 499 crystal
		// covers the 100 asked, so level 4 gives ALLOW.
		cc.levelUpRequirementList = new BaseRequirement[] { Req(PlayerAttribute.LEVEL, 4), Req(PlayerAttribute.CRYSTAL, 100) };
		Assert.Equal(BuildingLevelUpStatus.DISALLOW, cc.getLevelUpStatus());
		player.level = 4;
		Assert.Equal(BuildingLevelUpStatus.ALLOW, cc.getLevelUpStatus());
	}

	[Fact]
	public void MissingResourcesCostAGemAHundredRoundedUp()
	{
		// One gem per started hundred: 1 and 100 cost 1, 100.5 costs 2 and 1800 costs 18. Zero or
		// negative amounts cost nothing.
		Assert.Equal(0, Util.calcResourceToGems(0));
		Assert.Equal(0, Util.calcResourceToGems(-50));
		Assert.Equal(1, Util.calcResourceToGems(1));
		Assert.Equal(1, Util.calcResourceToGems(100));
		Assert.Equal(2, Util.calcResourceToGems(100.5));
		Assert.Equal(18, Util.calcResourceToGems(1800));
	}

	[Fact]
	public void TheResourceTipSumsTheRefineriesOfItsResource()
	{
		// FrameLoop.Reset clears what earlier tests left before the tip is made. RunFrames(1) then
		// lets the tip fill its labels.
		FrameLoop.Reset();
		BuildingConfig crystal = Config("BC_CRYSTAL_REFINERY_STATION", 3);
		Building first = Building(crystal, 1);
		first.resourceProduceSpeed = 300;
		Building second = Building(crystal, 2);
		second.resourceProduceSpeed = 600;
		Building gas = Building(Config("BC_GAS_REFINERY_STATION", 3), 2);
		gas.resourceProduceSpeed = 600;
		Player player = new Player();
		player.crystal = 3200;
		player.crystalCapacity = 8000;
		Manor manor = new Manor();
		manor.buildings = new[] { first, second, gas, Building(Config("BC_COMMAND_CENTER", 4), 3) };
		player.manor = manor;
		DataStore.currentPlayer = player;

		ResourceInfoTip tip = ((GameObject)Object.Instantiate(Resources.Load("ResourceInfoTip"))).GetComponent<ResourceInfoTip>();
		tip.playerAttribute = PlayerAttribute.CRYSTAL;
		FrameLoop.RunFrames(1);
		// Only crystal refineries are summed, 300 + 600 = 900 per hour; the gas refinery's 600 and
		// the command center are left out.
		Assert.Equal("900" + StringConstants.HOUR, tip.resouceSpeed.text);
		// The capacity label reads the player's current/capacity, 3200/8000.
		Assert.Equal("3200/8000", tip.resouceCapacity.text);
		Assert.Equal(StringConstants.PLAYER_ATTRIBUTE_NAME[(int)PlayerAttribute.CRYSTAL], tip.resouceTypeLabel.text);
	}

	[Fact]
	public void HandOfMidasSellsAtOnePriceThreeTimesThenDoubles()
	{
		using (Session s = new Session())
		{
			Dictionary<string, object> demo = s.Server.State.FindAccount("demo").Player;
			// demo is given 300 diamonds in its token field, so the spending can be checked
			// exactly.
			demo["token"] = 300;
			s.Script("type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20\ncall ManorUI.openStoreGoodUI\nframes 5\ncall BuyGoldUI.onClickBuyGoldBtn\nframes 5\ncall BuyGoldUI.onClickBuyGoldMultiBtn\nframes 3");
			// Two more at 10, then the price is 20.
			Assert.Contains("Using 2 time Hand of Midas \n will cost [dd00dd] Diamond(s) 20[-]", s.Run("show tip"));
			s.Script("call CommonTip.onConfirmButtonClick\nframes 60");
			// The single buy and the two confirmed buys cost 10 each, so 300 - 30 = 270 are left.
			// The price label then reads 20, and three more buys are quoted at 3 x 20 = 60.
			Assert.Equal(300 - 30, (int)demo["token"]);
			Assert.Contains("creditCountLabel text=\"20\"", s.Run("show BuyGoldUI(Clone)"));
			s.Script("call BuyGoldUI.onClickBuyGoldMultiBtn\nframes 3");
			Assert.Contains("Using 3 time Hand of Midas \n will cost [dd00dd] Diamond(s) 60[-]", s.Run("show tip"));
		}
	}

	[Fact]
	public void ARefineryIsCollectedInWholeUnits()
	{
		using (Session s = new Session())
		{
			// The demo refinery holds 800 whole gas. The tap collects it and shows +800, and the
			// server's gas goes from 2600 to 3400.
			s.Script("type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20\ntap GasRefinery(Clone)\nframes 15");
			Assert.Contains("amountLabel text=\"+800\"", s.Run("show GatherGasIcon(Clone)"));
			Assert.Equal(2600 + 800, (int)s.Server.State.FindAccount("demo").Player["gas"]);
			// Nothing whole is left: a second tap selects the refinery and asks the server nothing.
			s.Script("frames 45\ntap GasRefinery(Clone)\nframes 15");
			Assert.DoesNotContain("NOTHING_TO_GATHER", s.Run("show tip"));
		}
	}

	[Fact]
	public void ATowerOffersItsAdvanceFromTheLevelItNeeds()
	{
		using (Session s = new Session())
		{
			string login = "type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20\ntap LaserTower(Clone)\nframes 30";
			s.Script(login);
			Assert.DoesNotContain("label text=\"Evolve\"", s.Run("show buildingWidget"));
			// Every laser tower is set to level 3 in the server state. Logging out and in again
			// reloads the base, and then the widget offers Evolve, which it did not at the old
			// level.
			foreach (Dictionary<string, object> b in (List<object>)((Dictionary<string, object>)s.Server.State.FindAccount("demo").Player["manor"])["buildings"])
				if ((string)((Dictionary<string, object>)b["config"])["label"] == "BC_LASER_TOWER")
					b["level"] = 3;
			s.Script("call ManorUI.onLogoutButton\nframes 2\ncall CommonTip.onConfirmButtonClick\nframes 5\n" + login);
			Assert.Contains("label text=\"Evolve\"", s.Run("show buildingWidget"));
		}
	}
}
