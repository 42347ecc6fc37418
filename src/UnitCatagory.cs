/// <summary>
/// Unit categories with fixed values; NONE is -1, outside the 0 to 2 range.
/// </summary>
public enum UnitCatagory
{
    SOLDIER = 0,
    MECH = 1,
    BUILDING = 2,
    NONE = -1,
}
