/*
 * Operations performed on a strategy, and a callback that receives one.
 */
namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// The handler gets only the operation, with no sender.
    /// </summary>
    public delegate void StrategyOpearationEventHandler(StrategyOperation operation);

    public enum StrategyOperation
    {
        Save,
        Delete,
        Update,
        Backtest
    }
}
