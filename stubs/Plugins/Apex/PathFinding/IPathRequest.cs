// Replacement for Apex Path's IPathRequest: a request for a path (a plain interface; the game only names the type).
namespace Apex.PathFinding
{
    /// <summary>A request for a path from a unit to a destination.</summary>
    public interface IPathRequest
    {
    }
}
