/*
 * Declares a per-code check plus paired increment and decrement operations.
 */
namespace CombTrade
{
    internal interface ICombTradeTracker
    {
        bool IsCombTrade(string code);

        void IncCombTradeRef(string code);

        void DecCombTradeRef(string code);
    }
}
