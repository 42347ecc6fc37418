/// <summary>
/// How a unit's death is shown.
/// </summary>
public enum DeadEffect
{
	DEAD_ANIMATION,
	DEAD_EXPLOSION_BODY,
	DEAD_EXPLOSION_BUILDING,
	DEAD_DROP_EXPLOSION
}
