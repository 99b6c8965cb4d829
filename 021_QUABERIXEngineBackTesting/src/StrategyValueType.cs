/*
 * Value kinds for strategy parameters; the aliases fold to four values, with Double and Decimal
 * both equal to Float.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum StrategyValueType
    {
        Int,
        Float,
        Boolean,
        String,
        Bool = Boolean,
        Integer = Int,
        Double = Float,
        Decimal = Float
    }
}
