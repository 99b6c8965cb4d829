/*
 * Pairs a bid and offer view and a simple quote with an unsigned RealTime value.
 */
namespace Alnonex.Framework.Communication
{
    public interface IRealTimeByAverage
    {
        IBidOffer GetBidOffer();

        uint RealTime { get; }
        ISimpleQuote GetSimpleQuoteInfo();
    }
}
