// Replacement for Apex Path's IPositioned: anything with a world position (a plain interface).
using UnityEngine;

namespace Apex.WorldGeometry
{
    /// <summary>Something with a position in the world.</summary>
    public interface IPositioned
    {
        Vector3 position { get; }
    }
}
