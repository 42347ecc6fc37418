// Replacement for Apex Path's IGridCell: a cell of a grid (a plain interface).
namespace Apex.WorldGeometry
{
    /// <summary>A cell of a grid, with its centre.</summary>
    public interface IGridCell : IPositioned
    {
    }
}
