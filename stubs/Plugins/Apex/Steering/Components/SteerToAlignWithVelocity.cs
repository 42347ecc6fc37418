// Replacement for Apex Path's SteerToAlignWithVelocity: turns the unit to face the way it moves (turning at once).
using UnityEngine;

namespace Apex.Steering.Components
{
    /// <summary>While enabled, the unit faces the horizontal direction it moves in.</summary>
    public class SteerToAlignWithVelocity : ExtendedMonoBehaviour
    {
        /// <summary>Turns the object to face along a velocity's horizontal part (nothing when it has none).</summary>
        internal void Align(Vector3 velocity)
        {
            Vector3 flat = new Vector3(velocity.x, 0f, velocity.z);
            if (!isActiveAndEnabled || flat.magnitude < 1e-5f)
                return;
            transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
