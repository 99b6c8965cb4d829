using QUABERIX.Common.Models;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 深度行情
    /// </summary>
    public class RspQrySecuDepthMarketField
    {
        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID { get; set; } = 0;
        ///错误代码
        public int ErrorNo { get; set; } = 0;
        ///错误信息
        public string? ErrorInfo { get; set; } = null;

        /// 标的名称
        public string? UnderlyingName { get; set; } = null;
        /// 最新价
        public double LastPrice { get; set; } = 0;
        /// 开盘价
        public double OpenPrice { get; set; } = 0;

        /// 标的前收盘价
        public double UnderlyingPreClosePrice { get; set; } = 0;
        /// 最高价
        public double HighestPrice { get; set; } = 0;
        /// 最低价
        public double LowestPrice { get; set; } = 0;
        /// 成交额
        public double TradeBalance { get; set; } = 0;
        /// 成交量
        public double TradeVolume { get; set; } = 0;
        /// 申买价一
        public double BidPrice1 { get; set; } = 0;
        /// 申买量一
        public double BidVolume1 { get; set; } = 0;
        /// 申卖价一
        public double AskPrice1 { get; set; } = 0;
        /// 申卖量一
        public double AskVolume1 { get; set; } = 0;
        /// 申买价二
        public double BidPrice2 { get; set; } = 0;
        /// 标的编号
        public string? UnderlyingInstrID { get; set; } = null;
        /// 申买量二
        public double BidVolume2 { get; set; } = 0;
        /// 申卖量二
        public double AskVolume2 { get; set; } = 0;
        /// 申买价三
        public double BidPrice3 { get; set; } = 0;
        /// 申买量三
        public double BidVolume3 { get; set; } = 0;
        /// 申卖价三
        public double AskPrice3 { get; set; } = 0;
        /// 申卖量三
        public double AskVolume3 { get; set; } = 0;
        /// 申买价四
        public double BidPrice4 { get; set; } = 0;
        /// 申买量四
        public double BidVolume4 { get; set; } = 0;
        /// 申卖价四
        public double AskPrice4 { get; set; } = 0;
        /// 申卖量四
        public double AskVolume4 { get; set; } = 0;
        /// 申买价五
        public double BidPrice5 { get; set; } = 0;
        /// 申买量五
        public double BidVolume5 { get; set; } = 0;
        /// 申卖价五
        public double AskPrice5 { get; set; } = 0;
        /// 申卖量五
        public double AskVolume5 { get; set; } = 0;
        /// 申卖价二
        public double AskPrice2 { get; set; } = 0;
        /// 交易所代码
        public string ExchangeID { get; set; } = "";
    }
    /// <summary>
    /// 可行权数量
    /// </summary>
    public class RspQueryExerciseVolumeField
    {
        ///账号
        public string? AccountID { get; set; } = null;
        ///交易所
        public string? ExchangeID { get; set; } = null;
        ///最大数量(份)
        public double MaxOrderVolumeUnit { get; set; } = 0;
        ///证券代码
        public string? InstrumentID { get; set; } = null;
        ///请求id
        public int RequestID { get; set; } = 0;
        ///错误代码
        public int ErrorNo { get; set; } = 0;
        ///错误信息
        public string? ErrorInfo { get; set; } = null;
    }
}
