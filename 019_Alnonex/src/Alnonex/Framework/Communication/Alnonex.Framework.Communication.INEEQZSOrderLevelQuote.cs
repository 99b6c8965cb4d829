/*
 * Bundles a level quote and an order quote, each returned by its own argument-less getter.
 */
namespace Alnonex.Framework.Communication
{
    public interface INEEQZSOrderLevelQuote
    {
        INEEQZSLevelQuote GetNEEQZSLevelQuoteInfo();
        INEEQZSOrderQuote GetNEEQZSOrderQuoteInfo();
    }
}
