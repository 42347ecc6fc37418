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
		Assert.Equal(MechAccPosStatus.ACC_LACK, req.getAccessoryStatus(5));
		req.composeAble = true;
		Assert.Equal(MechAccPosStatus.COMPOSE_ABLE_TO_EQUIP, req.getAccessoryStatus(3));
		Assert.Equal(MechAccPosStatus.COMPOSE_ABLE_LEVEL_NOT_ENOUGH, req.getAccessoryStatus(2));
		req.currentValue = 1;
		Assert.Equal(MechAccPosStatus.HAVE_ACC_TO_EQUIP, req.getAccessoryStatus(3));
		Assert.Equal(MechAccPosStatus.HAVE_ACC_LEVEL_NOT_ENOUGH, req.getAccessoryStatus(2));
	}
}
