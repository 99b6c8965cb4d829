using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期权信息查询应答
    /// </summary>
    public class Rsp8106008 : IApiRsp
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
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 期权代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 期权名称
        /// </summary>
        public string FutuName { get; set; }

        /// <summary>
        /// 昨行权价
        /// </summary>
        public double PreSquarePrice { get; set; }

        /// <summary>
        /// 行权价
        /// </summary>
        public double SquarePrice { get; set; }

        /// <summary>
        /// 买入最高价
        /// </summary>
        public double HighBuyPrice { get; set; }

        /// <summary>
        /// 卖出最低价
        /// </summary>
        public double LowSellPrice { get; set; }

        /// <summary>
        /// 涨停价
        /// </summary>
        public double UplimitedPrice { get; set; }

        /// <summary>
        /// 跌停价
        /// </summary>
        public double DownlimitedPrice { get; set; }

        /// <summary>
        /// 期权最新价
        /// </summary>
        public double FutuLastPrice { get; set; }

        /// <summary>
        /// 持仓代码
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 解包方法
        /// </summary>
        /// <param name="unPacker">数据包</param>
        /// <param name="t2">连接类实例</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Every field falls back to an empty string or 0, so a reply that omits a field is
            // indistinguishable from one that sends an empty or zero value. Callers should not
            // treat a 0 price as a real quote.
            this.MoneyType = unPacker.GetStr("money_type", "");
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.FutuName = unPacker.GetStr("futu_name", "");
            // A missing price field reads as 0, so a zero limit or strike price may mean the field
            // was absent rather than an actual price of zero.
            this.PreSquarePrice = unPacker.GetDouble("pre_square_price", 0d);
            this.SquarePrice = unPacker.GetDouble("square_price", 0d);
            this.HighBuyPrice = unPacker.GetDouble("high_buy_price", 0d);
            this.LowSellPrice = unPacker.GetDouble("low_sell_price", 0d);
            this.UplimitedPrice = unPacker.GetDouble("uplimited_price", 0d);
            this.DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0d);
            this.FutuLastPrice = unPacker.GetDouble("futu_last_price", 0d);
            // PositionStr is read as an opaque string, and an absent value gives an empty string,
            // not null.
            this.PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
