/*
 * Mech whose attack, idle and run actions are overridden to do nothing; only the skill action
 * plays an animation, a cross-fade to the attack animation.
 */
using UnityEngine;

public class Aoding : MechServlet
{

    public override void Update()
    {
        base.Update();
    }

    public void unitActionSkill()
    {
        if(m_animation != null){
            m_animation.CrossFade(GameConstants.ANI_LABEL_ATTACK);
        }
        
    }

    public override void unitActionAttack()
    {
    }

    public override void unitActionIdle()
    {
    }

    public override void unitActionRun(bool forward = true)
    {

    }
}
