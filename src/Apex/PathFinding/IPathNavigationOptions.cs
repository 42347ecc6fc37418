namespace Apex.PathFinding
{
    /// <summary>
    /// The options that drive how a unit walks along its path.
    /// </summary>
    public interface IPathNavigationOptions
    {
        /// <summary>
        /// Distances, in world units, at which the walker moves to the next node or asks for the
        /// next waypoint.
        /// </summary>
        float nextNodeDistance { get; set; }

        float requestNextWaypointDistance { get; set; }

        bool announceAllNodes { get; set; }

        ReplanMode replanMode { get; set; }

        /// <summary>
        /// Used only with ReplanMode.AtInterval.
        /// </summary>
        float replanInterval { get; set; }
    }
}
