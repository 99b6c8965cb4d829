/*
 * Maps one row of a holdings reply, read through an IT2UnPacker, onto a flat object of typed
 * properties. A caller creates the object, calls Parser with the unpacker, and then reads the
 * properties. Parser fills the properties in one pass of getter calls keyed by FuncParam
 * constants. The object does not keep the unpacker or any other state, so calling Parser again
 * overwrites each parsed property. Integer, text, floating-point and single-character fields go
 * through GetInt, GetStr, GetDouble and GetChar.
 */
namespace Prironor.Api.Ufx.Response
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Holds one row of the holdings reply. Parser sets every property except RequestID, which
    /// keeps whatever the caller assigns, or 0 if nothing is assigned.
    /// </summary>
    public class Rsp6111503 : IApiRsp
    {
        /// <summary>
        /// Each property is assigned straight from the unpacker's return value, with no checks or
        /// conversions beyond what the getter itself does. The second argument of every getter call
        /// is a fallback matching the property's type: 0, an empty string, or a space. NoInlining
        /// tells the runtime to keep this method a separate call rather than inline it into
        /// callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser( IT2UnPacker unPacker, IT2DataHandler t2 = null )
        {
            // Parser does not stop or branch on a nonzero ErrorNo, so every later property is
            // still filled. A caller must test ErrorNo itself before trusting the position fields.
            this.ErrorNo = unPacker.GetInt( FuncParam.ErrorNo, 0 );
            this.ErrorInfo = unPacker.GetStr( FuncParam.ErrorInfo, "" );
            this.BranchNo = unPacker.GetInt( FuncParam.BranchNo, 0 );
            // Account and unit identifiers are kept as strings exactly as returned, with an
            // empty-string fallback rather than null.
            this.PtinvestAccount = unPacker.GetStr( FuncParam.PtinvestAccount, "" );
            this.TradeUnit = unPacker.GetStr( FuncParam.TradeUnit, "" );
            this.ExchangeType = unPacker.GetStr( FuncParam.ExchangeType, "" );
            this.StockCode = unPacker.GetStr( FuncParam.StockCode, "" );
            this.StockName = unPacker.GetStr( FuncParam.StockName, "" );
            this.StockType = unPacker.GetStr( FuncParam.StockType, "" );
            // Quantities are read as int, so a count must fit in the int range (about 2.1
            // billion). Prices, balances and ratios below use double instead.
            this.HoldAmount = unPacker.GetInt( FuncParam.HoldAmount, 0 );
            this.CurrentAmount = unPacker.GetInt( FuncParam.CurrentAmount, 0 );
            this.EnableAmount = unPacker.GetInt( FuncParam.EnableAmount, 0 );
            this.RealBuyAmount = unPacker.GetInt( FuncParam.RealBuyAmount, 0 );
            this.RealSellAmount = unPacker.GetInt( FuncParam.RealSellAmount, 0 );
            this.UncomeBuyAmount = unPacker.GetInt( FuncParam.UncomeBuyAmount, 0 );
            this.UncomeSellAmount = unPacker.GetInt( FuncParam.UncomeSellAmount, 0 );
            this.EntrustSellAmount = unPacker.GetInt( FuncParam.EntrustSellAmount, 0 );
            // Prices and monetary amounts share a fallback of 0. A reader of the property can't
            // tell a returned fallback from a real zero value.
            this.LastPrice = unPacker.GetDouble( FuncParam.LastPrice, 0 );
            this.CostPrice = unPacker.GetDouble( FuncParam.CostPrice, 0 );
            this.KeepCostPrice = unPacker.GetDouble( FuncParam.KeepCostPrice, 0 );
            this.IncomeBalance = unPacker.GetDouble( FuncParam.IncomeBalance, 0 );
            // IncomeBalanceNofare is read here, next to IncomeBalance, even though its property is
            // declared last in the region. The declaration order of the properties plays no part
            // in parsing.
            this.IncomeBalanceNofare = unPacker.GetDouble( FuncParam.IncomeBalanceNofare, 0 );
            // A char property gets a space as its fallback, so code testing the flag must treat '
            // ' as "no value" and compare against char literals.
            this.HandFlag = unPacker.GetChar( FuncParam.HandFlag, ' ' );
            this.MarketValue = unPacker.GetDouble( FuncParam.MarketValue, 0 );
            this.AvBuyPrice = unPacker.GetDouble( FuncParam.AvBuyPrice, 0 );
            this.AvIncomeBalance = unPacker.GetDouble( FuncParam.AvIncomeBalance, 0 );
            this.CostBalance = unPacker.GetDouble( FuncParam.CostBalance, 0 );
            this.DelistFlag = unPacker.GetChar( FuncParam.DelistFlag, ' ' );
            // The delist date is held as a plain int, with 0 as its fallback, rather than as a
            // DateTime. Any conversion is left to the caller.
            this.DelistDate = unPacker.GetInt( FuncParam.DelistDate, 0 );
            this.ParValue = unPacker.GetDouble( FuncParam.ParValue, 0 );
            this.FrozenAmount = unPacker.GetInt( FuncParam.FrozenAmount, 0 );
            this.ProfitRatio = unPacker.GetDouble( FuncParam.ProfitRatio, 0 );
            // PositionStr is the last field read. After this line every property except RequestID
            // reflects the current row.
            this.PositionStr = unPacker.GetStr( FuncParam.PositionStr, "" );
        }

        #region Properties

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { 
            // Parser never writes RequestID, so it may be assigned before or after parsing with
            // the same result. Like every accessor here, get and set carry NoInlining and
            // otherwise behave as a plain auto-property.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { 
            // The setter is public, so code outside Parser can overwrite a parsed error code. The
            // value then no longer matches the reply.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { 
            // Holds whatever text GetStr returned, or the empty-string fallback. It is not cleared
            // when ErrorNo is 0.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string PtinvestAccount { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 组合标识
        /// </summary>
        public string TradeUnit { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 标的证券
        /// </summary>
        public string StockCode { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 证券类型
        /// </summary>
        public string StockType { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 证券总持仓
        /// </summary>
        public int HoldAmount { 
            // HoldAmount, CurrentAmount and EnableAmount are separate fields of the reply. Parser
            // does not derive one from another or check that they agree.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 拥股数量
        /// </summary>
        public int CurrentAmount { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 当日买入成交
        /// </summary>
        public int RealBuyAmount { 
            // The day's filled and unfilled buy and sell quantities are copied as given, with no
            // totals computed from them.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 当日卖出成交
        /// </summary>
        public int RealSellAmount { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 当日买入未成交
        /// </summary>
        public int UncomeBuyAmount { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 当日卖出未成交
        /// </summary>
        public int UncomeSellAmount { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 转股可卖数量
        /// </summary>
        public int EntrustSellAmount { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 市价
        /// </summary>
        public double LastPrice { 
            // LastPrice, CostPrice and KeepCostPrice are independent doubles from the reply.
            // Nothing in this class recomputes a price from amounts.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 持仓成本
        /// </summary>
        public double CostPrice { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 保本成本
        /// </summary>
        public double KeepCostPrice { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double IncomeBalance { 
            // IncomeBalance is copied as reported. Its companion IncomeBalanceNofare, declared at
            // the end, is filled in the same Parser pass.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 手工标志
        /// </summary>
        public char HandFlag { 
            // Stores the char from GetChar, which is a space when the fallback is used.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 证券市值
        /// </summary>
        public double MarketValue { 
            // MarketValue is taken from the reply, not calculated here from LastPrice times a
            // quantity.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 百股参考盈亏
        /// </summary>
        public double AvBuyPrice { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 百股持仓盈亏
        /// </summary>
        public double AvIncomeBalance { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 参考成本金额
        /// </summary>
        public double CostBalance { 
            // CostBalance is read directly and is not derived from CostPrice or HoldAmount in this
            // class.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 证券退市标志
        /// </summary>
        public char DelistFlag { 
            // Like HandFlag, this flag falls back to a space. Check DelistDate alongside it, since
            // Parser fills both independently.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 退市日期
        /// </summary>
        public int DelistDate { 
            // Carries the int from GetInt with a fallback of 0. No date parsing or range check
            // happens here.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 证券面值
        /// </summary>
        public double ParValue { 
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 冻结数量
        /// </summary>
        public int FrozenAmount { 
            // FrozenAmount is an int copied as given. Parser does not subtract it from
            // EnableAmount or any other quantity.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 折合收益率
        /// </summary>
        public double ProfitRatio { 
            // ProfitRatio is stored as the double returned, with no scaling to or from a
            // percentage applied here.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 持仓信息
        /// </summary>
        public string PositionStr { 
            // PositionStr is kept as an opaque string. This class does not split or interpret it.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        /// <summary>
        /// 持仓盈亏（不含费用）
        /// </summary>
        public double IncomeBalanceNofare { 
            // Declared last, but Parser reads it right after IncomeBalance, so both share the same
            // GetDouble fallback of 0.
            [MethodImpl(MethodImplOptions.NoInlining)] get; 
            [MethodImpl(MethodImplOptions.NoInlining)] set; 
        }

        #endregion
    }
}
