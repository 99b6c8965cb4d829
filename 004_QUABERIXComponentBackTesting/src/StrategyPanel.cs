/*
 * Lists four panel kinds; Market is 0, so it is the default.
 */
namespace QUABERIX.Component.BackTesting
{
    public enum StrategyPanel
    {
        Market,
        Dev,
        Monitor,

        Backtesting
    }
}
