/*
 * Runs a unit attached to a parent unit. Its control state and attack effects come from that
 * parent, which is looked up again each logic frame until it is found.
 */
using UnityEngine;

public class BattleAccessoryServlet : BattleUnitServlet {

    protected BattleUnitServlet parentServlet;
	void Start () {
        doStart();
        parentServlet = (m_unit as BattleAccessory).parent;
	}

    public virtual void onParentUnitDead()
    {
    }

    public override void onBattleLogicFrame()
    {
        base.onBattleLogicFrame();
        if (parentServlet == null)
        {
            parentServlet = (m_unit as BattleAccessory).parent;
        }
    }

    public override bool isControlled()
    {
        if(parentServlet == null){
            return false;
        }
        return parentServlet.getControlByProcesser() || parentServlet.stunned;
    }

    public override float getAttack()
    {
        if (parentServlet == null)
        {
            return base.getAttack();
        }
        // Starts from the accessory's own base damage and applies the effects on the parent, not
        // the accessory's own.
        return BattleEffectUtil.getEffectedAttackBasic(getAttrAttack()._bvAttackDamageBasic, parentServlet.effectList);
    }
}
