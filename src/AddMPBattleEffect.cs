/*
 * Keeps an "AddMP" visual on a unit while the effect has time left and the unit has HP. The visual
 * is spawned once and moved each logic frame to half the model's height above its position. It is
 * destroyed when the time runs out or the unit dies.
 */
using UnityEngine;

public class AddMPBattleEffect : BattleEffect
{
    private GameObject addMPEffect;
    public override void logicFrame()
    {
        base.logicFrame();

        // bus must be assigned by the caller before the first frame, because getEffectByType does
        // not set it.
        if (isAvailable() && bus.m_hpCurrent > 0)
        {
            if (addMPEffect == null)
            {
                GameObject prefab = null;
                ResourceManager.tryFindPrefab("AddMP", out prefab);
                addMPEffect = Game79Spawner.Spawn(prefab, bus.unitServlet.m_model.transform.position + Vector3.up * bus.unitServlet.height / 2, prefab.transform.localRotation);
            }
        }
        else
        {
            if (addMPEffect != null)
            {
                Game79Spawner.Destroy(addMPEffect);
                addMPEffect = null;
            }
        }
        if(addMPEffect != null){
            addMPEffect.transform.position = bus.unitServlet.m_model.transform.position + Vector3.up * bus.unitServlet.height / 2;
        }
    }

    public override void onBusDead()
    {
        base.onBusDead();
        if (addMPEffect != null)
        {
            Game79Spawner.Destroy(addMPEffect);
            addMPEffect = null;
        }
    }
}
