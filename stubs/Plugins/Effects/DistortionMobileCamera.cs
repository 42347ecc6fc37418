// Replacement for the DistortionMobileCamera camera effect: a plain stand-in (it is a renderer's effect; nothing is drawn here) that keeps how many distortion effects are on.
using UnityEngine;

/// <summary>The camera's distortion pass: a plain stand-in that counts the distortion effects switched on.</summary>
public class DistortionMobileCamera : MonoBehaviour
{
    private int activeEffects;

    /// <summary>A distortion effect comes on.</summary>
    public void addDistortionEffect()
    {
        activeEffects++;
    }

    /// <summary>A distortion effect goes off (never below none).</summary>
    public void delDistortionEffect()
    {
        if (activeEffects > 0)
            activeEffects--;
    }

    /// <summary>How many distortion effects are on; the pass would draw while any is.</summary>
    internal int ActiveEffects
    {
        get { return activeEffects; }
    }
}
