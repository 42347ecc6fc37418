/// <summary>
/// Actions a selected building offers in its widget.
/// </summary>
public enum BuildingFunction
{
	INFO,
	UPGRADE,
	BUILDING_ADVANCE,
	CANCEL,
	COMPLETE,
	HARVEST,
	REMOVE,
	RESERCH,
	SET_DEFEND_MECH,
	SOLDIER
}
