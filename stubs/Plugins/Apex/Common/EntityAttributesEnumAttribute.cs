// Replacement for Apex Path's EntityAttributesEnumAttribute: marks the enum that names the entity attribute bits (a plain marker attribute).
using System;

namespace Apex.Common
{
    /// <summary>Marks an enum whose values name the bits of an AttributeMask.</summary>
    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = false, Inherited = false)]
    public sealed class EntityAttributesEnumAttribute : Attribute
    {
    }
}
