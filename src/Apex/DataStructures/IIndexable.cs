/*
 * Read-only view of a sequence of T values, with a count and an integer indexer.
 */
namespace Apex.DataStructures
{
    public interface IIndexable<T>
    {
        int count { get; }
        T this[int idx] { get; }
    }
}
