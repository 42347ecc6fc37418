/*
 * Selects which search engine runs pathfinding: A* or jump point search.
 */
namespace Apex.PathFinding
{
    public enum PathingEngineType
    {
        Astar,
        JumpPointSearch
    }
}
