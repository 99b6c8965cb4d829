/*
 * Fills an arbitrage-contract query response from a T2 result unpacker. Parser reads each contract
 * field by name through the unpacker's typed getters (GetStr, GetChar, GetInt, GetDouble) and
 * stores it in the matching property, passing a default value as each getter's second argument.
 * The field names are not written as literals; each comes from a call to
 * aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 with an integer argument. RequestID, ErrorNo and ErrorInfo are
 * not assigned in Parser, so they keep whatever values the object held before Parser ran.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using A83qES85rpywKVsjn0;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 套利合约查询响应包
    /// </summary>
    public class Rsp8106012 : IApiRsp
    {
        /// <summary>
        /// 请求号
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
        /// 套利合约代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 交易类别
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 套利状态
        /// </summary>
        public char ArbitStatus { get; set; }

        /// <summary>
        /// 期货合约个数
        /// </summary>
        public int FutulegCount { get; set; }

        /// <summary>
        /// 最大下单量
        /// </summary>
        public int MaxLimitAmount { get; set; }

        /// <summary>
        /// 最小下单量
        /// </summary>
        public int MinLimitAmount { get; set; }

        /// <summary>
        /// 套利买入数量
        /// </summary>
        public int BuyAmount { get; set; }

        /// <summary>
        /// 套利卖出数量
        /// </summary>
        public int SellAmount { get; set; }

        /// <summary>
        /// 总量买入数量
        /// </summary>
        public int TotalBuyAmount { get; set; }

        /// <summary>
        /// 总量卖出数量
        /// </summary>
        public int TotalSellAmount { get; set; }

        /// <summary>
        /// 最小变动价位
        /// </summary>
        public double FutuPriceStep { get; set; }

        /// <summary>
        /// 套利涨幅上限
        /// </summary>
        public double HighLimitPrice { get; set; }

        /// <summary>
        /// 套利跌幅上限
        /// </summary>
        public double LowLimitPrice { get; set; }

        /// <summary>
        /// 总量类最优买委托价
        /// </summary>
        public double HighBuyPrice { get; set; }

        /// <summary>
        /// 总量类最优卖委托价
        /// </summary>
        public double LowSellPrice { get; set; }

        /// <summary>
        /// 期货最高成交价
        /// </summary>
        public double FutuHighPrice { get; set; }

        /// <summary>
        /// 期货最低成交价
        /// </summary>
        public double FutuLowPrice { get; set; }

        /// <summary>
        /// 买入套利上限价格
        /// </summary>
        public double UplimitedPrice { get; set; }

        /// <summary>
        /// 卖出套利下限价格
        /// </summary>
        public double DownlimitedPrice { get; set; }

        /// <summary>
        /// 套利类型
        /// </summary>
        public string ArbitKind { get; set; }

        /// <summary>
        /// 套利合约标志
        /// </summary>
        public string NativeCode { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        public int PriorityLevel { get; set; }

        /// <summary>
        /// 套利组合类型
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        /// 最后交易日
        /// </summary>
        public int FinalTradeDate { get; set; }

        /// <summary>
        /// 到期日
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        /// 期货最新成交价
        /// </summary>
        public double FutuLastPrice { get; set; }

        /// <summary>
        /// 持仓限制标志
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 解析响应包
        /// </summary>
        /// <param name="unPacker">result拆包器</param>
        /// <param name="t2">T2连接对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Text fields get an empty string as their default, so a caller can test ArbitCode
            // against "" without checking these defaults for null.
            this.ArbitCode = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3356), "");
            this.ExchangeType = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
            // Single-character flags such as ArbitStatus use a space as their default, so an
            // absent flag reads as ' ' and not '\0'.
            this.ArbitStatus = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7864), ' ');
            // Counts and amounts are read as plain ints with a default of 0, so a zero here can
            // mean either a real zero or the default.
            this.FutulegCount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7892), 0);
            this.MaxLimitAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7946), 0);
            // MinLimitAmount is the only count whose default is 1 rather than 0. If both order
            // limits take their defaults, the pair reads as min 1 and max 0, so any quantity fails
            // a check of min <= qty <= max.
            this.MinLimitAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7982), 1);
            this.BuyAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12762), 0);
            this.SellAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21516), 0);
            this.TotalBuyAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6160), 0);
            this.TotalSellAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6262), 0);
            // Prices and the price step are doubles with a default of 0.0. A FutuPriceStep of 0.0
            // must not be used as a divisor, for example when rounding a price to the step.
            this.FutuPriceStep = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7086), 0.0);
            this.HighLimitPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13072), 0.0);
            this.LowLimitPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13108), 0.0);
            // HighBuyPrice and LowSellPrice hold the best buy and best sell order prices for the
            // total-volume class. They are read separately from the futures high and low trade
            // prices that follow.
            this.HighBuyPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6094), 0.0);
            this.LowSellPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6196), 0.0);
            this.FutuHighPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6300), 0.0);
            this.FutuLowPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6334), 0.0);
            // UplimitedPrice and DownlimitedPrice are the buy-side upper bound and sell-side lower
            // bound. Both read as 0.0 when they take their defaults.
            this.UplimitedPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5890), 0.0);
            this.DownlimitedPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5924), 0.0);
            this.ArbitKind = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7922), "");
            this.NativeCode = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21542), "");
            this.PriorityLevel = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(17572), 0);
            // WeaveType uses the same space default as ArbitStatus. Code comparing it against
            // specific combination-type characters needs a case for ' '.
            this.WeaveType = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3332), ' ');
            // Both dates stay as raw integers with a default of 0, and no date conversion or
            // validation happens here.
            this.FinalTradeDate = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21568), 0);
            this.ExpireDate = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(7512), 0);
            this.FutuLastPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(6060), 0.0);
            // PositionStr is kept as the raw string from the unpacker, with an empty string as its
            // default. Its contents are not interpreted in this class.
            this.PositionStr = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), "");
        }
    }
}
