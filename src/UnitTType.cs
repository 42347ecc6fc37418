/// <summary>
/// Unit type filter where All is 999; the numbers differ from UnitCatagory, where SOLDIER is 0.
/// </summary>
public enum UnitTType
{
    Building = 0,
    Mech = 1,
    Soldier = 2,
    All = 999
}
