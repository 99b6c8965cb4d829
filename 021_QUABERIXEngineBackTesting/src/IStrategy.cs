/*
 * Pairs a strategy's StrategyInfo with a DirectoryId string.
 */
namespace QUABERIX.Engine.BackTesting
{
    public interface IStrategy
    {
        StrategyInfo StrategyInfo { get; set; }
        string DirectoryId { get; set; }
    }
}
