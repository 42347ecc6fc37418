/// <summary>
/// Whether a building can level up: allowed, allowed once resources are there, not allowed, or no next level.
/// </summary>
public enum BuildingLevelUpStatus
{
	NO_CONDITION,
	DISALLOW,
	ALLOW_NO_RES,
	ALLOW
}
