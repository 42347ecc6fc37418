/// <summary>
/// NONE is 0, so a newly created value reads as having just entered the system.
/// </summary>
public enum SolarJumpStatus
{
    NONE = 0, //刚进入行星系，
    HOST = 1, //本行星系
    CAN_JUMP = 2, //可跳转的星球系（侵占我们的星球，我们有空余的星球位置）
    CAN_ATTACK = 3, //可攻击的星球系
    FAR = 4, //太远了
}
