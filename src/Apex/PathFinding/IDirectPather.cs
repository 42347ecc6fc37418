namespace Apex.PathFinding
{
    /// <summary>
    /// Implementors of this interface can do a quick path from origin to destination.
    /// </summary>
    public interface IDirectPather
    {
        /// <summary>
        /// Returns a request with the direct path resolved.
        /// </summary>
        IPathRequest ResolveDirectPath(IPathRequest req);
    }
}
