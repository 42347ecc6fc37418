/// <summary>
/// GOOD is 0, so an unset performance level reads as good.
/// </summary>
public enum PerformenceLevel
{
    GOOD = 0, //表现好
    NORMAL = 1, //表现一般
    MEDIUM = NORMAL,
    BAD = 2, //表现差
}
