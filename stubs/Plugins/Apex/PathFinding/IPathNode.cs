// Replacement for Apex Path's IPathNode: a node a path finder walks through, which is a grid cell (a plain interface).
using Apex.WorldGeometry;

namespace Apex.PathFinding
{
    /// <summary>A node of a path search: a cell of a grid.</summary>
    public interface IPathNode : IGridCell
    {
    }
}
