/*
 * Holds one reply record describing an arbitrage contract: its status, order-size limits, order
 * and fill counts, price bounds and market prices, expiry dates and a position string. Parser
 * copies each named field from the T2 unpacker into the property of the same name, passing a
 * fallback value to every getter call. RequestID, ErrorNo and ErrorInfo are never assigned by
 * Parser, so they keep whatever value the caller sets.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// Reply type for request 8020020, filled by Parser and exposed to callers through IApiRsp.
    /// </summary>
    public class Rsp8020020 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 套利合约
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 合约状态，S－合约滚动成功，Z－转替补中，Q－过期匹配中，T－过期匹配成功替补中，R－过期匹配成功已转替补，U－过期替补成功
        /// </summary>
        public char ArbitStatus { get; set; }
        /// <summary>
        /// 期货腿数
        /// </summary>
        public int FutulegCount { get; set; }
        /// <summary>
        /// 套利合约最大下单量
        /// </summary>
        public int MaxLimitAmount { get; set; }
        /// <summary>
        /// 套利合约最小下单量
        /// </summary>
        public int MinLimitAmount { get; set; }
        /// <summary>
        /// 买入委托数
        /// </summary>
        public int BuyAmount { get; set; }
        /// <summary>
        /// 卖出委托数
        /// </summary>
        public int SellAmount { get; set; }
        /// <summary>
        /// 累计买入成交数
        /// </summary>
        public int TotalBuyAmount { get; set; }
        /// <summary>
        /// 累计卖出成交数
        /// </summary>
        public int TotalSellAmount { get; set; }
        /// <summary>
        /// 套利合约最小变动价位
        /// </summary>
        public double FutuPriceStep { get; set; }
        /// <summary>
        /// 最高限价
        /// </summary>
        public double HighLimitPrice { get; set; }
        /// <summary>
        /// 最低限价
        /// </summary>
        public double LowLimitPrice { get; set; }
        /// <summary>
        /// 最高买价
        /// </summary>
        public double HighBuyPrice { get; set; }
        /// <summary>
        /// 最低卖价
        /// </summary>
        public double LowSellPrice { get; set; }
        /// <summary>
        /// 最高价
        /// </summary>
        public double FutuHighPrice { get; set; }
        /// <summary>
        /// 最低价
        /// </summary>
        public double FutuLowPrice { get; set; }
        /// <summary>
        /// 涨停价
        /// </summary>
        public double UplimitedPrice { get; set; }
        /// <summary>
        /// 跌停价
        /// </summary>
        public double DownlimitedPrice { get; set; }
        /// <summary>
        /// 套利合约类型
        /// </summary>
        public string ArbitKind { get; set; }
        /// <summary>
        /// 交易所内部品种代码
        /// </summary>
        public string NativeCode { get; set; }
        /// <summary>
        /// 合约报价优先级
        /// </summary>
        public int PriorityLevel { get; set; }
        /// <summary>
        /// 下单方式，S－隔夜式，D－当日式
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 最终交割日
        /// </summary>
        public int FinalTradeDate { get; set; }
        /// <summary>
        /// 合约到期日
        /// </summary>
        public int ExpireDate { get; set; }
        /// <summary>
        /// 最近价
        /// </summary>
        public double FutuLastPrice { get; set; }
        /// <summary>
        /// 头寸字符串
        /// </summary>
        public string PositionStr { get; set; }
        
        /// <summary>
        /// Reads every contract field from unPacker in a fixed order, with one typed getter call
        /// per property, and returns nothing.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ArbitCode = unPacker.GetStr("ArbitCode", "");
            ExchangeType = unPacker.GetStr("ExchangeType", "");
            // The char fallback is a space, so a missing status reads as ' ', which matches none
            // of the status letters listed on ArbitStatus.
            ArbitStatus = unPacker.GetChar("ArbitStatus", ' ');
            FutulegCount = unPacker.GetInt("FutulegCount", 0);
            MaxLimitAmount = unPacker.GetInt("MaxLimitAmount", 0);
            // Unlike the other counts, the minimum order size falls back to 1 rather than 0.
            MinLimitAmount = unPacker.GetInt("MinLimitAmount", 1);
            BuyAmount = unPacker.GetInt("BuyAmount", 0);
            SellAmount = unPacker.GetInt("SellAmount", 0);
            TotalBuyAmount = unPacker.GetInt("TotalBuyAmount", 0);
            TotalSellAmount = unPacker.GetInt("TotalSellAmount", 0);
            // All price fields fall back to 0, so a zero price here cannot be told apart from an
            // absent one.
            FutuPriceStep = unPacker.GetDouble("FutuPriceStep", 0);
            HighLimitPrice = unPacker.GetDouble("HighLimitPrice", 0);
            LowLimitPrice = unPacker.GetDouble("LowLimitPrice", 0);
            HighBuyPrice = unPacker.GetDouble("HighBuyPrice", 0);
            LowSellPrice = unPacker.GetDouble("LowSellPrice", 0);
            FutuHighPrice = unPacker.GetDouble("FutuHighPrice", 0);
            FutuLowPrice = unPacker.GetDouble("FutuLowPrice", 0);
            UplimitedPrice = unPacker.GetDouble("UplimitedPrice", 0);
            DownlimitedPrice = unPacker.GetDouble("DownlimitedPrice", 0);
            ArbitKind = unPacker.GetStr("ArbitKind", "");
            NativeCode = unPacker.GetStr("NativeCode", "");
            PriorityLevel = unPacker.GetInt("PriorityLevel", 0);
            // WeaveType falls back to a space, the same as ArbitStatus, which is neither S nor D.
            WeaveType = unPacker.GetChar("WeaveType", ' ');
            // Both dates are kept as plain ints and fall back to 0, and Parser does no date
            // checking on them.
            FinalTradeDate = unPacker.GetInt("FinalTradeDate", 0);
            ExpireDate = unPacker.GetInt("ExpireDate", 0);
            FutuLastPrice = unPacker.GetDouble("FutuLastPrice", 0);
            // PositionStr falls back to an empty string, like the other string fields.
            PositionStr = unPacker.GetStr("PositionStr", "");
        }
    }
}
