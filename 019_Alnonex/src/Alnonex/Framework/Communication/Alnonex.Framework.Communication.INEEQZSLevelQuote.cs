/*
 * Bid and offer level entries read by level number, with a Levels count, Second, Times and an
 * unsigned Timestamp.
 */
namespace Alnonex.Framework.Communication
{
    public interface INEEQZSLevelQuote
    {
        NEEQZSLevel GetBidLevelInfo(int levelNo);
        NEEQZSLevel GetOfferLevelInfo(int levelNo);

        int Levels { get; }

        int Second { get; }

        int Times { get; }
        uint Timestamp { get; }
    }
}
