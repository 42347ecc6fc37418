/// <summary>
/// Values are implicit and follow declaration order, so NONE is 0 and HIGH_LOST is 5. Inserting an
/// entry shifts every value after it.
/// </summary>
public enum TargetPreferenceHP
{
    NONE, //未知，也是0
    LOW, //低血量优先
    HIGH, //高血量优先
    LOW_MAX, //最大血量最低优先
    HIGH_MAX, //最大血量最高优先
    HIGH_LOST, //损失血量最高优先
}
