// Replacement for Apex Path's GridManager: keeps the grid of the battle and base area (a plain square grid: the manor's 40 x 40 cells of 2.5 units with 8 cells more on every side) and hands it out.
using UnityEngine;

namespace Apex.WorldGeometry
{
    /// <summary>The grids of the world. There is one: it covers x and z from -20 to 120.</summary>
    public class GridManager
    {
        /// <summary>Cell size and cell counts of the manor (GameConstants.MANOR_GRID_SIZE, MANOR_GRID_LENGTH_X/Y).</summary>
        internal const float CellSize = 2.5f;
        internal const int ManorCells = 40;
        /// <summary>Cells added on every side of the manor (GameConstants.MANOR_BUILDING_EXTEND_LENGTH), where attackers come in.</summary>
        internal const int MarginCells = 8;

        private static readonly GridManager s_instance = new GridManager();

        private CellMatrix grid;

        public static GridManager instance
        {
            get { return s_instance; }
        }

        /// <summary>The grid over a position: the one grid, which GetCell(position, true) clamps to.</summary>
        public IGrid GetGrid(Vector3 position)
        {
            if (grid == null)
                grid = DefaultGrid();
            return grid;
        }

        private static CellMatrix DefaultGrid()
        {
            float start = -MarginCells * CellSize;
            int cells = ManorCells + 2 * MarginCells;
            return new CellMatrix(new Vector3(start, 0f, start), cells, cells, CellSize);
        }
    }
}
