/*
 * Holds one row of an index-futures contract profile query response and fills it from a T2
 * unpacker. Parser reads each contract field by its wire name, typed as string, char, double or
 * int, and falls back to a fixed default when the unpacker gives none. RequestID, ErrorNo and
 * ErrorInfo belong to IApiRsp, and Parser never assigns them, so they must be set outside this
 * class. Construct the object, then call Parser; each call overwrites every contract property with
 * the unpacker's values or the defaults.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 股指期货合约档案查询响应包
    /// </summary>
    public class Rsp8106011 : IApiRsp
    {
		/// <summary>
		/// The constructor sets nothing, so until Parser runs the string properties are null rather
		/// than the empty strings Parser uses as defaults.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp8106011()
		{
		}

        /// <summary>
        /// Parser leaves this value as it is; it holds only what the caller assigns.
        /// </summary>
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }
        
        public string ErrorInfo { get; set; }

        /// <summary>
        /// [length:6]
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// [length:4]交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        
        /// <summary>
        /// [length:2]股指期货合约档案-币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 股指期货合约档案-报价单位
        /// </summary>
        public char FutuReportUnit { get; set; }

        /// <summary>
        /// 股指期货合约档案-价格单位
        /// </summary>
        public char PriceUnit { get; set; }

        /// <summary>
        /// 止盈止损标志
        /// '0'表示可以止盈止损，'1'则不可以
        /// </summary>
        public char StopFlag { get; set; }
        
        /// <summary>
        /// 股指期货合约档案-每手金额
        /// </summary>
        public double AmountPerHand { get; set; }
        
        /// <summary>
        /// 股指期货合约档案-开仓单位
        /// </summary>
        public double OpenUnit { get; set; }
        
        /// <summary>
        /// 股指期货合约档案-平仓单位
        /// </summary>
        public double DropUnit { get; set; }
        
        /// <summary>
        /// 股指期货合约档案-市价单笔最大数量
        /// </summary>
        public int MaxMarketAmount { get; set; }

        /// <summary>
        /// 股指期货合约档案-限价单笔最大数量
        /// </summary>
        public int MaxLimitedAmount { get; set; }

        /// <summary>
        /// 股指期货合约档案-市价单笔最小数量
        /// </summary>
        public int MinMarketAmount { get; set; }

        /// <summary>
        /// 股指期货合约档案-限价单笔最小数量
        /// </summary>
        public int MinLimitedAmount { get; set; }

        /// <summary>
        /// 股指期货合约档案-期货最小变动的价格
        /// </summary>
        public double FutuPriceStep { get; set; }

        /// <summary>
        /// [length:10]
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// [length:40]
        /// </summary>
        public string FutuName { get; set; }

        /// <summary>
        /// [length:8]
        /// </summary>
        public int ExpireDate { get; set; }

        /// <summary>
        /// [length:8]
        /// </summary>
        public int StartDeliverDate { get; set; }

        /// <summary>
        /// [length:8]
        /// </summary>
        public int EndDeliverDate { get; set; }

        /// <summary>
        /// 产品类型
        /// '0'表示商品期货
        /// '1'表示金融期货
        /// 金融期货：根据交易所产品类目表进行编制，并结合我国期货市场产品设置的实际情况，将金融
        /// 期货划分为股指期货 和国债期货 两大类
        /// '2'表示期权
        /// </summary>
        public char ProductType { get; set; }

        /// <summary>
        /// 股指期货合约档案-上场日期
        /// </summary>
        public int MarketDate { get; set; }

        /// <summary>
        /// 股指期货合约档案-最后交易日
        /// </summary>
        public int FinalTradeDate { get; set; }

        /// <summary>
        /// 股指期货合约档案-持仓量
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 股指期货合约档案-期权执行价格
        /// </summary>
        public double FoptStrikePrice { get; set; }

        /// <summary>
        /// 股指期货合约档案-标的证券代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 股指期货合约档案-期权类型
        /// 0:认购
        /// 1:认沽
        /// </summary>
        public char FoptType { get; set; }
        
        /// <summary>
        /// Assigns the properties in order from same-named-by-convention wire fields; the t2
        /// argument has a null default, so callers can pass only the unpacker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Missing text fields become "", not null, so string properties are non-null after
            // Parser whenever GetStr returns the given default.
            FutuCode = unPacker.GetStr("futu_code", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // Char fields default to a space, so a missing flag reads ' ', which is neither '0'
            // nor '1' for StopFlag or FoptType.
            FutuReportUnit = unPacker.GetChar("futu_reportunit", ' ');
            PriceUnit = unPacker.GetChar("price_unit", ' ');
            StopFlag = unPacker.GetChar("stop_flag", ' ');
            // 0F is a float zero widened to double 0.0 for the double properties.
            AmountPerHand = unPacker.GetDouble("amount_per_hand", 0F);
            OpenUnit = unPacker.GetDouble("open_unit", 0F);
            DropUnit = unPacker.GetDouble("drop_unit", 0F);
            // Maximum quantities default to 0 while the minimums below default to 1; if both
            // market fields are absent, MinMarketAmount is 1 and MaxMarketAmount is 0, so the
            // minimum exceeds the maximum.
            MaxMarketAmount = unPacker.GetInt("max_market_amount", 0);
            MaxLimitedAmount = unPacker.GetInt("max_limited_amount", 0);
            // The default of 1 applies only when the field yields nothing; a sent value of 0 is
            // kept as 0.
            MinMarketAmount = unPacker.GetInt("min_market_amount", 1);
            MinLimitedAmount = unPacker.GetInt("min_limited_amount", 1);
            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0F);
            FutucodeType = unPacker.GetStr("futucode_type", "");
            FutuName = unPacker.GetStr("futu_name", "");
            // Dates are read as plain integers, and an absent date becomes 0.
            ExpireDate = unPacker.GetInt("expire_date", 0);
            StartDeliverDate = unPacker.GetInt("start_deliver_date", 0);
            EndDeliverDate = unPacker.GetInt("end_deliver_date", 0);
            // ProductType gets the same space default as the other chars, so a missing type
            // matches none of '0', '1' or '2'.
            ProductType = unPacker.GetChar("product_type", ' ');
            MarketDate = unPacker.GetInt("market_date", 0);
            FinalTradeDate = unPacker.GetInt("final_trade_date", 0);
            // PositionStr is read as text, not a number, with "" when absent.
            PositionStr = unPacker.GetStr("position_str", "");
            FoptStrikePrice = unPacker.GetDouble("fopt_strike_price", 0F);
            UnderlyingCode = unPacker.GetStr("underlying_code", "");
            // FoptType is read last; a space means the field was not supplied.
            FoptType = unPacker.GetChar("fopt_type", ' ');
        }
    }
}
