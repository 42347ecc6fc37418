// Replacement for Apex Path's IGrid: a grid of cells laid over the world, which answers which cell holds a point.
using UnityEngine;

namespace Apex.WorldGeometry
{
    /// <summary>A grid of cells over the world's XZ plane.</summary>
    public interface IGrid
    {
        /// <summary>
        /// The cell that holds a position. Outside the grid: the nearest edge cell when adjustToBounds is
        /// true, else null.
        /// </summary>
        Cell GetCell(Vector3 position, bool adjustToBounds);
    }
}
