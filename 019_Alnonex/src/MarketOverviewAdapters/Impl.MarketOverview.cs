/*
 * Presents an h5apiCharp market-overview object as IMarketOverview. The scalar properties return
 * the wrapped object's values unchanged on every read, and the market status is returned without a
 * cast. The two indexed lookups wrap the entry for an index: SvrAddress for a market server and
 * StockInitInfoAdapter for a stock's initial data. Where the wrapped object returns null, they
 * return null. Each lookup builds a new wrapper, so two calls with the same index return distinct
 * objects.
 */
using Alnonex.Framework.Communication;

namespace MarketOverviewAdapters
{
    /// <summary>
    /// 市场总貌信息
    /// </summary>
    internal class MarketOverviewProvider : IMarketOverview
    {
        private h5apiCharp.CH5IMarketOverview overview;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="overview"></param>
        internal MarketOverviewProvider(h5apiCharp.CH5IMarketOverview overview)
        {
            this.overview = overview;
        }

        /// <summary>
        /// 市场状态枚举类型
        /// </summary>
        public MarketStatus MarketStatus
        {
            get { return overview.GetMktStatus(); }
        }

        /// <summary>
        /// 市场类型代码
        /// </summary>
        public int MarketType
        {
            get { return overview.GetMarketType(); }
        }

        /// <summary>
        /// 总貌数据校验标志
        /// </summary>
        public int Checksum
        {
            get { return overview.GetChecksum(); }
        }

        /// <summary>
        /// 交易日
        /// </summary>
        public int TradeDate
        {
            get { return overview.GetTradeDate(); }
        }

        /// <summary>
        /// 市场时间
        /// </summary>
        public int MarketTime
        {
            get { return overview.GetMktTime(); }
        }

        /// <summary>
        /// 市场服务器支持的服务器个数
        /// </summary>
        public int MktSvrCount
        {
            get { return overview.GetMktSvrCount(); }
        }

        /// <summary>
        /// 品种数
        /// </summary>
        public int TotalCount
        {
            get { return overview.GetTotalCount(); }
        }

        /// <summary>
        /// 按指定索引获取市场服务器信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public SvrAddress GetMktSvrInfo(int index)
        {
            // No range check is made here. Whatever the wrapped object returns for an index is
            // passed on, and only a null result becomes null.
            var svr = overview.GetMktSvrInfo(index);
            if (svr != null)
            {
                return new SvrAddress(svr);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 按指定索引获取股票初始化信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IStockInitInfo GetStockInitInfo(int index)
        {
            // The result is the StockInitInfoAdapter from the StockInitAdapters namespace, exposed
            // to callers only as IStockInitInfo.
            var initInfo = overview.GetStockInitInfo(index);
            if (initInfo != null)
            {
                return new StockInitAdapters.StockInitInfoAdapter(initInfo);
            }
            else
            {
                return null;
            }
        }
    }
}
