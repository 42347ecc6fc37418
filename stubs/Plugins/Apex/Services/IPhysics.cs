// Replacement for Apex Path's IPhysics: the physics queries Apex makes (only the overlap of a sphere).
using UnityEngine;

namespace Apex.Services
{
    /// <summary>Physics queries.</summary>
    public interface IPhysics
    {
        /// <summary>The enabled colliders, on active objects of the mask's layers, that reach into the sphere.</summary>
        Collider[] OverlapSphere(Vector3 position, float radius, int layerMask);
    }
}
