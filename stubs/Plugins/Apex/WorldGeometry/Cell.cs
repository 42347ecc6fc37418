// Replacement for Apex Path's Cell: one square cell of a grid; it knows the dynamic obstacles covering it and answers whether a unit can be placed on it.
using System.Collections.Generic;
using Apex.Common;
using UnityEngine;

namespace Apex.WorldGeometry
{
    /// <summary>
    /// A cell of a CellMatrix. A DynamicObstacle covering the cell blocks it for every unit that has none of
    /// the obstacle's exception attributes.
    /// </summary>
    public class Cell : IGridCell
    {
        private readonly CellMatrix matrix;
        private readonly int x;
        private readonly int z;
        private readonly Vector3 center;
        private readonly List<DynamicObstacle> obstacles = new List<DynamicObstacle>();

        internal Cell(CellMatrix matrix, int x, int z, Vector3 center)
        {
            this.matrix = matrix;
            this.x = x;
            this.z = z;
            this.center = center;
        }

        /// <summary>The matrix this cell belongs to.</summary>
        public CellMatrix parent
        {
            get { return matrix; }
        }

        /// <summary>The cell's column in the matrix.</summary>
        public int matrixPosX
        {
            get { return x; }
        }

        /// <summary>The cell's row in the matrix.</summary>
        public int matrixPosZ
        {
            get { return z; }
        }

        /// <summary>The centre of the cell.</summary>
        public Vector3 position
        {
            get { return center; }
        }

        /// <summary>
        /// Whether a unit with these attributes, cellspan cells wide, can stand here: the cellspan x cellspan
        /// cells around this one (this one and (cellspan - 1) / 2 cells before it on each axis) are all inside
        /// the matrix and none is blocked for the unit.
        /// </summary>
        public bool canPlace(int cellspan, AttributeMask attributes)
        {
            int span = cellspan < 1 ? 1 : cellspan;
            int from = -(span - 1) / 2;
            for (int dx = from; dx < from + span; dx++)
            {
                for (int dz = from; dz < from + span; dz++)
                {
                    int cx = x + dx, cz = z + dz;
                    if (cx < 0 || cz < 0 || cx >= matrix.columns || cz >= matrix.rows)
                        return false;
                    if (matrix.rawMatrix[cx, cz].IsBlocked(attributes))
                        return false;
                }
            }
            return true;
        }

        /// <summary>Whether an obstacle on this cell blocks a unit with these attributes.</summary>
        internal bool IsBlocked(AttributeMask attributes)
        {
            foreach (DynamicObstacle o in obstacles)
                if (o != null && o.isActiveAndEnabled && !o.exceptionsMask.Overlaps(attributes))
                    return true;
            return false;
        }

        /// <summary>The obstacles covering this cell.</summary>
        internal List<DynamicObstacle> Obstacles
        {
            get { return obstacles; }
        }
    }
}
