/// <summary>
/// Kind of a battle accessory, compared with the server's BattleAccessory.type.
/// </summary>
public enum BattleAccessoryType
{
	NORMAL,
	WEAPON_ARM,
	FLY_PATH
}
