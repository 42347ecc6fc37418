/*
 * Checks AccessoryReq.getAccessoryStatus on hand-built objects. Then, through a logged-in Session,
 * it checks that the hero screen offers the pilot choice only when opened from a mecha.
 */
using Xunit;

/// <summary>
/// The rule the mech jobs rest on: what a slot of a mecha shows (the game's AccessoryReq).
/// </summary>
public class MechRuleTests
{
	[Fact]
	public void ASlotNeedsItsPartOrTheMaterialsToFuseItAndTheMechLevel()
	{
		AccessoryReq req = new AccessoryReq { accessoryConfig = new AccessoryConfig { levelNeed = 3 } };
		// No part held and nothing to fuse means lacking, even at level 5, which is above the 3
		// required.
		Assert.Equal(MechAccPosStatus.ACC_LACK, req.getAccessoryStatus(5));
		req.composeAble = true;
		Assert.Equal(MechAccPosStatus.COMPOSE_ABLE_TO_EQUIP, req.getAccessoryStatus(3));
		Assert.Equal(MechAccPosStatus.COMPOSE_ABLE_LEVEL_NOT_ENOUGH, req.getAccessoryStatus(2));
		// Holding a part outranks being able to fuse one, since composeAble is still true here.
		req.currentValue = 1;
		Assert.Equal(MechAccPosStatus.HAVE_ACC_TO_EQUIP, req.getAccessoryStatus(3));
		Assert.Equal(MechAccPosStatus.HAVE_ACC_LEVEL_NOT_ENOUGH, req.getAccessoryStatus(2));
	}

	[Fact]
	public void TheHeroScreenOffersThePilotChoiceOnlyForAMech()
	{
		using (Session s = new Session())
		{
			s.Script("type userNameInput demo\ntype passWordInput demo\ncall LoginUI.onLoginButtonClick\nframes 20\ncall ManorUI.onHeroButtonClick\nframes 10");
			Assert.DoesNotContain("selectButton", s.Run("show HeroInfoUI(Clone)"));
			s.Script("call HeroInfoUI.goBack\nframes 3\ncall ManorUI.onMechButtonClick\nframes 5\nclick grid1/MechPane(Clone)\nframes 10\nclick heropos/HeroIcon(Clone)\nframes 5");
			Assert.Contains("selectButton", s.Run("show HeroInfoUI(Clone)"));
		}
	}
}
