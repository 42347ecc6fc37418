/// <summary>
/// Resource kinds whose values are taken from PlayerAttribute, so a ResourceType casts to the
/// matching PlayerAttribute through int; NONE is -1.
/// </summary>
public enum ResourceType
{
    CRYSTAL = (int)PlayerAttribute.CRYSTAL, //晶矿
    GAS = (int)PlayerAttribute.GAS, //氚气
    MONEY = (int)PlayerAttribute.MONEY, //钻石
    HONOR = (int)PlayerAttribute.HONOR, //法拉
    VEHICLE_FUEL = GAS,
    INGOT = CRYSTAL,
    NONE = -1, //空(一般是初始化时使用)
}
