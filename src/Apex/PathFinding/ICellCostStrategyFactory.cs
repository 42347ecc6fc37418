/*
 * Factory that produces an ICellCostStrategy for per-cell path costs.
 */
namespace Apex.PathFinding
{
    public interface ICellCostStrategyFactory
    {
        ICellCostStrategy CreateCostStrategy();
    }
}
