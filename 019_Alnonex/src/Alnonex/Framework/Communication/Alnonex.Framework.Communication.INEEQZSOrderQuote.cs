/*
 * Bid and offer orders read by level number, with separate bid and offer order counts, Second,
 * Times and an unsigned Timestamp.
 */
namespace Alnonex.Framework.Communication
{
    public interface INEEQZSOrderQuote
    {
        NEEQZSOrder GetBidOrderInfo(int levelNo);
        NEEQZSOrder GetOfferOrderInfo(int levelNo);

        int BidOrderCount { get; }
        int OfferOrderCount { get; }

        int Second { get; }

        int Times { get; }
        uint Timestamp { get; }
    }
}
