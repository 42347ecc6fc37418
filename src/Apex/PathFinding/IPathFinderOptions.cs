namespace Apex.PathFinding {
	/// <summary>
	/// All of the relevant path options that drive pathfinding behavior..
	/// </summary>
	public interface IPathFinderOptions {
		/// <summary>
		/// The designation for processing.
		/// </summary>
		int pathingPriority { get; set; }

		/// <summary>
		/// Controls the depth of the escape node search.
		/// </summary>
		int maxEscapeCellDistanceIfOriginBlocked { get; set; }

		/// <summary>
		/// When true the pathfinder will apply the funnel algo to shrink the path to a single cell width
		/// whenever feasible.
		/// </summary>
		bool usePathSmoothing { get; set; }

		/// <summary>
		/// When true allows the path finder to smooth when at a ninety degree angle
		/// if there's nothing blocked that would prohibit this.
		/// </summary>
		bool allowCornerCutting { get; set; }

		/// <summary>
		/// When true, prevents the agent from moving diagonally - this implies cornerCutting false
		/// and prevents smoothing.
		/// </summary>
		bool preventDiagonalMoves { get; set; }

        /// <summary>
        /// Use when the destination is blocked, and we want to stand at the nearest island point.
        /// </summary>
		bool navigateToNearestIfBlocked { get; set; }
	}
}
