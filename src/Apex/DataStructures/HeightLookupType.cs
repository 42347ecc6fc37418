/*
 * Names two ways to store height lookups: a dictionary or a quad tree.
 */
namespace Apex.DataStructures
{
    public enum HeightLookupType
    {
        Dictionary,
        QuadTree
    }
}
