/// <summary>
/// A member's rank in an alliance, as the number in Player.allianceJob: 0 leader, 1 deputy, 2 member,
/// as the alliance screens read it. The ALLIANCE_ names are the same values under their other names.
/// </summary>
public static class AllianceJob
{
	public const int LEADER = 0;
	public const int DEPUTY_LEADER = 1;
	public const int MEMBER = 2;

	public const int ALLIANCE_LEADER = LEADER;
	public const int ALLIANCE_DEPUTY_LEADER = DEPUTY_LEADER;
	public const int ALLIANCE_NORMAL = MEMBER;
}
