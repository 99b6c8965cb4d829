using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 接收银行信用债成交数据 
    /// </summary>
    [Serializable]
    public class BankHQCBTBrokerOrder : QuoteCode
    {
        //成交时间HH24:MI:SS 
        private string _tradeTime;
        /// <summary>
        /// Stored as text in the HH24:MI:SS form with no parsing or range check, so the caller
        /// supplies the format.
        /// </summary>
        public string TradeTime { get { return _tradeTime; } set { _tradeTime = value; } }
        //成交价格
        private double _lastPrice;
        public double LastPrice { get { return _lastPrice; } set { _lastPrice = value; } }
        //成交结算方式 如:1-T+1
        private string _settlType;
        public string SettlType { get { return _settlType; } set { _settlType = value; } }
        //成交类型 A:分销成交 B: 点价成交 C: 意向成交 D: 点击成交 E: 轧平类型 F:公开报价 G: 匿名点价
        private string _brokerType;
        /// <summary>
        /// Holds the one-letter code A to G as received; no value is checked here.
        /// </summary>
        public string BrokerType { get { return _brokerType; } set { _brokerType = value; } }


    }
}
