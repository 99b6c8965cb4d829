namespace OptionTradeAndHold
{
    /// <summary>
    /// 委托方式: the price an order entry starts from.
    /// </summary>
    public enum EnumEntrustType
    {
        /// <summary>默认</summary>
        Default = 1,
        /// <summary>买入价</summary>
        BuyPrice = 2,
        /// <summary>最新价</summary>
        NowPrice = 3,
        /// <summary>卖出价</summary>
        SalePrice = 4,
    }
}
