// Replacement for Apex Path's UnitComponent: a unit's navigation properties (radius, attack range, attributes), kept as set.
using Apex.Common;
using UnityEngine;

namespace Apex.Units
{
    /// <summary>The navigation properties of a unit.</summary>
    public class UnitComponent : ExtendedMonoBehaviour
    {
        /// <summary>The unit's radius in world units.</summary>
        public float radius = 0.5f;
        /// <summary>How far the unit reaches when it attacks.</summary>
        public float attackRange;

        [SerializeField]
        private AttributeMask attributeMask;

        /// <summary>The unit's attributes (see DynamicObstacle.exceptionsMask).</summary>
        public AttributeMask attributes
        {
            get { return attributeMask; }
            set { attributeMask = value; }
        }
    }
}
