using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货合约信息查询
    /// </summary>
    public class Rsp330851 : IApiRsp
    {

        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 合约简称
        /// </summary>
        public string FutuName { get; set; }

        /// <summary>
        /// 行情日期
        /// </summary>
        public int MarketDate { get; set; }

        /// <summary>
        /// 合约类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 币种
		/// 1.人民币 2.美元 3.港元 4.日元 5.欧元 6.英镑
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 停开标志
        /// </summary>
        public char StopFlag { get; set; }

        /// <summary>
        /// 每手数量
        /// </summary>
        public int AmountPerHand { get; set; }

        /// <summary>
        /// 最小委托单位标志
        /// </summary>
        public char FutuReportUnit { get; set; }

        /// <summary>
        /// 报价单位标志
        /// </summary>
        public char PriceUnit { get; set; }

        /// <summary>
        /// 报价单位
        /// （取值与报价单位标志位匹配）
        /// </summary>
        public double FutuPriceStep { get; set; }

        /// <summary>
        /// 委托单位
        /// </summary>
        public double OpenUnit { get; set; }

        /// <summary>
        /// 平仓单位
        /// </summary>
        public double DropUnit { get; set; }

        /// <summary>
        /// 市价开仓最小数量
        /// </summary>
        public int MinMarketAmount { get; set; }

        /// <summary>
        /// 限价开仓最小数量
        /// </summary>
        public int MinLimitedAmount { get; set; }

        /// <summary>
        /// 市价开仓最大数量
        /// </summary>
        public int MaxMarketAmount { get; set; }

        /// <summary>
        /// 限价开仓最大数量
        /// </summary>
        public int MaxLimitedAmount { get; set; }

        /// <summary>
        /// 开仓保证金比例
        /// </summary>
        public double OpenRatio { get; set; }

        /// <summary>
        /// 开仓保证金额
        /// </summary>
        public double OpenMargin { get; set; }

        /// <summary>
        /// 行权日期
        /// </summary>
        public string FoptExpiry { get; set; }

        /// <summary>
        /// 行权价格
        /// </summary>
        public double FoptStrikePrice { get; set; }

        /// <summary>
        /// 昨结价
        /// </summary>
        public double PreDelta { get; set; }

        /// <summary>
        /// 品种类型
        /// </summary>
        public char FutuProductType { get; set; }

        /// <summary>
        /// 期权类型
		/// 认购：C-CALL
		/// 认沽：P-PUT
        /// </summary>
        public char FoptType { get; set; }

        /// <summary>
        /// 基础证券代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 到期日
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        /// 行权日
        /// </summary>
        public int StrikeDate { get; set; }

        /// <summary>
        /// 默认开仓标记
		/// 0-非优选
		/// 1-备兑
		/// 2-现货保值
		/// 3-投机：在用 3 标记的合约中，若同时有两个或两个以上合约标识为 0 则优选服务器端默认开仓推荐选中的合约，
		/// 若仅有一个合约标识为 0，则默认开仓推荐选中的合约；
		/// 否则优选为标记 3 的合约；
		/// 如果 3-投机认定的合约有多个，那么默认推荐这多个合约中时间最近的（如果有两个合约是近月，且都标记 3，那么选时间较早的）。
        /// </summary>
        public char PreferFlag { get; set; }

        /// <summary>
        /// 默认开仓标记（高端柜台）
        /// 预留
        /// </summary>
        public char HighSidePreferFlag { get; set; }

        /// <summary>
        /// delta值
        /// </summary>
        public double PreDeltaValue { get; set; }

        /// <summary>
        /// 仓位字符串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 最小保证金值
        /// </summary>
        public double MinMargin { get; set; }

        /// <summary>
        /// 开始交割日期
        /// </summary>
        public int StartDeliverDate { get; set; }

        /// <summary>
        /// 截止交割日期
        /// </summary>
        public int EndDeliverDate { get; set; }

        /// <summary>
        /// 特殊合约标识
        /// -1 其他合约
		/// 0 不规则分割2改1
		/// 1 不规则分割1改2 
		/// 2 不规则调整 待定 
        /// </summary>
        public char SpecialFutucodeFlag { get; set; }

        /// <summary>
        /// 呈报标志
        /// </summary>
        public char ReportFlag { get; set; }
     
           
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPacker">解包工具</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Every field is read by name with a fallback value, so a missing column never throws.
            // Instead it leaves a default, which callers cannot tell apart from a real zero or
            // blank. ErrorNo defaults to 0, so a reply with no error column reads as success.
            // RequestID is not set here and keeps whatever the caller assigned.
            ErrorNo = unPacker.GetInt("error_no", 0);

            ErrorInfo = unPacker.GetStr("error_info", "");

            ExchangeType = unPacker.GetStr("exchange_type", "");

            FutuCode = unPacker.GetStr("futu_code", "");

            FutuName = unPacker.GetStr("futu_name", "");

            // Dates are read as integers and default to 0. A zero date therefore means "not
            // supplied" and should not be formatted or compared as a real calendar date.
            MarketDate = unPacker.GetInt("market_date", 0);

            FutucodeType = unPacker.GetStr("futucode_type", "");

            MoneyType = unPacker.GetStr("money_type", "");

            // Single-character flags default to a space. Checks on these flags should compare
            // against the expected codes rather than test for an empty or null char.
            StopFlag = unPacker.GetChar("stop_flag", ' ');

            AmountPerHand = unPacker.GetInt("amount_per_hand", 0);

            FutuReportUnit = unPacker.GetChar("futu_report_unit", ' ');

            PriceUnit = unPacker.GetChar("price_unit", ' ');

            // The price step only has meaning together with PriceUnit, which was read just above.
            // Both should be used as a pair when rounding or validating prices.
            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0);

            OpenUnit = unPacker.GetDouble("open_unit", 0);

            DropUnit = unPacker.GetDouble("drop_unit", 0);

            // The minimum open amounts fall back to 1 rather than 0, so a reply without these
            // fields still yields a usable lower bound of one unit for both market and limit
            // orders.
            MinMarketAmount = unPacker.GetInt("min_market_amount", 1);

            MinLimitedAmount = unPacker.GetInt("min_limited_amount", 1);

            // The maximum open amounts fall back to 0, unlike the minimums. Code that checks an
            // order quantity against these limits must treat 0 as "not supplied" and not as a cap.
            // Otherwise every order would be refused whenever the field is absent.
            MaxMarketAmount = unPacker.GetInt("max_market_amount", 0);

            MaxLimitedAmount = unPacker.GetInt("max_limited_amount", 0);

            OpenRatio = unPacker.GetDouble("open_ratio", 0);

            OpenMargin = unPacker.GetDouble("open_margin", 0);

            // Unlike the integer dates below, the expiry is read as a string. It defaults to an
            // empty string, so callers should test for empty before parsing it.
            FoptExpiry = unPacker.GetStr("fopt_expiry", "");

            FoptStrikePrice = unPacker.GetDouble("fopt_strike_price", 0);

            // This reads the "pre_delta" field. PreDeltaValue further down is filled from a
            // separate "pre_delta_value" field, so keep the two distinct.
            PreDelta = unPacker.GetDouble("pre_delta", 0);

            FutuProductType = unPacker.GetChar("futu_product_type", ' ');

            FoptType = unPacker.GetChar("fopt_type", ' ');

            UnderlyingCode = unPacker.GetStr("underlying_code", "");

            ExpireDate = unPacker.GetInt("expire_date", 0);

            StrikeDate = unPacker.GetInt("strike_date", 0);

            PreferFlag = unPacker.GetChar("prefer_flag", ' ');

            HighSidePreferFlag = unPacker.GetChar("high_side_prefer_flag", ' ');

            PreDeltaValue = unPacker.GetDouble("pre_delta_value", 0);

            // The position string is copied through unchanged. It defaults to empty when the reply
            // omits it.
            PositionStr = unPacker.GetStr("position_str", "");

            MinMargin = unPacker.GetDouble("min_margin", 0);

            StartDeliverDate = unPacker.GetInt("start_deliver_date", 0);

            EndDeliverDate = unPacker.GetInt("end_deliver_date", 0);

            SpecialFutucodeFlag = unPacker.GetChar("special_futucode_flag", ' ');

            ReportFlag = unPacker.GetChar("report_flag", ' ');

        }

    }
}
