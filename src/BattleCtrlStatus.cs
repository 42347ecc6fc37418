/// <summary>
/// What the player's next tap in a battle does; NONE when no order is pending.
/// </summary>
public enum BattleCtrlStatus
{
	NONE,
	BUILD_SOLDIER,
	CAST_SKILL,
	CAST_SHIP_SKILL
}
