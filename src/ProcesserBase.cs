/// <summary>
/// Base of a skill processor: the logic of a skill that a cast order carries
/// (BattleOrder.skillProcesser). While it holds a unit (BattleUnitServlet.setControlByProcesser),
/// that unit's own logic is suspended.
/// </summary>
public class ProcesserBase {
	/// <summary>
	/// How far from the casting mech the skill's target may be chosen.
	/// </summary>
	public float selectScope;
}
