/*
 * Holds one timed battle effect on a unit: a type, a strength value, the remaining time, a centre
 * point and the unit it sits on. logicFrame counts the time down with the battle's delta time, and
 * the effect stays active while time is above zero. Static factories fill only the fields each
 * type needs. ADDMP returns the AddMPBattleEffect subclass, while tractor, infect, burning and
 * TujiuSkill2 return their own effect classes.
 */
using UnityEngine;

public class BattleEffect
{
    public BattleEffectType type;
    public float value;
    public float timeLeft;
    public Vector3 center;
    /// <summary>
    /// Unit the effect sits on; effects that act on it, such as damage ticks or the AddMP visual,
    /// need it set.
    /// </summary>
    public BattleUnitServlet bus;
    /// <summary>
    /// Interval between repeated triggers, 1.0 unless a factory passes another value.
    /// </summary>
    public float triggerDelta = 1.0f;

    public virtual void logicFrame()
    {
        // Time keeps counting down below zero; isAvailable is the only gate.
        timeLeft -= BattleManager.getInstance().getDeltaTime();
    }
    public bool isAvailable()
    {
        return timeLeft > 0;
    }
    public virtual void onBusDead()
    {
    }
    /// <summary>
    /// Only value, timeLeft and center are copied, while type, bus and triggerDelta stay as they
    /// were, so the remaining time is replaced rather than added to.
    /// </summary>
    public void refresh(BattleEffect newBattleEffect)
    {
        this.value = newBattleEffect.value;
        this.timeLeft = newBattleEffect.timeLeft;
        this.center = newBattleEffect.center;
    }
    public static BattleEffect getStimpackEffect(float value, float time)
    {
        return new BattleEffect()
        {
            type = BattleEffectType.STIMPACK,
            value = value,
            timeLeft = time
        };
    }
    public static BattleEffect getPrecisionGuideEffect(float value, float time)
    {
        return new BattleEffect()
        {
            type = BattleEffectType.PRECISION_GUIDE,
            value = value,
            timeLeft = time
        };
    }
    public static TractorEffect getTractorEffect(float damageValue, float damageRate, float damageDelta, float time, BattleUnitServlet bus)
    {
        return new TractorEffect()
        {
            type = BattleEffectType.TRACTOR,
            damageValue = damageValue,
            damageRate = damageRate,
            damageDelta = damageDelta,
            timeLeft = time,
            bus = bus
        };
    }

    public static BattleEffect getGravityWaveEffect(Vector3 center, float value, float time)
    {
        return new BattleEffect()
        {
            type = BattleEffectType.GRAVITY_WAVE,
            value = value,
            timeLeft = time,
            center = center
        };
    }

    public static BattleEffect getGravityBombEffect(Vector3 center, float value, float time)
    {
        return new BattleEffect()
        {
            type = BattleEffectType.GRAVITY_BOMB,
            value = value,
            timeLeft = time,
            center = center
        };
    }
    public static BattleEffect getEffectByType(Vector3 center, float value, float time, BattleEffectType type, float triggerDelta = 1.0f, float rate = 1.0f)
    {
        // ADDMP gets the visual subclass with only type and time set; value and center stay at
        // their defaults and triggerDelta at 1.0.
        if (type == BattleEffectType.ADDMP)
        {
            return new AddMPBattleEffect()
            {
                type = type,
                timeLeft = time
            };
        }
        return new BattleEffect()
        {
            type = type,
            value = value,
            timeLeft = time,
            center = center,
            triggerDelta = triggerDelta
        };
    }
    public static InfectEffect getInfectEffect(Vector3 center, float damageValue,float damageRate, float damageDelta, float time, BattleUnitServlet bus)
    {
        return new InfectEffect()
        {
            type = BattleEffectType.INFECT,
            damageValue = damageValue,
            damageRate = damageRate,
            timeLeft = time,
            center = center,
            bus = bus,
            damageDelta = damageDelta
        };
    }
    public static BurningEffect getBurningEffect(Vector3 center, float damageValue, float damageRate, float damageDelta, float time, BattleUnitServlet bus)
    {
        return new BurningEffect()
        {
            type = BattleEffectType.BURNING,
            damageValue = damageValue,
            damageRate = damageRate,
            timeLeft = time,
            center = center,
            bus = bus,
            damageDelta = damageDelta
        };
    }
    public static TujiuSkill2Effect getTujiuSkill2Effect(float healedValue,float triggerDelta, float time)
    {
        // The heal amount is carried in value.
        return new TujiuSkill2Effect()
        {   
            value = healedValue,
            triggerDelta = triggerDelta,
            timeLeft = time,
            type = BattleEffectType.TUJIUSKILL2
        };
    }
}
