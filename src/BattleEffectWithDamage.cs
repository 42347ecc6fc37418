/*
 * Timed effect that also damages its unit at a fixed interval while it is active and the unit is
 * alive.
 */
using UnityEngine;

public class BattleEffectWithDamage : BattleEffect
{
    public float _damgeDelta = 0;
    public float damageDelta{
        get { return _damgeDelta;}
        // Setting the interval also fills the timer, so the first hit lands on the first eligible
        // frame; writing _damgeDelta directly skips this.
        set { _damgeDelta = value; damageTimer = value;}
    }
    public float damageValue = 0;
    public float damageRate = 0;
    public float damageTimer = 0;
    public override void logicFrame()
    {
        base.logicFrame();
        if (isAvailable() && damageDelta > 0 && damageValue > 0 && damageRate > 0 && bus && !bus.isDead)
        {
            if (damageTimer >= damageDelta)
            {
                // Subtracting keeps any leftover time, and at most one hit lands per frame.
                damageTimer -= damageDelta;
                DamageStruct ds = new DamageStruct();
                ds.easyInit(damageValue);
                ds.damageRate = damageRate;
                bus.beAttackedDirect(ds);
            }
        }
        damageTimer += BattleManager.getInstance().getDeltaTime();
    }
}
