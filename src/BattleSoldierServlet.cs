/*
 * Controls soldier units in battle. It picks a death effect from whether the unit flies, plays a
 * purchase sound on a logic frame when flagged, and narrows how far full-health defenders search
 * for enemies.
 */
using UnityEngine;

public class BattleSoldierServlet : BattleUnitServlet {

    void Start() {
        doStart();
    }

    public override void init(BattleUnit unitT) {
        base.init(unitT);
        // Ground units play a death animation. Flying units drop and explode instead.
        if (!unitT.battleData.m_attr_basic._isFlying) {
            deadEffect = DeadEffect.DEAD_ANIMATION;
        }
        else {
            deadEffect = DeadEffect.DEAD_DROP_EXPLOSION;
        }
    }

    protected override void doStart() {
        base.doStart();
    }

    public AudioClip m_buyAudio;

    public override void onBattleLogicFrame() {
        //播放买兵音频
        if (needPlayBuyAudio) {
            // With no audio component the flag stays set, so playback is retried on every logic
            // frame until the sound plays.
            if (audio != null) {
                audio.clip = m_buyAudio;
                audio.Play();
                needPlayBuyAudio = false;
            }
        }
        base.onBattleLogicFrame();
    }

    public bool needPlayBuyAudio = false;

    override public UnitCatagory getUnitCatagory() {
        return UnitCatagory.SOLDIER;
    }

    override protected float getSearchEnemyRange() {
        if (getTeamFaction() == UnitTeamFaction.DEFEND) {
            // A defender searches only a short range while at full health. Once damaged, it
            // searches without limit, as attackers always do.
            if (m_hpCurrent == m_hpMax) {  //当满血的时候，搜索半径为较小的
                return GameConstants.DEFENDE_SOLDIER_SEARCH_RANGE;
            }
        }
        return float.MaxValue;
    }
}
