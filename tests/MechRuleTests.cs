using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// The rules the mech jobs rest on: what a slot of a mecha shows (the game's AccessoryReq) against
/// what the server derives, and a mecha's battle values as the game reads them.
/// </summary>
public class MechRuleTests
{
	/// <summary>The demo player's mecha of that id, as the game parses the server's answer.</summary>
	private static Mech DemoMech(Action<Dictionary<string, object>> change, double id)
	{
		GameState state = GameState.Load(GameServer.Server.ShippedDataFolder);
		Dictionary<string, object> player = state.FindAccount("demo").Player;
		change(player);
		Armory.Derive(state, player);
		Dictionary<string, object> result = Obj.New("Result");
		result["objects"] = new List<object> { Obj.Items(player, "mechs").First(m => Obj.GetDouble(m, "id") == id) };
		return (Mech)DataParse.parseAmfData(result).objects[0];
	}

	[Fact]
	public void ASlotNeedsItsPartOrTheMaterialsToFuseItAndTheMechLevel()
	{
		AccessoryReq req = new AccessoryReq { accessoryConfig = new AccessoryConfig { levelNeed = 3 } };
		Assert.Equal(MechAccPosStatus.ACC_LACK, req.getAccessoryStatus(5));
		req.composeAble = true;
		Assert.Equal(MechAccPosStatus.COMPOSE_ABLE_TO_EQUIP, req.getAccessoryStatus(3));
		Assert.Equal(MechAccPosStatus.COMPOSE_ABLE_LEVEL_NOT_ENOUGH, req.getAccessoryStatus(2));
		req.currentValue = 1;
		Assert.Equal(MechAccPosStatus.HAVE_ACC_TO_EQUIP, req.getAccessoryStatus(3));
		Assert.Equal(MechAccPosStatus.HAVE_ACC_LEVEL_NOT_ENOUGH, req.getAccessoryStatus(2));
	}

	[Fact]
	public void TheSlotStatesTheServerSendsAreTheOnesTheGameReadsFromTheSlotRequirements()
	{
		Mech mech = DemoMech(p => { }, 7001);
		AccessoryReq[] slots = mech.getMainBody().config.requirementList.OfType<AccessoryReq>().Where(r => r.tip == "strengthen").ToArray();
		string[] states = mech.accPosStatusArr.Split(',');
		Assert.Equal(5, slots.Length);
		for (int i = 0; i < slots.Length; i++)
		{
			bool fitted = mech.accessoryList.Any(a => a.position == i + 1);
			MechAccPosStatus expected = fitted ? MechAccPosStatus.EQUIPED : slots[i].getAccessoryStatus(mech.level);
			Assert.Equal((int)expected, int.Parse(states[i]));
		}
		// Railgun and plate fitted, an engine in the warehouse, a radar to fuse at level 3, no shield.
		Assert.Equal("-1,-1,1,4,0", mech.accPosStatusArr);
		Assert.True(mech.assembleAble);
	}

	[Fact]
	public void AMechasValuesAreItsBodysAtItsLevelRaisedByStarsPlusItsFittedParts()
	{
		// Warhound: 1200 hp, 8 armor, 60 attack at level 1, +120/+1/+6 a level; plate +200 hp +3 armor, railgun +15 attack.
		Mech mech = DemoMech(p => { }, 7001);
		BattleData data = mech.getMainBodyData();
		Assert.Equal(1320 + 200, data.m_attr_basic._hpMax);
		Assert.Equal(9 + 3, data.m_attr_basic._defend);
		Assert.Equal(66 + 15, data.m_attr_attack._bvAttackDamageBasic);
		Assert.Equal(data.m_attr_basic._hpMax, mech.battleData.m_attr_basic._hpMax);
		Assert.Equal("[00ff00]Warhound I[-]", mech.getColorName());

		Mech promoted = DemoMech(p => ((Dictionary<string, object>)Obj.GetList(p, "mechs")[0])["generation"] = 1, 7001);
		Assert.Equal(1320 * 1.1 + 200, promoted.getMainBodyData().m_attr_basic._hpMax, 3);
	}
}
