/// <summary>
/// Phases in order from 0 to 3, so a numeric comparison tells whether a war has reached a phase.
/// </summary>
public enum StarWarStatus
{
    PREPARE = 0, //准备中
    FIGHTING = 1, //战斗中
    SETTLE = 2, //结算中
    FINISH = 3, // 已经完成
}
