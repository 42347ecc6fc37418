// Replacement for Apex Path's CellMatrix: a plain square grid of cells over the XZ plane (columns along X, rows along Z), which answers which cell holds a point.
using System.Collections.Generic;
using UnityEngine;

namespace Apex.WorldGeometry
{
    /// <summary>The cells of a grid, rawMatrix[column, row]; column 0, row 0 starts at the origin.</summary>
    public class CellMatrix : IGrid
    {
        private readonly Cell[,] cells;
        private readonly Vector3 origin;
        private readonly float cellSize;

        /// <summary>A grid of columns x rows cells of cellSize, whose lower corner (least x and z) is at origin.</summary>
        internal CellMatrix(Vector3 origin, int columns, int rows, float cellSize)
        {
            this.origin = origin;
            this.cellSize = cellSize;
            cells = new Cell[columns, rows];
            for (int x = 0; x < columns; x++)
                for (int z = 0; z < rows; z++)
                    cells[x, z] = new Cell(this, x, z, origin + new Vector3((x + 0.5f) * cellSize, 0f, (z + 0.5f) * cellSize));
        }

        public int columns
        {
            get { return cells.GetLength(0); }
        }

        public int rows
        {
            get { return cells.GetLength(1); }
        }

        /// <summary>The cells, indexed [column (X), row (Z)].</summary>
        public Cell[,] rawMatrix
        {
            get { return cells; }
        }

        public Cell GetCell(Vector3 position, bool adjustToBounds)
        {
            int x = Mathf.FloorToInt((position.x - origin.x) / cellSize);
            int z = Mathf.FloorToInt((position.z - origin.z) / cellSize);
            if (x < 0 || z < 0 || x >= columns || z >= rows)
            {
                if (!adjustToBounds)
                    return null;
                x = Mathf.Clamp(x, 0, columns - 1);
                z = Mathf.Clamp(z, 0, rows - 1);
            }
            return cells[x, z];
        }

        /// <summary>
        /// The cells whose centres lie within an axis-aligned rectangle (centre, half sizes along X and Z) or,
        /// when round, within the ellipse it bounds; the cell holding the centre is always among them if it
        /// is on the grid.
        /// </summary>
        internal List<Cell> CellsCovering(Vector3 center, float halfX, float halfZ, bool round)
        {
            List<Cell> list = new List<Cell>();
            Cell own = GetCell(center, false);
            if (own != null)
                list.Add(own);
            int x0 = Mathf.Max(0, Mathf.FloorToInt((center.x - halfX - origin.x) / cellSize));
            int x1 = Mathf.Min(columns - 1, Mathf.FloorToInt((center.x + halfX - origin.x) / cellSize));
            int z0 = Mathf.Max(0, Mathf.FloorToInt((center.z - halfZ - origin.z) / cellSize));
            int z1 = Mathf.Min(rows - 1, Mathf.FloorToInt((center.z + halfZ - origin.z) / cellSize));
            for (int x = x0; x <= x1; x++)
            {
                for (int z = z0; z <= z1; z++)
                {
                    Cell c = cells[x, z];
                    if (c == own)
                        continue;
                    float dx = c.position.x - center.x, dz = c.position.z - center.z;
                    bool inside;
                    if (round)
                        inside = halfX > 0f && halfZ > 0f && (dx * dx) / (halfX * halfX) + (dz * dz) / (halfZ * halfZ) <= 1f;
                    else
                        inside = Mathf.Abs(dx) <= halfX && Mathf.Abs(dz) <= halfZ;
                    if (inside)
                        list.Add(c);
                }
            }
            return list;
        }
    }
}
