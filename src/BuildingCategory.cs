/// <summary>
/// Building shop tab of a building config; the config's description carries it as the tag category:N.
/// </summary>
public enum BuildingCategory
{
	OTHER = 0,
	RESOURCE = 1,
	ARMY = 2,
	DEFEND = 3
}
