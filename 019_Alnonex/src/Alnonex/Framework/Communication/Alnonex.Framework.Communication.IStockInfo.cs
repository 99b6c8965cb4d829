/*
 * A per-stock accessor in which most data kinds come as a pair. One method takes a RecvStockInfo
 * callback and a connection id, and a matching Cache method takes no arguments. Several getters
 * default the callback to null and connectID to -1. GetKInfo adds a K type, direction, offset and
 * ref count, and GetHisSimpleTrendInfo adds a date string.
 */
namespace Alnonex.Framework.Communication
{
    public interface IStockInfo
    {
        IGSQDBJQuote GetGSQDBJQuote(RecvStockInfo recvFunc, int connectID);
        IGSQDBJQuote GetGSQDBJQuoteCache();
        /// <summary>
        /// With the defaults of a null callback and a connectID of -1, these getters can be called
        /// with no arguments.
        /// </summary>
        IHKCASStockQuote GetHKCASStockQuote(RecvStockInfo recvFunc = null, int connectID = -1);
        IHKCASStockQuote GetHKCASStockQuoteCache();
        IHKPOSStockQuote GetHKPOSStockQuote(RecvStockInfo recvFunc = null, int connectID = -1);
        IHKPOSStockQuote GetHKPOSStockQuoteCache();
        IHKVCMStockQuote GetHKVCMStockQuote(RecvStockInfo recvFunc = null, int connectID = -1);
        IHKVCMStockQuote GetHKVCMStockQuoteCache();
        /// <summary>
        /// GetInItInfo has no callback, connection id or Cache counterpart.
        /// </summary>
        IStockInitInfo GetInItInfo();
        IKInfo GetKInfo(KType kType, int deriction, int offset, ref int number, RecvStockInfo recvFunc, int connectID);
        IKInfo GetKLineCache();
        INEEQXYOrderQuote GetNEEQXYOrderQuote(RecvStockInfo recvFunc = null, int connectID = -1);
        INEEQXYOrderQuote GetNEEQXYOrderQuoteCache();
        INEEQZSLevelQuote GetNEEQZSLevelQuote(RecvStockInfo recvFunc, int connectID);
        INEEQZSLevelQuote GetNEEQZSLevelQuoteCache();
        INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuote(RecvStockInfo recvFunc = null, int connectID = -1);
        INEEQZSOrderLevelQuote GetNEEQZSOrderLevelQuoteCache();
        INEEQZSOrderQuote GetNEEQZSOrderQuote(RecvStockInfo recvFunc, int connectID);
        INEEQZSOrderQuote GetNEEQZSOrderQuoteCache();
        IRealTimeByAverage GetByAverageBlockTrade(RecvStockInfo recvFunc, int connectID);
        IRealTimeByAverage GetRealTimeByAverageCache();
        IRealTimeByClose GetByCloseBlockTrade(RecvStockInfo recvFunc, int connectID);
        IRealTimeByClose GetRealTimeByCloseCache();
        /// <summary>
        /// The historical trend getter, keyed by a date string, and the current trend getter have
        /// only one trend Cache method between them.
        /// </summary>
        ISimpleTrend GetHisSimpleTrendInfo(string date, RecvStockInfo recvFunc, int connectID);
        ISimpleTrend GetSimpleTrendInfo(RecvStockInfo recvFunc, int iConnectID);
        ISimpleTrend GetSimpleTrendCache();
        ISimpleQuote GetSimpleQuoteInfo(RecvStockInfo recvFunc = null, int connectID = -1);
        ISimpleQuote GetSimpleQuoteInfoCache();
        /// <summary>
        /// The callback parameter here is spelled recvFuncc, so named-argument calls must use that
        /// spelling.
        /// </summary>
        IBidOffer GetBidOffer(RecvStockInfo recvFuncc = null, int connectID = -1);
        IBidOffer GetBidOfferCache();
    }
}
