// Replacement for Apex Path's PathOptionsComponent: a unit's path options, kept as set (paths are straight lines here, so they change nothing).
using System;

namespace Apex.PathFinding
{
    /// <summary>The options of a unit's path requests.</summary>
    public class PathOptionsComponent : ExtendedMonoBehaviour
    {
        /// <summary>Whether a path may cut a corner between blocked cells.</summary>
        public bool allowCornerCutting;
        /// <summary>Whether a unit whose destination is blocked goes to the nearest free cell instead.</summary>
        public bool navigateToNearestIfBlocked;
        /// <summary>
        /// When the path is planned again: a value of the game's Apex.PathFinding.ReplanMode (declared with the
        /// game's own Apex files, so it is held here as an enum value).
        /// </summary>
        public Enum replanMode;
    }
}
