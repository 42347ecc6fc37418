/// <summary>
/// Two operator kinds with fixed values: ADD is 0 and TIMES is 1.
/// </summary>
public enum OperatorType
{
    ADD = 0,
    TIMES = 1
}
