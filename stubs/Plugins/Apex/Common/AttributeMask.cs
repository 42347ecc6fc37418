// Replacement for Apex Path's AttributeMask: a 32-bit set of entity attributes, converted to and from an int.
using System;

namespace Apex.Common
{
    /// <summary>A bit mask of entity attributes; each bit is one attribute.</summary>
    [Serializable]
    public struct AttributeMask
    {
        private int mask;

        /// <summary>Whether this mask and another share any attribute.</summary>
        internal bool Overlaps(AttributeMask other)
        {
            return (mask & other.mask) != 0;
        }

        public static implicit operator AttributeMask(int mask)
        {
            AttributeMask m;
            m.mask = mask;
            return m;
        }

        public static implicit operator int(AttributeMask mask)
        {
            return mask.mask;
        }

        public override string ToString()
        {
            return mask.ToString();
        }
    }
}
