/*
 * Carries one row of a position-detail query result: account, exchange and instrument codes,
 * direction and hedge flags as single characters, and volumes and prices as doubles. It also
 * carries the request id and the error number and text of the response. It holds data only, with
 * no behaviour, and is typed as both IRequest and IRspErrorInfo.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// All members are public auto-properties with no checks. Strings default to null and numbers
    /// or chars to zero until the sender fills them. LegID is a double, and OpenDate is an int.
    /// </summary>
    public class SpeedRspQryPositionDetailField : IRequest, IRspErrorInfo
    {
        /// <summary>资金账号</summary>
        public string AccountID { get; set; }
        /// <summary>套利持仓编码</summary>
        public string ArbitragePositionID { get; set; }
        /// <summary>隔夜平仓盈亏</summary>
        public double CloseProfitByDate { get; set; }
        /// <summary>当前持仓量</summary>
        public double CurrentPositionVolume { get; set; }
        /// <summary>买卖方向</summary>
        public char Direction { get; set; }
        /// <summary>交易所代码</summary>
        public string ExchangeID { get; set; }
        /// <summary>投机套保类型</summary>
        public char HedgeType { get; set; }
        /// <summary>合约代码</summary>
        public string InstrumentID { get; set; }
        /// <summary>腿编码</summary>
        public double LegID { get; set; }
        /// <summary>开仓日期</summary>
        public int OpenDate { get; set; }
        /// <summary>隔夜持仓价格</summary>
        public double PositionPrice { get; set; }
        /// <summary>当日平仓量</summary>
        public double TodayCloseVolume { get; set; }
        /// <summary>当日冻结量</summary>
        public double TodayFrozenVolume { get; set; }
        /// <summary>成交编号</summary>
        public string TradeID { get; set; }
        /// <summary>当日开仓量</summary>
        public double TradeVolume { get; set; }
        /// <summary>昨持仓量</summary>
        public double YdPositionVolume { get; set; }
        /// <summary>响应码</summary>
        public int ErrorNo { get; set; }
        /// <summary>请求Id</summary>
        public int RequestID { get; set; }
        /// <summary>响应信息</summary>
        public string ErrorInfo { get; set; }
    }
}
