/*
 * Plays the mecha, hero, warehouse, codex and army-choice jobs on the client with scripted clicks
 * and calls, checking the text dumps that show returns after each step. Most tests start from
 * LoggedIn, a fresh Session already signed in as demo, so each one begins from the same stock
 * data. The steps inside a test depend on each other: each screen is reached from the one before,
 * and resources spent earlier change later counts. The preset test also reads the server's player
 * record and, through Pref, the client's PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameServer;
using Xunit;

/// <summary>
/// The jobs of mechas, heroes, the warehouse and army presets, from the base's buttons, logged in as demo.
/// Demo has the Warhound (level 2, railgun and plate fitted, piloted by Nova) and the Raptor, 12 Warhound
/// plans, 10 Hornet plans, 3 Raptor plans, 12 plan fragments, an engine and two railguns in the warehouse,
/// and the heroes Orion, Nova (12 soul stones) and Vega (only stones).
/// </summary>
public class MechJobTests
{
	/// <summary>
	/// The caller owns the returned Session and disposes it; the 10 frames let the login complete
	/// before the caller's first step.
	/// </summary>
	private static Session LoggedIn()
	{
		Session s = new Session();
		s.Script("type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 10");
		return s;
	}

	[Fact]
	public void TheDepotListsMechasAndPlansBuildsOneFromItsPlansAndShowsIt()
	{
		using (Session s = LoggedIn())
		{
			s.Script("call ManorUI.onMechButtonClick\nframes 5");
			string depot = s.Run("show WeaponsDepotUI(Clone)");
			Assert.Contains("Warhound I[-]", depot);
			Assert.Contains("processLabel text=\"10/10\"", depot);
			// The bracketed name picks which MechPane clone in grid4 is clicked.
			s.Script("click grid4/MechPane(Clone)[Hornet]\nframes 5");
			Assert.Contains("acname text=\"Hornet\"", s.Run("show AccessoryBuild"));
			s.Script("call AccessoryBuild.buildAccessory\nframes 10");
			string info = s.Run("show WeaponInfo(Clone)");
			Assert.Contains("mechName text=\"[00ffff]Hornet I[-]\"", info);
			Assert.Contains("mechLevel text=\"LV-1\"", info);
			Assert.Contains("weizhi text=\"Air units\"", info);
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void AMechaIsUpgradedPromotedFittedRefusedAnAdvanceAndDecomposed()
	{
		using (Session s = LoggedIn())
		{
			s.Script("call ManorUI.onMechButtonClick\nframes 5");
			s.Script("click grid1/MechPane(Clone)[Warhound]\nframes 5");
			// Upgrade: the Warhound goes from level 2 to 3.
			s.Script("call WeaponInfo.shengji\nframes 90");
			Assert.Contains("LV-3", s.Run("show WeaponInfo(Clone)/mechLevel"));
			Assert.Contains("Count text=\"2400/300\"", s.Run("show WeaponInfo(Clone)/materialPos"));
			// Promotion spends Warhound plans: 12 are held, and 7 are shown after it.
			s.Script("call WeaponInfo.gaizao\nframes 150");
			Assert.Contains("Count text=\"7/10\"", s.Run("show WeaponInfo(Clone)/blueprintPos"));

			// Fitting the warehouse engine into slot 3 also closes the part panel.
			s.Script("click pos3/AccessoryIcon(Clone)\nframes 2\ncall EquipmentInfoPanel.actionButtonOnClick\nframes 5");
			Assert.Contains("sprite=ACC_ENGINE", s.Run("show WeaponInfo(Clone)/pos3"));
			Assert.DoesNotContain("EquipmentInfoPanel", s.Run("show"));
			// Slot 5 has neither a part nor the materials to fuse one, so the same action button
			// only raises a tip.
			s.Script("click pos5/AccessoryIcon(Clone)\nframes 2\ncall EquipmentInfoPanel.actionButtonOnClick\nframes 2");
			Assert.Contains("Insufficient material, unable to fuse", s.Run("show tip"));
			// Dismisses the tip and the panel, then asks for an advance, which is refused while
			// the five parts are not all fitted.
			s.Script("call InfoTip.cb\ncall EquipmentInfoPanel.removeUIWithoutTween\ncall WeaponInfo.jinsheng\nframes 2");
			Assert.Contains("needs Mecha to equip the required five parts", s.Run("show tip"));

			// Decomposing asks for confirmation before it happens.
			s.Script("call InfoTip.cb\ncall WeaponInfo.resolveMech\nframes 2\ncall CommonTip.onConfirmButtonClick\nframes 10");
			string depot = s.Run("show WeaponsDepotUI(Clone)/grid1");
			Assert.DoesNotContain("Warhound", depot);
			Assert.Contains("Raptor I", depot);
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void HeroesLevelUpBreakThroughTrainASkillAndPilotAMecha()
	{
		using (Session s = LoggedIn())
		{
			// Levelling up acts on the hero shown first, which goes to level 2.
			s.Script("call ManorUI.onHeroButtonClick\nframes 5\ncall HeroInfoUI.levelUp\nframes 3");
			Assert.Contains("levelLabel text=\"2\"", s.Run("show HeroInfoUI(Clone)/levelLabel"));
			s.Script("click HeroIcon(Clone)[hero_nova]\nframes 5");
			Assert.Contains("12/10", s.Run("show HeroInfoUI(Clone)/stonesliderLabel"));
			// Breakthrough takes 10 of Nova's 12 soul stones, leaving 2 toward the next step's 20.
			s.Script("call HeroInfoUI.breakthrough\nframes 3");
			Assert.Contains("2/20", s.Run("show HeroInfoUI(Clone)/stonesliderLabel"));
			s.Script("click levelup1\nframes 5\nclick upgradeButton\nframes 5");
			Assert.Contains("levelLabel text=\"LV 2\"", s.Run("show MechSkillUI(Clone)/FR/infoBG"));

			// Backs out of both screens to the depot. There the Raptor's pilot slot opens the hero
			// screen with Orion shown, and selectHero seats him.
			s.Script("call MechSkillUI.fanhui\ncall HeroInfoUI.goBack\nframes 2\ncall ManorUI.onMechButtonClick\nframes 5");
			s.Script("click grid1/MechPane(Clone)[Raptor]\nframes 5");
			s.Script("click heropos/HeroIcon(Clone)\nframes 5");
			Assert.Contains("Orion", s.Run("show HeroInfoUI(Clone)/nameLabel"));
			s.Script("call HeroInfoUI.selectHero\nframes 5");
			Assert.Contains("sprite=hero_orion", s.Run("show WeaponInfo(Clone)/heropos"));
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void TheWarehouseFusesFragmentsShowsWhereAPlanIsFoundAndTheCodex()
	{
		using (Session s = LoggedIn())
		{
			s.Script("call ManorUI.onPackageUIButton\nframes 5\ncall PackageUI.onAccessoryButton\nframes 2");
			// Fusing the plan fragments takes 12 down to 2 and Hornet plans from 10 to 11, so ten
			// fragments make one plan.
			s.Script("click MaterialIcon(Clone)#0\nframes 5");
			s.Script("call CommonTip.onConfirmButtonClick\nframes 5");
			string plans = s.Run("show PackageUI(Clone)/grid");
			// Dump lines are joined by newlines with four-space indents, so each string matches an
			// icon's sprite, its child sprite and its count together.
			Assert.Contains("sprite=MAT_BP_FRAGMENT\n    mechSprite sprite=Matbpfragment\n    Count text=\"2\"", plans);
			Assert.Contains("sprite=MAT_BP_HORNET\n    mechSprite sprite=Matbphornet\n    Count text=\"11\"", plans);

			s.Script("call PackageUI.fanhui\ncall ManorUI.onMechButtonClick\nframes 5");
			// With 3 of the 8 Raptor plans, the plan pane opens where the plan is found, whereas
			// the Hornet's pane opened the build panel.
			s.Script("click grid4/MechPane(Clone)[Raptor]\nframes 5");
			string where = s.Run("show PathwayUI(Clone)");
			Assert.Contains("nameLabel text=\"Raptor Plan\"", where);
			Assert.Contains("numLabel text=\"(3/8)\"", where);
			Assert.Contains("info text=\"ChestPlunder Shop\"", where);

			s.Script("call PathwayUI.fanhui\ncall WeaponsDepotUI.fanhui\nframes 5\ncall HybUI.onTujian\nframes 5");
			string codex = s.Run("show tj");
			Assert.Contains("ArmorSprite sprite=Raptor", codex);
			Assert.Contains("BlueprintSprite sprite=Hornet", codex);
			Assert.Equal(0, s.ScriptErrors);
		}
	}

	[Fact]
	public void ArmyPresetsAreKeptForTheNextChoiceAndTheStarShipTeamIsSent()
	{
		using (Session s = new Session())
		{
			// The alliance star ship's team (MechTeamUI's "my team", from the guild screen) goes to the
			// server: ace, leader of the Silver Comets, sends the Raptor.
			s.Script("type userNameInput ace\ntype passWordInput ace\ncall LoginUI.onLoginButtonClick\nframes 30\nclick MissionAwardUI(Clone)/quedingButton2");
			s.Script("call ManorUI.onAllianceButtonClick\nframes 10\ncall AllianceInfoUI.onClickMechTeamButton\nframes 10\ncall MechTeamUI.onClickmyTeam\nframes 10");
			s.Script("click storedMechListView/grid/ArmorIcon(Clone)#1\nframes 3\nclick confirmButton\nframes 3\ncall CommonTip.onConfirmButtonClick\nframes 20");
			Dictionary<string, object> army = (Dictionary<string, object>)s.Server.State.FindAccount("ace").Player["starShipArmy"];
			// The pref holds the chosen mecha's id followed by a comma, so the expected value
			// appends one to the id read from the server.
			Assert.Equal(Pref(s, "CargoShipAttackShipID"), Obj.GetDouble((Dictionary<string, object>)((IList)army["mechList"])[0], "id") + ",");
			Assert.Contains("playerName text=\"Ace\"", s.Run("show MechTeamUI(Clone)"));
		}
		using (Session s = LoggedIn())
		{
			// A campaign's army: the Warhound and a soldier, confirmed (as the screen's confirm button,
			// wired in its prefab, does), then not sent; the next choice starts from them.
			s.Script("call ManorUI.onCampaignButtonClick\nframes 10");
			s.Script("click iconPanel/CampaignMapIcon(Clone)#0\nframes 5");
			s.Script("click attackButton\nframes 10");
			s.Script("click storedMechListView/grid/ArmorIcon(Clone)#0\nframes 5");
			s.Script("click storedSoldierListView/grid/SimpleSoldierIcon(Clone)#0\nframes 5");
			s.Script("click confirmButton\nframes 2");
			// Cancelling the tip and closing the screen leaves the army unsent, while the preset
			// is already stored in PlayerPrefs.
			s.Script("call CommonTip.onCancelButtonClick\ncall ArmyChoiceUI.RemoveUI\nframes 2");
			Assert.Equal("7001,", Pref(s, "PVEAttackMechID"));
			// Reopening the choice starts from the stored preset, with the Warhound and the Marine
			// selected.
			s.Script("click attackButton\nframes 10");
			string chosen = s.Run("show ArmyChoiceUI(Clone)/selectWidgetNormal");
			Assert.Contains("ArmorSprite sprite=Warhound", chosen);
			Assert.Contains("souldier sprite=Marine", chosen);
		}
	}

	private static string Pref(Session s, string key)
	{
		// Looks UnityEngine.PlayerPrefs up through the Session by assembly and type name, then
		// invokes its static one-string GetString by reflection, with null as the target.
		return (string)s.Type("UnityEngine", "UnityEngine.PlayerPrefs").GetMethod("GetString", new[] { typeof(string) }).Invoke(null, new object[] { key });
	}
}
