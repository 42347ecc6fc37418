namespace Apex.PathFinding
{

    /// <summary>
    /// Helper interface to decouple path smoothing from the A* engine itself.
    /// </summary>
    public interface IPathSmootherFactory
    {
        /// <summary>
        /// Returns a new smoother each time, which keeps the smoother separate from the search
        /// engine.
        /// </summary>
        ISmoothPaths CreateSmoother();
    }
}
