// Replacement for the Forcefield_Mobile shield effect: a plain stand-in (it is a renderer's effect; nothing is drawn here) that keeps the last hit.
using UnityEngine;

/// <summary>A shield's force field: a plain stand-in that keeps where and how hard it was last hit.</summary>
public class Forcefield_Mobile : MonoBehaviour
{
    private Vector3 lastHitPoint;
    private float lastHitPower;
    private int hits;

    /// <summary>The field is hit at a world point with a strength (the ripple's).</summary>
    public void OnHit(Vector3 hitPoint, float hitPower)
    {
        lastHitPoint = hitPoint;
        lastHitPower = hitPower;
        hits++;
    }

    internal Vector3 LastHitPoint
    {
        get { return lastHitPoint; }
    }

    internal float LastHitPower
    {
        get { return lastHitPower; }
    }

    internal int Hits
    {
        get { return hits; }
    }
}
