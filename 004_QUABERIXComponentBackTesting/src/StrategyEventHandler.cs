/*
 * Declares the handler signature for events that carry StrategyEventArgs.
 */
namespace QUABERIX.Component.BackTesting
{
    public delegate void StrategyEventHandler(object sender, StrategyEventArgs e);
}
