/*
 * Infection effect that shows a visual on its host and spreads to nearby units. While it is of
 * type INFECT and available and the host is alive, it keeps the visual at half the host's height.
 * Every damageDelta seconds of battle time it gives each unit in range a chance of a fresh
 * 5-second infection with the same damage settings. The visual is despawned when those conditions
 * lapse or the host dies.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfectEffect : BattleEffectWithDamage
{
	private GameObject effObjInfect;

	private float timer;

	public override void logicFrame()
	{
		base.logicFrame();
		if (this.type == BattleEffectType.INFECT && this.isAvailable() && this.bus.m_hpCurrent > 0f)
		{
			if (this.effObjInfect == null)
			{
				GameObject original = null;
				ResourceManager.tryFindPrefab("InfectEffect", out original);
				this.effObjInfect = Game79Spawner.Spawn(original, this.bus.unitServlet.m_model.transform.position + Vector3.up * this.bus.unitServlet.height / 2f, original.transform.localRotation, false);
			}
			// Subtracting damageDelta rather than zeroing keeps leftover time; e.g. with delta 1,
			// a timer of 1.03 leaves 0.03.
			if (this.timer >= this.damageDelta)
			{
				this.timer -= this.damageDelta;
				// The range is the host's unit size plus 2, centred on its XY position, queried
				// with the host's team faction over both attack types.
				List<BattleUnitServlet> unitsInRange = BattleManager.getInstance().getUnitsInRange(this.bus.getTeamFaction(), (Vector2)this.bus.transform.position, this.bus.getUnitSize() + 2f, UnitCatagory.NONE, AttackType.BOTH);
				foreach (BattleUnitServlet b in unitsInRange)
				{
					// Each unit in range is rolled separately and infected when getRandomInt
					// returns below 25.
					if (BattleManager.getInstance().getRandomInt() < 25)
					{
						b.addBattleEffect(BattleEffect.getInfectEffect(b.transform.position, this.damageValue, this.damageRate, this.damageDelta, 5f, b));
					}
				}
			}
			// The timer advances after the check, so the first spread comes on the frame after a
			// full damageDelta has accumulated.
			this.timer += BattleManager.getInstance().getDeltaTime();
		}
		else if (this.effObjInfect != null)
		{
			Game79Spawner.Destroy(this.effObjInfect, false);
			this.effObjInfect = null;
		}
		if (this.effObjInfect != null)
		{
			this.effObjInfect.transform.position = this.bus.unitServlet.m_model.transform.position + Vector3.up * this.bus.unitServlet.height / 2f;
		}
	}

	public override void onBusDead()
	{
		base.onBusDead();
		if (this.effObjInfect != null)
		{
			Game79Spawner.Destroy(this.effObjInfect, false);
			this.effObjInfect = null;
		}
	}
}
