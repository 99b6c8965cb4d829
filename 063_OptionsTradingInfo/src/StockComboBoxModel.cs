namespace OptionsTradingInfo
{
    /// <summary>
    /// An underlying in the stock order panel's list, with its quote when the list was built.
    /// </summary>
    public class StockComboBoxModel
    {
        public string DisplayValue { get; set; }

        public string StockCode { get; set; }

        public string StockName { get; set; }

        public string ExchangeType { get; set; }

        public double LastPrice { get; set; }

        public double BuyPrice1 { get; set; }

        public double SalePrice1 { get; set; }

        /// <summary>
        /// 涨停价
        /// </summary>
        public string OptUpPrice { get; set; }

        /// <summary>
        /// 跌停价
        /// </summary>
        public string OptDownPrice { get; set; }
    }
}
