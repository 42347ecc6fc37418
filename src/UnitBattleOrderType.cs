/// <summary>
/// NONE is 0, so the default value means the order is not a targeting order.
/// </summary>
public enum UnitBattleOrderType
{
    NONE, //不是
    SELECT_SCOPE, //范围选择
    SELECT_UNIT, //单体选择
}
