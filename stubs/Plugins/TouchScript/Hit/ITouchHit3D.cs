// Replacement for TouchScript's ITouchHit3D: a touch hit in the 3D world, with the world point that was hit.
using UnityEngine;

namespace TouchScript.Hit
{
    /// <summary>A touch hit in the world: Point is the world point under the touch.</summary>
    public interface ITouchHit3D : ITouchHit
    {
        Vector3 Point { get; }
    }
}
