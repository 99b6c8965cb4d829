/*
 * Source categories for strategy parameters; StrategyParam aliases Strategy at value 0.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum StrategyParamType
    {
        Strategy,
        Plugin,
        System,
        AlgorithmParam,
        Context,
        Fixed,
        StrategyParam = Strategy
    }
}
