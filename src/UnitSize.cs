/// <summary>
/// Three unit sizes, small to big, numbered 0 to 2.
/// </summary>
public enum UnitSize
{
    SMALL = 0,
    MEDIUM = 1,
    BIG = 2,
}
