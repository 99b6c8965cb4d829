/*
 * One entry of the IRealTimeEX list, holding stock code, code type and market type. Its getters
 * for the bid and offer, simple quote, GSQDBJ and HK quote views take no callback or connection
 * id, unlike those on IStockInfo.
 */
namespace Alnonex.Framework.Communication
{
    public interface IStockRealTimeInfo
    {
        IBidOffer GetBidOffer();
        IHKCASStockQuote GetHKCASStockQuote();
        IHKPOSStockQuote GetHKPOSStockQuote();
        IGSQDBJQuote GetGSQDBJQuoteInfo();
        IHKVCMStockQuote GetHKVCMStockQuote();
        ISimpleQuote GetSimpleQuoteInfo();
        int CodeType { get; }
        int MarketType { get; }
        string StockCode { get; }
    }
}
