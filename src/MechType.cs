/// <summary>
/// Explicit values must stay fixed. SUPER_MECH is 6, the last entry.
/// </summary>
public enum MechType
{
    WHEEL = 0, //轮式
    TRACK = 1, //履带
    ROBOT = 2, //机器人
    AIR_INJECTION = 3, //喷气式
    SCREW = 4, //螺旋桨式
    NUCLEAR_POWERED = 5, //核能驱动
    SUPER_MECH = 6 //超级机甲
}
