/// <summary>
/// A battle button that starts an order (build a soldier, cast a skill) which the next tap completes.
/// </summary>
public interface BattleOrderButton
{
	void cancel();
}
