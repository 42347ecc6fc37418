/// <summary>
/// Kind of a mech part; the server sends it as a number (BattleAccessory.type).
/// </summary>
public enum AccessoryType
{
	NORMAL
}
