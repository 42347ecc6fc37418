/// <summary>
/// State of a building; the server sends it as a number (Building.status), which also indexes
/// StringConstants.BUILDING_STATUE_NAME ("Build", "Normal", "Upgrade", "Technology upgrade").
/// Being built is one state under several names: NONE, ON_ACTIVE, BUILDING and CONSTRUCTING.
/// </summary>
public enum BuildingStatus
{
	NONE = 0,
	NORMAL = 1,
	UPGRADING = 2,
	TECH_RESERCHING = 3,
	OUT_TIME = 4,
	ON_ACTIVE = NONE,
	BUILDING = NONE,
	CONSTRUCTING = NONE
}
