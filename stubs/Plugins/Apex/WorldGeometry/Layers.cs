// Replacement for Apex Path's Layers: the layer masks Apex works with; units is the game's "unit" layer.
using UnityEngine;

namespace Apex.WorldGeometry
{
    /// <summary>The layers Apex uses.</summary>
    public static class Layers
    {
        /// <summary>The layer of the units (the game puts visible units on "unit").</summary>
        public static LayerMask units = LayerMask.GetMask("unit");
    }
}
