/*
 * Checks two data paths without a Session. The first is DataParse turning dictionaries tagged with
 * _explicitType into typed objects and merging repeats into the ones it already knows. The second
 * is GameManager's round trip of replay orders through JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProtocolRuleTests
{
	/// <summary>
	/// Builds a tagged dictionary from alternating keys and values, so pairs must have an even
	/// length.
	/// </summary>
	private static Dictionary<string, object> Obj(string className, params object[] pairs)
	{
		Dictionary<string, object> d = new Dictionary<string, object> { { "_explicitType", className } };
		for (int i = 0; i < pairs.Length; i += 2)
			d[(string)pairs[i]] = pairs[i + 1];
		return d;
	}

	[Fact]
	public void DataParseBuildsNestedTypedObjectsAndUpdatesKnownOnesInPlace()
	{
		// Forgets previously parsed objects so the Player with id 5 is new to this test.
		DataParse.clear();
		Dictionary<string, object> config = Obj("BuildingConfig", "label", "BC_MINE", "description", "category:1,index:2");
		Dictionary<string, object> building = Obj("Building", "id", 7.0, "status", 2, "config", config);
		Dictionary<string, object> player = Obj("Player", "id", 5.0, "name", "Rex", "level", 3,
			"manor", Obj("Manor", "id", 6.0, "buildings", new object[] { building }));
		Result r = DataParse.parseAmfData(Obj("Result", "result", "ok", "systemTime", 1000.0, "objects", new object[] { player }, "notifies", new object[] { "<A/>" }));

		Player p = (Player)r.objects[0];
		Assert.Equal("ok", r.getResult());
		Assert.Equal(1000.0, r.getSystemTime());
		Assert.Equal(new[] { "<A/>" }, r.notifies);
		Assert.Equal(5.0, p.getId());
		Building b = p.manor.buildings[0];
		// Status 2 reads back as UPGRADING, and the description's category:1 as RESOURCE.
		Assert.Equal(BuildingStatus.UPGRADING, b.getBuildingStatus());
		Assert.Equal(BuildingCategory.RESOURCE, b.config.buildingCategory);
		Assert.Equal("BC_MINE", b.config.getLabel());

		// Same type and id 5: the known Player is updated in place, with its name replaced and its
		// buildings kept although this payload has none.
		Result again = DataParse.parseAmfData(Obj("Result", "objects", new object[] { Obj("Player", "id", 5.0, "name", "Max") }));
		Assert.Same(p, again.objects[0]);
		Assert.Equal("Max", p.name);
		Assert.Same(b, p.manor.buildings[0]);
	}

	[Fact]
	public void TheReplayOrdersSurviveTheirJsonForm()
	{
		FrameLoop.Reset();
		GameManager gm = new GameObject("gm").AddComponent<GameManager>();
		BattleOrderReplay lockTarget = BattleOrderReplay.generateBOReplayBase(1.5f, 0f, -2f, 40);
		lockTarget.type = BattleOrder.TYPE_LOCK_TARGET;
		lockTarget.tfs = new TargetFindingStruct(UnitTeamFaction.DEFEND, AttackType.AIR, new Vector2(1.5f, -2f), 2f, new Vector2(1.5f, -2f), 2f);
		BattleOrderReplay skill = BattleOrderReplay.generateBOReplayBase(0f, 0f, 0f, 75);
		skill.type = BattleOrder.TYPE_CAST_SKILL;
		skill.mechID = 12;

		int frames;
		// The total frame count, 900, travels with the orders through the string and comes back
		// through frames.
		List<BattleOrderReplay> back = gm.genBOReplayListFromJsonString(gm.genJsonStringFromBOReplayList(new List<BattleOrderReplay> { lockTarget, skill }, 900), out frames);
		Assert.Equal(900, frames);
		Assert.Equal(2, back.Count);
		Assert.Equal(40, back[0].frame);
		Assert.Equal(BattleOrder.TYPE_LOCK_TARGET, back[0].type);
		Assert.Equal(AttackType.AIR, back[0].tfs.attackType);
		Assert.Equal(new Vector2(1.5f, -2f), back[0].tfs.point);
		Assert.Equal(12, back[1].mechID);

		// Unparseable text gives an empty list and zero frames.
		Assert.Empty(gm.genBOReplayListFromJsonString("not json", out frames));
		Assert.Equal(0, frames);
	}
}
