/*
 * Unit base that registers with BattleManager for logic frames on init; subclasses override
 * onBattleLogicFrame.
 */
using UnityEngine;

public class DroneServlet : UnitServlet, BattleLogicFrameInterface
{
	public virtual void init()
	{
		BattleManager.getInstance().addBattleLogicFrameUnit(this);
	}

	public virtual void onBattleLogicFrame()
	{
	}
}
