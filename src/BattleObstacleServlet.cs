/*
 * Neutral obstacle building that, on its first logic frame after init, switches off all its child
 * colliders and its tap gesture, then does nothing more on later frames.
 */
using UnityEngine;
using TouchScript.Gestures;

public class BattleObstacleServlet : BattleBuildingServlet {

    /// <summary>
    /// The base logic frame is never called here.
    /// </summary>
    public override void onBattleLogicFrame()
    {
        if (!m_inited)
        {
            return;
        }
        if (obsReady)
        {
            return;
        }
        Collider[] cArray = GetComponentsInChildren<Collider>();
        foreach (Collider c in cArray)
        {
            c.enabled = false;
        }
        TapGesture tg = GetComponent<TapGesture>();
        tg.enabled = false;

        obsReady = true;

    }
    private bool obsReady = false;

    public override UnitTeamFaction getTeamFaction()
    {
        return UnitTeamFaction.NEUTRAL;
    }

}
