/// <summary>
/// Battle sides with fixed values: attack 0, defend 1, neutral 2.
/// </summary>
public enum UnitTeamFaction
{
    ATTACK = 0,
    DEFEND = 1,
    NEUTRAL = 2
}
