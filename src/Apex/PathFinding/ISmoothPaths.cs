/*
 * Contract for turning a goal node into a Path, limited by a maximum path length, using the
 * request and a cost strategy.
 */
using UnityEngine;
using Apex.DataStructures;
using Apex.WorldGeometry;
using Apex.PathFinding.MoveCost;
#pragma warning disable 0168
namespace Apex.PathFinding
{
    public interface ISmoothPaths {
		Path Smooth(IPathNode goal, int maxPathLength, IPathRequest request, ICellCostStrategy costStrategy);
	}
}
