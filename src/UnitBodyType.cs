/// <summary>
/// COMMAND_SHIP is -1, which keeps the body types numbered from 0.
/// </summary>
public enum UnitBodyType
{
    COMMAND_SHIP = -1, //指挥船
    MACHINERY = 0, //机械单位
    CREATURE = 1, //生物单位
    BOTH = 2, //生物/机械单位都使用(实际使用中表示一类只有机械体单位，一类只有生物单位)
}
