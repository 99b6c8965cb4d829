namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 快照字段ID: the IDs of the snapshot layout fields (QuoteSnapshotLayout.xml) that the snapshot
    /// treats apart. A field ID names the QuoteSnapshot property it shows; an ID with no such
    /// property is its own name.
    /// </summary>
    public static class QuoteFieldIds
    {
        public const string LastPrice = "LastPrice";
        /// <summary>最新价, read to work out the change</summary>
        public const string LatestPrice = "LastPrice";
        /// <summary>昨收</summary>
        public const string YesterdayClosingPrice = "PreClose";
        /// <summary>昨收汇率</summary>
        public const string PreCloseRate = "PreClose";
        /// <summary>买价</summary>
        public const string BidPrice = "BuyPrice";
        /// <summary>卖价</summary>
        public const string OfferPrice = "SellPrice";
        /// <summary>开盘价</summary>
        public const string StartPrice = "OpenPrice";
        /// <summary>询价时间</summary>
        public const string LastRequestTime = nameof(LastRequestTime);
        /// <summary>最优价</summary>
        public const string BestPrice = nameof(BestPrice);
        /// <summary>远端点差</summary>
        public const string ForwardPoints = nameof(ForwardPoints);
        /// <summary>变动小数点</summary>
        public const string LittlePointChange = nameof(LittlePointChange);
        /// <summary>小数点位数</summary>
        public const string Poin = nameof(Poin);
        public const string LatestOfficialPriceToChange = nameof(LatestOfficialPriceToChange);
        public const string RiseCountDiffDownCount = nameof(RiseCountDiffDownCount);
    }

    /// <summary>
    /// 快照字段的设置值, as written in the layout file
    /// </summary>
    public static class QuoteFieldValues
    {
        public const string True = "True";
        /// <summary>精度未设置: the product's own precision is used</summary>
        public const string Default = "Default";
    }
}
