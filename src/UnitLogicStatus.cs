/// <summary>
/// SKILL is 0, so the default value means a skill is in use, not IDLE.
/// </summary>
public enum UnitLogicStatus
{
    SKILL = 0, //技能使用中
    ATTACK = 1, //攻击模式中
    IDLE = 2, //空闲
}
