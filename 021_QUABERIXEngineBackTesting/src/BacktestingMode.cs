/*
 * Selects whether a run replays history, tests on live data, or trades live.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum BacktestingMode
    {
        HistroyBacktesting,
        LiveBacktesting,
        LiveTrade,
    }
}
