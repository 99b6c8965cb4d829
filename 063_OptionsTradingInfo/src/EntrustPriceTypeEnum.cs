namespace OptionsTradingInfo
{
    /// <summary>
    /// 期权委托价格类型, in the order of CommonBaseTypes.CPRefreashMarketInfoFlag; the order panel
    /// lists the names.
    /// </summary>
    public enum EntrustPriceTypeEnum
    {
        对手价,
        最新价,
        挂单价
    }

    /// <summary>
    /// 股票委托价格类型; 限价 is the price typed by hand.
    /// </summary>
    public enum StockEntrustPriceTypeEnum
    {
        对手价,
        最新价,
        挂单价,
        限价
    }
}
