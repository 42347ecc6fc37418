/// <summary>
/// Actions a selected building offers in its widget, in the order of their names in
/// StringConstants.BUILDING_FUNCTION_NAME.
/// </summary>
public enum BuildingFunction
{
	UPGRADE,
	COMPLETE,
	INFO,
	CANCEL,
	HARVEST,
	RESERCH,
	SET_DEFEND_MECH,
	BUILDING_ADVANCE,
	SOLDIER,
	REMOVE
}
