/*
 * Holds one reply row of commodity option market data: instrument identity, limit and settlement
 * prices, best bid and ask, totals, volume, open interest, arbitrage quotes, delta figures and an
 * update time. The caller hands Parser an IT2UnPacker positioned on a row, and Parser copies each
 * named field into the matching property. RequestID, ErrorNo and ErrorInfo are never assigned by
 * Parser, so they keep whatever was set on the instance beforehand or their type defaults. Every
 * read is keyed by field name and none depends on another, so the assignments may run in any
 * order.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 8106008	获取商品期权行情(返回)
    /// </summary>
    public class Rsp8106008 : IApiRsp
    {
        #region 相关属性
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 品种类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 合约类型
        /// </summary>
        public string FutucodeType { get; set; }
        /// <summary>
        /// 商品代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string FutuName { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 涨停板
        /// </summary>
        public double UplimitedPrice { get; set; }
        /// <summary>
        /// 跌停板
        /// </summary>
        public double DownlimitedPrice { get; set; }
        /// <summary>
        /// 昨结算
        /// </summary>
        public double PreSquarePrice { get; set; }
        /// <summary>
        /// 今结算
        /// </summary>
        public double SquarePrice { get; set; }
        /// <summary>
        /// 开盘价
        /// </summary>
        public double FutuOpenPrice { get; set; }
        /// <summary>
        /// 最新价
        /// </summary>
        public double FutuLastPrice { get; set; }
        /// <summary>
        /// 买入价
        /// </summary>
        public double HighBuyPrice { get; set; }
        /// <summary>
        /// 买入量
        /// </summary>
        public int HighBuyAmount { get; set; }
        /// <summary>
        /// 总买量
        /// </summary>
        public int TotalBuyAmount { get; set; }
        /// <summary>
        /// 卖出价
        /// </summary>
        public double LowSellPrice { get; set; }
        /// <summary>
        /// 卖出量
        /// </summary>
        public int LowSellAmount { get; set; }
        /// <summary>
        /// 总卖量
        /// </summary>
        public int TotalSellAmount { get; set; }
        /// <summary>
        /// 最高价
        /// </summary>
        public double FutuHighPrice { get; set; }
        /// <summary>
        /// 最低价
        /// </summary>
        public double FutuLowPrice { get; set; }
        /// <summary>
        /// 均价
        /// </summary>
        public double AveragePrice { get; set; }
        /// <summary>
        /// 升降幅度
        /// </summary>
        public double ChangeDirection { get; set; }
        /// <summary>
        /// 成交量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 持仓量
        /// </summary>
        public int BearAmount { get; set; }
        /// <summary>
        /// 昨持仓量
        /// </summary>
        public int PreBearAmount { get; set; }
        /// <summary>
        /// 成交额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 套利买价
        /// </summary>
        public double ArbitBuyPrice { get; set; }
        /// <summary>
        /// 套利卖价
        /// </summary>
        public double ArbitSellPrice { get; set; }
        /// <summary>
        /// 套利买量
        /// </summary>
        public int ArbitBuyAmount { get; set; }
        /// <summary>
        /// 套利卖量
        /// </summary>
        public int ArbitSellAmount { get; set; }
        /// <summary>
        /// 每手数量
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 昨收盘价
        /// </summary>
        public double PreClosePrice { get; set; }
        /// <summary>
        /// 今收盘价
        /// </summary>
        public double FutuClosePrice { get; set; }
        /// <summary>
        /// 昨虚实度
        /// </summary>
        public double PreDelta { get; set; }
        /// <summary>
        /// 今虚实度
        /// </summary>
        public double CurrDelta { get; set; }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public int UpdateTime { get; set; }
        #endregion


        #region IApiRsp 成员
        /// <summary>
        /// Fills the properties from the unpacker's current row, each read passing a fallback of an
        /// empty string, a space or 0. The second parameter defaults to null and this body never
        /// reads it, so callers may omit it.
        /// </summary>
        public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // The position string is stored as-is and never interpreted here.
            PositionStr = unPacker.GetStr("position_str", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            // FutuProductType is a single char read with GetChar, so its fallback is a space
            // rather than an empty string; code that tests for "no product type" must compare
            // against ' '.
            FutuProductType = unPacker.GetChar("futu_product_type", ' ');
            FutucodeType = unPacker.GetStr("futucode_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            FutuName = unPacker.GetStr("futu_name", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // The price fields use a fallback of 0. If the unpacker returns that fallback for an
            // absent field, a missing price and a real zero price both end up as 0.0, and nothing
            // later in Parser tells them apart.
            UplimitedPrice = unPacker.GetDouble("uplimited_price", 0);
            DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0);
            PreSquarePrice = unPacker.GetDouble("pre_square_price", 0);
            SquarePrice = unPacker.GetDouble("square_price", 0);
            FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0);
            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
            HighBuyPrice = unPacker.GetDouble("high_buy_price", 0);
            // Quantities such as HighBuyAmount are read with GetInt into int properties, while the
            // neighbouring prices are read with GetDouble into double properties. Changing a
            // property's type needs the matching Get call here too.
            HighBuyAmount = unPacker.GetInt("high_buy_amount", 0);
            TotalBuyAmount = unPacker.GetInt("total_buy_amount", 0);
            LowSellPrice = unPacker.GetDouble("low_sell_price", 0);
            LowSellAmount = unPacker.GetInt("low_sell_amount", 0);
            TotalSellAmount = unPacker.GetInt("total_sell_amount", 0);
            FutuHighPrice = unPacker.GetDouble("futu_high_price", 0);
            FutuLowPrice = unPacker.GetDouble("futu_low_price", 0);
            AveragePrice = unPacker.GetDouble("average_price", 0);
            // ChangeDirection is read as a double like the prices, not as a flag or an int.
            ChangeDirection = unPacker.GetDouble("change_direction", 0);
            // BusinessAmount, BearAmount and PreBearAmount are counts read into int, whereas
            // BusinessBalance just below is a turnover amount read as a double.
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BearAmount = unPacker.GetInt("bear_amount", 0);
            PreBearAmount = unPacker.GetInt("pre_bear_amount", 0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            // The arbitrage prices and amounts follow the same rule: prices are read as double and
            // amounts as int, each with a fallback of 0.
            ArbitBuyPrice = unPacker.GetDouble("arbit_buy_price", 0);
            ArbitSellPrice = unPacker.GetDouble("arbit_sell_price", 0);
            ArbitBuyAmount = unPacker.GetInt("arbit_buy_amount", 0);
            ArbitSellAmount = unPacker.GetInt("arbit_sell_amount", 0);
            // AmountPerHand is read as a double, unlike the int amount fields above, so a lot size
            // with a fractional part is kept rather than cut off.
            AmountPerHand = unPacker.GetDouble("amount_per_hand", 0);
            PreClosePrice = unPacker.GetDouble("pre_close_price", 0);
            FutuClosePrice = unPacker.GetDouble("futu_close_price", 0);
            // PreDelta and CurrDelta are the previous and current delta values, each read as a
            // double with a fallback of 0.
            PreDelta = unPacker.GetDouble("pre_delta", 0);
            CurrDelta = unPacker.GetDouble("curr_delta", 0);
            // UpdateTime is kept as the raw int from update_time, with no conversion to a time
            // type, so any decoding into hours, minutes and seconds is left to the caller.
            UpdateTime = unPacker.GetInt("update_time", 0);
        }
        #endregion
    }
}
