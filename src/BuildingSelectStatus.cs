/// <summary>
/// Whether a base building is the selected one (only a selected building can be dragged).
/// </summary>
public enum BuildingSelectStatus
{
	NONE,
	SELECTED
}
