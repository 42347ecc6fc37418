/// <summary>
/// Stored as a byte so large grids stay compact. Every value must fit in the range 0 to 255.
/// </summary>
public enum ManorGridStatus : byte
{
    BLOCK = 0, //传说中的船底区
    CLOSED = 1, //解锁前
    OPENED = 2, //解锁后
}
