/// <summary>
/// A member's rank in an alliance, as the number in Player.allianceJob. The ALLIANCE_ names are the
/// same values under their other names.
/// </summary>
public static class AllianceJob
{
	public const int LEADER = 1;
	public const int DEPUTY_LEADER = 2;
	public const int MEMBER = 3;

	public const int ALLIANCE_LEADER = LEADER;
	public const int ALLIANCE_DEPUTY_LEADER = DEPUTY_LEADER;
	public const int ALLIANCE_NORMAL = MEMBER;
}
