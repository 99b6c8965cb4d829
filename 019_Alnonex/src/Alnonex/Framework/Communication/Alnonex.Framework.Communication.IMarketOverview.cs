/*
 * Summarises one market: status, checksum, time, type, trade date and total count. Server
 * addresses are read by index, with MktSvrCount beside them, and stock init info is also read by
 * index.
 */
namespace Alnonex.Framework.Communication
{
    public interface IMarketOverview
    {
        SvrAddress GetMktSvrInfo(int index);
        IStockInitInfo GetStockInitInfo(int index);

        MarketStatus MarketStatus { get; }
        int Checksum { get; }

        int MarketTime { get; }

        int MarketType { get; }

        int MktSvrCount { get; }

        int TotalCount { get; }

        int TradeDate { get; }
    }
}
