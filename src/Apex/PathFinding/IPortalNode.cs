using UnityEngine;
using Apex.DataStructures;
using Apex.WorldGeometry;
using Apex.PathFinding.MoveCost;

namespace Apex.PathFinding
{
	#region Portal Node

	/// <summary>
	/// The interface describing an IPathNode that represents a portal.
	/// </summary>
	public interface IPortalNode : IPathNode
	{
		/// <summary>
		/// The portal this node represents.
		/// </summary>
		GridPortal portal { get; }

		/// <summary>
		/// The partner portal node.
		/// </summary>
		IPortalNode partner { get; }

		/// <summary>
		/// Returns the heuristic estimate to the specified goal.
		/// </summary>
		int GetHeuristic(IPathNode goal, IMoveCost moveCostProvider);

		/// <summary>
		/// Returns the heuristic estimate from the given node to the specified goal.
		/// </summary>
		int GetHeuristic(IPathNode node, IPathNode goal, IMoveCost moveCostProvider);

		/// <summary>
		/// Returns the total movement cost from the proceeding node to the specified target.
		/// </summary>
		int GetCost(IPositioned from, IPositioned to, IMoveCost costProvider);

		/// <summary>
		/// Executes the portal's logic and returns the associated IGrid.
		/// </summary>
		IGrid Execute(Transform unit, IPositioned to, System.Action callWhenComplete);
	}
	#endregion
}
