/*
 * Holds one record of a T2 response and fills it from an IT2UnPacker. Parser reads each of the
 * sixteen data fields by its lowercase wire key and writes it through the matching property. Every
 * getter call passes a fixed default as its second argument: an empty string for text, 0 for
 * numbers, and a space for WeaveType. Each call to Parser overwrites all sixteen of those
 * properties on the same instance. The request number, error code and error text are left as they
 * were.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
namespace Prironor.Api.Ufx.Response
{
	/// rspFutuPortfolioPureQuery OF T2 
	public class Rsp8106009: IApiRsp
	{
        /// <summary>
        /// Parser never assigns RequestID, ErrorNo or ErrorInfo. They stay at 0, 0 and null unless
        /// a caller sets them through the public setters.
        /// </summary>
        private Int32 nRequestID; 
        public Int32 RequestID{get => nRequestID; set => nRequestID = value;}//(integer):请求号
        private Int32 nErrorNo;
        public Int32 ErrorNo{get => nErrorNo; set => nErrorNo = value;} //(integer):错误码
        private string sErrorInfo;
        public string ErrorInfo{get => sErrorInfo; set => sErrorInfo = value;} //(string):错误信息
        /// 套利编码
        private string sArbitCode;
        /// <summary>
        /// The length in brackets is not checked by the setter. A longer string from the unpacker
        /// is stored as it is.
        /// </summary>
        public string ArbitCode{get => sArbitCode; set => sArbitCode = value;}//(string):[长度40] 套利编码
        /// 交易类型
        private string sExchangeType;
        public string ExchangeType{get => sExchangeType; set => sExchangeType = value;}//(string):[长度8] 交易类型
        /// 买方最高价
        private double dHighBuyPrice;
        public double HighBuyPrice{get => dHighBuyPrice; set => dHighBuyPrice = value;} //(double):买方最高价
        /// 卖方最低价
        private double dLowSellPrice;
        public double LowSellPrice{get => dLowSellPrice; set => dLowSellPrice = value;} //(double):卖方最低价
        /// 期货上限价
        private double dFutuHighPrice;
        public double FutuHighPrice{get => dFutuHighPrice; set => dFutuHighPrice = value;} //(double):期货上限价
        /// 期货下限价
        private double dFutuLowPrice;
        public double FutuLowPrice{get => dFutuLowPrice; set => dFutuLowPrice = value;} //(double):期货下限价
        /// 平衡价
        private double dSquarePrice;
        public double SquarePrice{get => dSquarePrice; set => dSquarePrice = value;} //(double):平衡价
        /// 高价
        private double dUplimitedPrice;
        public double UplimitedPrice{get => dUplimitedPrice; set => dUplimitedPrice = value;} //(double):高价
        /// 低价
        private double dDownlimitedPrice;
        public double DownlimitedPrice{get => dDownlimitedPrice; set => dDownlimitedPrice = value;} //(double):低价
        /// 买价被测量数
        private Int32 nBuyAmount;
        public Int32 BuyAmount{get => nBuyAmount; set => nBuyAmount = value;} //(integer):买价被测量数
        /// 买方总量
        private Int32 nTotalBuyAmount;
        public Int32 TotalBuyAmount{get => nTotalBuyAmount; set => nTotalBuyAmount = value;} //(integer):买方总量
        /// 卖价被测量数
        private Int32 nSellAmount;
        public Int32 SellAmount{get => nSellAmount; set => nSellAmount = value;} //(integer):卖价被测量数
        /// 组合类型
        private char cWeaveType;
        /// <summary>
        /// WeaveType is a single char, unlike the string-typed ExchangeType. Its parse default is
        /// therefore a space rather than an empty string.
        /// </summary>
        public char WeaveType{get => cWeaveType; set => cWeaveType = value;} //(char):组合类型
        /// 卖方总量
        private Int32 nTotalSellAmount;
        public Int32 TotalSellAmount{get => nTotalSellAmount; set => nTotalSellAmount = value;} //(integer):卖方总量
        /// 期货成交价
        private double dFutuLastPrice;
        public double FutuLastPrice{get => dFutuLastPrice; set => dFutuLastPrice = value;} //(double):期货成交价
        /// 套利头寸
        private string sPositionStr;
        public string PositionStr{get => sPositionStr; set => sPositionStr = value;} //(string):[长度150] 套利头寸


        /// <summary>
        /// NoInlining stops the JIT from inlining Parser into its callers, so the method always
        /// runs in its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each key string must match the wire field name exactly, since lookups go by name.
            // Renaming a property needs no change here, but changing a key does. The order of the
            // reads does not matter, because each read only writes its own property.
            ArbitCode = unPacker.GetStr("arbit_code",""); //(string):[长度40] 套利编码
            ExchangeType = unPacker.GetStr("exchange_type",""); //(string):[长度8] 交易类型
            HighBuyPrice = unPacker.GetDouble("high_buy_price",0);  //(double):买方最高价
            LowSellPrice = unPacker.GetDouble("low_sell_price",0);  //(double):卖方最低价
            FutuHighPrice = unPacker.GetDouble("futu_high_price",0);  //(double):期货上限价
            FutuLowPrice = unPacker.GetDouble("futu_low_price",0);  //(double):期货下限价
            SquarePrice = unPacker.GetDouble("square_price",0);  //(double):平衡价
            UplimitedPrice = unPacker.GetDouble("uplimited_price",0);  //(double):高价
            DownlimitedPrice = unPacker.GetDouble("downlimited_price",0);  //(double):低价
            BuyAmount = unPacker.GetInt("buy_amount",0);  //(integer):买价被测量数
            TotalBuyAmount = unPacker.GetInt("total_buy_amount",0);  //(integer):买方总量
            SellAmount = unPacker.GetInt("sell_amount",0);  //(integer):卖价被测量数
            // A space is passed here instead of '\0'. An unset WeaveType after parsing therefore
            // reads as ' '.
            WeaveType = unPacker.GetChar("weave_type",' '); //(char):组合类型
            TotalSellAmount = unPacker.GetInt("total_sell_amount",0);  //(integer):卖方总量
            FutuLastPrice = unPacker.GetDouble("futu_last_price",0);  //(double):期货成交价
            PositionStr = unPacker.GetStr("position_str",""); //(string):[长度150] 套利头寸
        }
	}
}
