/// <summary>
/// NORMAL is 0, so an unset craft status reads as normal.
/// </summary>
public enum SpaceCraftStatus
{
    NORMAL = 0, //正常状态
    FIGHTING = 1, //战斗中
    FALLOW = 2, //休眠中
}
