using System.Xml.Serialization;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 成交查询
    /// </summary>
    public class SpeedTradeField:IRspErrorInfo,IRequest
    {

        /// <summary>
        /// 客户代码
        /// </summary>
        public string AccountID { get; set; }


        /// <summary>
        /// 经纪公司报单编号
        /// </summary>
        public string BrokerOrderID { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char Direction { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public char OffsetFlag { get; set; }

        /// <summary>
        /// 报单引用
        /// </summary>
        public string OrderRef { get; set; }

        /// <summary>
        /// 报单编号
        /// </summary>
        public string OrderSysID { get; set; }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID { get; set; }

        /// <summary>
        /// 成交编号
        /// </summary>
        public string TradeID { get; set; }

        /// <summary>
        /// 成交价格
        /// </summary>
        public double TradePrice { get; set; }

        /// <summary>
        /// 成交时间
        /// </summary>
        public int TradeTime { get; set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public double TradeVolume { get; set; }

        /// <summary>
        /// 交易日
        /// </summary>
        public int TradingDay { get; set; }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }


        /// <summary>
        /// Sets nothing, so a new record starts with null strings (TradeID, OrderSysID, OrderRef,
        /// ErrorInfo and the rest), 0 for TradePrice, TradeVolume, TradeTime, TradingDay,
        /// SessionID, RequestID and ErrorNo, and '\0' for Direction, HedgeType and OffsetFlag. A 0
        /// price or time on an instance may mean the field was never assigned, not that it was
        /// reported as zero. Keep this constructor public and parameterless if instances are built
        /// with object initializers.
        /// </summary>
        public SpeedTradeField()
        {
        }

    }
}
