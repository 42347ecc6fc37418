// Replacement for Apex Path's Path: the points a unit walks through, in order (a plain list of positions).
using System.Collections.Generic;
using Apex.WorldGeometry;

namespace Apex.PathFinding
{
    /// <summary>The points of a path, from the first to walk to the last.</summary>
    public class Path : List<IPositioned>
    {
    }
}
