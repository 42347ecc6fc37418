/// <summary>
/// NONE is 3, after the armor classes, so LIGHT_ARMOR (0) is the default value.
/// </summary>
public enum UnitDefendType
{
    LIGHT_ARMOR = 0, //【轻型】  步兵、轻型载具 
    MEDIUM_ARMOR = 1, //【中型】  中型载具 
    HEAVY_ARMOR = 2, //【重型】  重型载具 
    NONE = 3
}
