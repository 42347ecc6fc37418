using UnityEngine;
using Apex.WorldGeometry;
using Apex.LoadBalancing;
using Apex.PathFinding.MoveCost;

namespace Apex.PathFinding
{
    /// <summary>
    /// Describes any object that needs to ascend and consume a ready path.
    /// </summary>
    public interface INeedPath
    {
        /// <summary>
        /// Receives the finished result, whatever its status.
        /// </summary>
        void ConsumePathResult(PathResult result);
    }

    /// <summary>
    /// Callback used to replan the path of a unit towards its current destination.
    /// </summary>
    public delegate Path ReplanCallback(GameObject unit, IPositioned currentDestination, Path path);

    #region Next Node Facilitation Components...
    /// <summary>
    /// AtInterval is 0, so the default mode replans every replanInterval.
    /// </summary>
    public enum ReplanMode
    {
        AtInterval,
        Dynamic,            
        NoReplan,           //once a path is calc'ed, never replan it
    }
    #endregion
}
