/// <summary>
/// IDLE is 0, so the default value means the unit is idle.
/// </summary>
public enum UnitAnimStatus
{
    IDLE = 0,       //空闲 idle
    ATTACK = 1,		//攻击 attack
    RUN = 2,		//移动 forward
}
