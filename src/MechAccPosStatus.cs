/// <summary>
/// EQUIPED is -1 so that every value from 0 upward describes an unequipped slot. ACC_LACK (0) is
/// therefore the default value.
/// </summary>
public enum MechAccPosStatus
{
    EQUIPED = -1, //已装备
    ACC_LACK = 0, //配件不足
    HAVE_ACC_TO_EQUIP = 1, //存在对应的配件可装备
    HAVE_ACC_LEVEL_NOT_ENOUGH = 2, //配件等级不足
    COMPOSE_ABLE_TO_EQUIP = 3, //配件不足可合成装备
    COMPOSE_ABLE_LEVEL_NOT_ENOUGH = 4, //配件不足可合成装备，合成装备等级不满足
}
