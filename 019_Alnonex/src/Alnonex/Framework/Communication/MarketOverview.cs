/*
 * Exposes a native market overview as read-only properties and index lookups. Each property calls
 * the native object on every read, so values are never cached and can change between reads. The
 * two lookup methods wrap each native record in a new managed object, or return null when the
 * native side returns null.
 */
using h5apiCharp;

namespace Alnonex.Framework.Communication
{
    internal class MarketOverview: IMarketOverview
    {
        private CH5IMarketOverview mgrMktOverview = null;
        internal MarketOverview(CH5IMarketOverview mktOverView)
        {
            this.mgrMktOverview = mktOverView;
        }

        #region IMarketOverview 成员

        public MarketStatus MarketStatus
        {
            // The raw integer is cast straight to MarketStatus. C# allows this for any value, so
            // an unlisted status gives an enum value with no named member.
            get { return (MarketStatus)this.mgrMktOverview.GetMktStatus(); }
        }

        public int MarketType
        {
            get { return this.mgrMktOverview.GetMarketType(); }
        }

        public int Checksum
        {
            get { return this.mgrMktOverview.GetChecksum(); }
        }

        public int TradeDate
        {
            get { return this.mgrMktOverview.GetTradeDate(); }
        }

        public int MarketTime
        {
            get { return this.mgrMktOverview.GetMktTime(); }
        }

        public int MktSvrCount
        {
            get { return this.mgrMktOverview.GetMktSvrCount(); }
        }

        public int TotalCount
        {
            get { return this.mgrMktOverview.GetTotalCount(); }
        }
        /// <summary>
        /// 根据站点索引获取站点详情
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns>站点详情</returns>
        public SvrAddress GetMktSvrInfo(int index)
        {
            // Each call creates a new SvrAddress, so two calls with the same index give distinct
            // objects.
            CH5tagSvrAddress svr = this.mgrMktOverview.GetMktSvrInfo(index);
            if (svr != null)
                return new SvrAddress(svr);
            else
                return null;
        }
        /// <summary>
        /// 通过索引获取行情初始化信息（用户不用理会）
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns>行情初始化信息</returns>
        public IStockInitInfo GetStockInitInfo(int index)
        {
            CH5IStockInitInfo initInfo = this.mgrMktOverview.GetStockInitInfo(index);
            if (initInfo != null)
            {
                return new StockInitInfo(initInfo);
            }
            else
                return null;
        }

        #endregion
    }
}
