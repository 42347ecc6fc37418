// Replacement for Apex Path's IGridCell: a cell of a grid, with its place in the grid's matrix (a plain interface).
namespace Apex.WorldGeometry
{
    /// <summary>A cell of a grid: its column (X) and row (Z) in the matrix, and its centre.</summary>
    public interface IGridCell : IPositioned
    {
        int matrixPosX { get; }
        int matrixPosZ { get; }
    }
}
