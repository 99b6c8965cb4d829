namespace TradingOrders
{
    class TradeOrder
    {
        /// <summary>
        /// Stored behind GetSymbol and SetSymbol rather than a property; it stays null until
        /// SetSymbol is called.
        /// </summary>
        private string clientCode;

        public string ExchangeType { get; set; }
        /// <summary>
        /// 标的
        /// </summary>
        public string UnderlyingInstrID { get; set; }
        /// <summary>
        /// 行权数量
        /// </summary>
        public double Amount { get; set; }
        /// <summary>
        /// 新行权数量
        /// </summary>
        public double NewAmount { get; set; }

        /// <summary>
        /// Returns clientCode as last set, or null if SetSymbol never ran.
        /// </summary>
        public string GetSymbol()
        {
            return clientCode;
        }

        /// <summary>
        /// Stores the value with no checks, so null or empty input is kept as given.
        /// </summary>
        public void SetSymbol(string value)
        {
            clientCode = value;
        }
        /// <summary>
        /// 交易账户
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 锁定类型
        /// </summary>
        public char LockType { get; set; }
    }
}
