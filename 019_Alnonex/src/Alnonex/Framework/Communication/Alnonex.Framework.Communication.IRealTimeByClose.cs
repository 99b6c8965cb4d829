/*
 * Has the same shape as IRealTimeByAverage: a bid and offer view, a simple quote and an unsigned
 * RealTime.
 */
namespace Alnonex.Framework.Communication
{
    public interface IRealTimeByClose
    {
        IBidOffer GetBidOffer();

        uint RealTime { get; }
        ISimpleQuote GetSimpleQuoteInfo();
    }
}
