// Replacement for Apex Path's SteerForPathComponent (with the game's repath79): holds the point the unit is sent to; the unit's SteerableUnitComponent walks it there in a straight line.
using Apex.Common;
using UnityEngine;

namespace Apex.Steering.Components
{
    /// <summary>Holds the unit's destination until the unit arrives.</summary>
    public class SteerForPathComponent : SteeringComponent
    {
        private bool hasDestination;
        private Vector3 destination;

        /// <summary>
        /// Sends the unit from start towards destination. The path is the straight line: the unit heads for the
        /// destination point (radius and attributes are taken as given; no cells are avoided).
        /// </summary>
        public void repath79(Vector3 start, Vector3 destination, int unitRadius, AttributeMask attributes)
        {
            this.destination = destination;
            hasDestination = true;
        }

        /// <summary>Whether the unit has somewhere to go.</summary>
        internal bool HasDestination
        {
            get { return hasDestination; }
        }

        /// <summary>Where the unit is going.</summary>
        internal Vector3 Destination
        {
            get { return destination; }
        }

        /// <summary>The unit has arrived, or is stopped: nowhere to go.</summary>
        internal void Stop()
        {
            hasDestination = false;
        }
    }
}
