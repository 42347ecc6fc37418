/// <summary>
/// A battle object stepped by the battle manager once each logic frame.
/// </summary>
public interface BattleLogicFrameInterface
{
	void onBattleLogicFrame();
}
