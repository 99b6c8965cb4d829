using System;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// A trade of a back-test to be shown on the K-line of its stock.
    /// </summary>
    public class StrategyKlineOpen
    {
        public string StockCode { get; set; }

        public DateTime Date { get; set; }

        public string Time { get; set; }

        public decimal LastPrice { get; set; }

        public string Direction { get; set; }

        public decimal Amount { get; set; }
    }
}
