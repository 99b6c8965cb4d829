/*
 * Declares the callback signatures that the adapter's authorisation, initialisation and
 * subscription methods accept, each returning an int. Several callbacks (GSCJ, QDBJ, new bond
 * order and trade, remaining amount and YHJ) receive a market type and a result id next to the
 * pushed h5apiCharp object.
 */
namespace Alnonex.Framework.Communication
{
    /// <summary>
    /// Held by IH5Adapter.ChangeMarketTypeEvent. It receives a source market type and returns an
    /// int.
    /// </summary>
    public delegate int ChangeMarketTypeHandler(int sourceMarketType);

    /// <summary>
    /// Passed to AuthorizeApi. It carries an ExpireStatus, an unsigned expiry date and a tip
    /// string.
    /// </summary>
    public delegate int ExpireEventHandler(ExpireStatus status, uint expireDate, string expireTip);

    public delegate int MarketEventHandler(int mktType, int connectID, MarketStatus mktStatus);

    public delegate int RecvBondGSCJHQ(int iMkt, int iResultid, h5apiCharp.H5BondGscjSnapshot lpGSCJHQ);

    public delegate int RecvBondQDBJHQ(int mktType, int resultId, h5apiCharp.H5BondQdbjSnapshot cUhqIGSQDBJHQ);

    public delegate int RecvHSCommodityMarketHQ(h5apiCharp.CH5IMarketOverview lpMarketOverview, int iResults, int[] lpResultid, int iConnectID);

    public delegate int RecvHSPostQuoteMarketHQ(h5apiCharp.CH5IStockInfo lpStockInfo, int[] lpResultid);

    public delegate int RecvNewBondMktOrderHQ(int iMkt, int iResultid, h5apiCharp.CUhqINewBondHq cUhqIGSQDBJHQ);

    public delegate int RecvNewBondTransHQ(int iMkt, int iResultid, h5apiCharp.CUhqINewBondTransHq cUhqINewBondTransHq);

    public delegate int RecvRemainAmountHQ(int iMkt, int iResultid, h5apiCharp.CUhqIRemainAmountHq lpRemainAmountHq);

    /// <summary>
    /// resultId is passed by ref, so a handler can replace the caller's array reference. The
    /// results count is passed as a separate value; the SubStock overloads use the same ref array
    /// pattern.
    /// </summary>
    public delegate int RecvStockInfo(IStockInfo stockInfo, int regID, int results, ref int[] resultId, int connectID);

    public delegate int RecvYhjHQ(int mktType, int resultId, h5apiCharp.CUhqYhjStockInfo lpStockInfo);
}
