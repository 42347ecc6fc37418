/// <summary>
/// Ways a unit can appear: a small or big drop pod, landing, or digging out.
/// </summary>
public enum UnitAppearType
{
    DROP_POD,
    DROP_POD_BIG,
    LANDING,
    DIG_OUT
}
