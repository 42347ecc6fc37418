using Apex.WorldGeometry;

namespace Apex.PathFinding
{
    /// <summary>
    /// Allows us to have a generic means of running a smooth path across any 
    /// grid node provider.
    /// </summary>
    public interface ICellCostStrategy
    {
        /// <summary>
        /// Returns the per node cost associated with the move.
        /// </summary>
        /// <param name="cell">Cell.</param>
        /// <param name="unitProperties">Unit properties.</param>
        int GetCellCost(IGridCell cell, object unitProperties);
    }
}
