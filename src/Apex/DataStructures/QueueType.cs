/*
 * Picks between min and max ordering for a queue.
 */
namespace Apex.DataStructures
{
    public enum QueueType
    {
        Min,
        Max
    }
}
