// Replacement for Apex Path's PathResult: the outcome of a path request (a plain class; the game only names the type).
namespace Apex.PathFinding
{
    /// <summary>The outcome of a path request.</summary>
    public class PathResult
    {
    }
}
