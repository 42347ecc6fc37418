using System;
using Apex.WorldGeometry;

namespace Apex.PathFinding
{
    #region Path Request Type...

    /// <summary>
    /// Support for a unit path request to be just an intel query - when we don't actually want to
    /// move, but we want to see if we can reach a given destination.
    /// </summary>
    public enum RequestType
    {
        /// <summary>
        /// Normal is 0, so the default request moves the unit. IntelOnly only checks whether the
        /// destination can be reached.
        /// </summary>
        Normal,
        IntelOnly
    } 

    #endregion
}
