using UnityEngine;
using Apex.WorldGeometry;

namespace Apex.PathFinding.MoveCost
{
    /// <summary>
    /// Defines a provider for the move cost for a given request.  Please take note:
    /// there might not be a pathRequest available at the time this logic is invoked, so don't
    /// assume you can base your behavior upon a specific request occurring.
    /// </summary>
    public interface IMoveCost
    {
        //should be between 1 and 255
        //yes, a move cost of one mean the graph is already supporting it.. this is just additive for
        //things like grass, mud, bogs, etc...
        int baseMoveCost { get; }

        /// <summary>
        /// Move costs are integers, added to baseMoveCost, which the comment above keeps between 1
        /// and 255.
        /// </summary>
        int GetMoveCost(IPositioned current, IPositioned other);
        int GetHeuristic(IPositioned current, IPositioned goal);
    }
}

namespace Apex.PathFinding
{
    /// <summary>
    /// Creates a new move cost provider each time it is called.
    /// </summary>
    public interface IMoveCostFactory
    {
        MoveCost.IMoveCost CreateMoveCostProvider();
    }
}
