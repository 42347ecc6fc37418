/// <summary>
/// Periodic heal: while of type TUJIUSKILL2 and available, it heals the host by value at once, then
/// again after each triggerDelta of battle time has counted down, with one more frame per cycle
/// spent on the heal itself.
/// </summary>
public class TujiuSkill2Effect : BattleEffect
{
	private float timer;

	public override void logicFrame()
	{
		base.logicFrame();
		if (this.type == BattleEffectType.TUJIUSKILL2 && this.isAvailable())
		{
			if (this.timer <= 0f)
			{
				this.timer += this.triggerDelta;
				this.bus.beHealed(this.value, 0f, 0f, false);
			}
			else
			{
				this.timer -= BattleManager.getInstance().getDeltaTime();
			}
		}
	}
}
