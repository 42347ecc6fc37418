/*
 * Keeps a fire visual on a burning unit. Each logic frame it spawns the fire prefab at half the
 * unit's height while the effect is available and the unit has hit points, and moves it to follow
 * the model. It despawns the fire when either condition lapses or the unit dies.
 */
using UnityEngine;

public class BurningEffect : BattleEffectWithDamage
{
	private GameObject fire;

	public override void logicFrame()
	{
		base.logicFrame();
		if (this.isAvailable() && this.bus.m_hpCurrent > 0f)
		{
			if (this.fire == null)
			{
				GameObject original = null;
				ResourceManager.tryFindPrefab("fireEffect", out original);
				this.fire = Game79Spawner.Spawn(original, this.bus.unitServlet.m_model.transform.position + Vector3.up * this.bus.unitServlet.height / 2f, original.transform.localRotation, false);
			}
		}
		else if (this.fire != null)
		{
			Game79Spawner.Destroy(this.fire, false);
			this.fire = null;
		}
		if (this.fire != null)
		{
			this.fire.transform.position = this.bus.unitServlet.m_model.transform.position + Vector3.up * this.bus.unitServlet.height / 2f;
		}
	}

	public override void onBusDead()
	{
		base.onBusDead();
		if (this.fire != null)
		{
			Game79Spawner.Destroy(this.fire, false);
			this.fire = null;
		}
	}
}
