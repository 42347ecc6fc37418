/// <summary>
/// Which targets a unit can attack; the server sends the number, labelled by
/// StringConstants.ATTACK_TYPE_NAME (0 air and ground, 1 anti-aircraft, 2 anti-ground).
/// </summary>
public enum AttackType
{
	BOTH = 0,
	AIR = 1,
	GROUND = 2
}
