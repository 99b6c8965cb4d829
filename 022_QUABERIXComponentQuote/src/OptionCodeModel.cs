/*
 * Holds one option contract's quote and analytic values for data binding, turning numbers into
 * display strings. UpdateSnapshot stores the QuoteSnapshot and converts its prices to strings.
 * UpdateFirstIV, UpdateAllFiled and UpdateRatios copy doubles from an OptionIndexSnapshot into
 * properties whose setters rebuild the matching Str* text, and UpdateRFVValue compares the strike
 * with an underlying price. PricePrecision, TickSize, MaturityTime and CallPutType read Snapshot,
 * so UpdateSnapshot must run before any non-NaN analytic is set, or those reads throw. String and
 * flag properties raise PropertyChanged only on a real change, and NaN analytics display as "--".
 */
using QUABERIX.Common.Models;
using System;
using System.Linq;
using Newtonsoft.Json;
using HSUCF.WPF.Core;
using QUABERIX.Component.Quote.Common.DAL.OptionCalc;
using QUABERIX.Adapter.Quote;
using System.ComponentModel;
using System.Timers;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Declares its own PropertyChanged event, raised through Notify. The numeric analytics are
    /// stored as doubles, while views bind to the Str* strings their setters produce.
    /// </summary>
    public class OptionCodeModel : ViewModelBase, INotifyPropertyChanged
    {
        private IOptionCalc _OptionCalc;

        /// <summary>
        /// Starts as Up. No method in this class writes it, so it changes only when a caller
        /// assigns ChangePctValue, which notifies only when the value differs.
        /// </summary>
        private RiseDirection _ChangePctValue = RiseDirection.Up;
        public RiseDirection ChangePctValue
        {
            get { return _ChangePctValue; }
            set
            {
                if (_ChangePctValue == value) return;

                _ChangePctValue = value;
                Notify("ChangePctValue");
            }
        }

        /// <summary>
        /// Backing field for IsWorthChanged, despite the different name. Search for this name when
        /// tracing writes to that property.
        /// </summary>
        private bool _IsWorthConcern = false;
        /// <summary>
        /// IENQ1905:【期权】热门期权代码颜色显示调整
        /// </summary>
        public bool IsWorthChanged
        {
            get { return _IsWorthConcern; }
            set
            {
                if (_IsWorthConcern != value)
                {
                    _IsWorthConcern = value;
                    Notify("IsWorthChanged");
                }
            }
        }
        private bool _CancelRemind = false;

        /// <summary>
        /// IEN0C0B:【期权】自选类别删除单个代码取消删除确认提醒
        /// </summary>
        public bool CancelRemind
        {
            get { return _CancelRemind; }
            set
            {
                if (_CancelRemind != value)
                {
                    _CancelRemind = value;
                    Notify("CancelRemind");
                }
            }
        }

        /// <summary>
        /// Only UpdateSnapshot sets this here, and it is null until then. PricePrecision, TickSize,
        /// MaturityTime, CallPutType and UpdateRFVValue with a non-null price all dereference it
        /// and throw a NullReferenceException before that call.
        /// </summary>
        public QuoteSnapshot Snapshot { get; set; }

        /// <summary>
        /// Default of 0.05. RiskFreeRate reads and writes it directly without raising
        /// PropertyChanged.
        /// </summary>
        private double _riskFreeRate = 0.05;
        /// <summary>
        /// Day count that MaturityTime divides by to turn days into years.
        /// </summary>
        private int _RealTimeDays = 365;

        #region 计算所需参数

        /// <summary>
        /// 到期剩余年限
        /// 单位:年
        /// </summary>
        public double MaturityTime
        {
            get
            {
                // ExpireDate is an integer laid out as year*10000 + month*100 + day. Integer
                // division and modulo split it into year, month and day, so a value that is not a
                // valid calendar day makes the DateTime constructor throw.
                DateTime expireDate = new DateTime(Snapshot.ExpireDate / 10000, Snapshot.ExpireDate / 100 % 100, Snapshot.ExpireDate % 100);
                // TimeSpan.Days truncates toward zero, and expireDate is midnight. Ten days and
                // five hours away gives Days = 10, so diffDays = 11. On the expiry day itself the
                // span is a few negative hours, Days is 0, and diffDays is 1. One day after expiry
                // the span is about -33 hours, Days is -1, and diffDays is 0.
                var diffDays = expireDate.Subtract(DateTime.Now).Days + 1;//最后一天(到期date小于今天1day)没有计算正确，这里在+1。
                // Converts days to years. For example, 11 / 365 ≈ 0.0301 and 1 / 365 ≈ 0.00274.
                // The result can be zero or negative once the contract has expired.
                return (diffDays) / (double)_RealTimeDays;
            }
        }


        /// <summary>
        /// 无风险利率
        /// 单位:%
        /// </summary>
        public double RiskFreeRate
        {
            get { return _riskFreeRate; }
            set { _riskFreeRate = value; }
        }

        /// <summary>
        /// 隐含股息率
        /// </summary>
        private double _impliedDividend;
        public double ImpliedDividend
        {
            get { return _impliedDividend; }
            set { _impliedDividend = value; }
        }


        /// <summary>
        /// 合约最小步长
        /// </summary>
        public double TickSize
        {
            get
            {
                // Market codes beginning with "GF" get a step of 0.0001, and every other code gets
                // 0.5. A null MarketCode on the snapshot throws here.
                if (this.Snapshot.MarketCode.StartsWith("GF"))
                {
                    return 0.0001;
                }
                return 0.5;
            }
        }

        /// <summary>
        /// MidIV, New_MidIV, TheoreticalIV, AskIV and BidIV are plain storage. The constructor sets
        /// them to NaN, and setting them raises no PropertyChanged, so a bound view does not
        /// refresh from them.
        /// </summary>
        private double _midiv;
        public double MidIV
        {
            get { return _midiv; }
            set { _midiv = value; }
        }

        private double _new_midiv;
        public double New_MidIV
        {
            get { return _new_midiv; }
            set { _new_midiv = value; }
        }

        private double _theoretical_iv;
        public double TheoreticalIV
        {
            get { return _theoretical_iv; }
            set { _theoretical_iv = value; }
        }

        private double _theoretical_Price;
        public double TheoreticPrice
        {
            get { return _theoretical_Price; }
            // The display string is rebuilt on every set, with PricePrecision digits after the
            // point: precision 4 gives the format "F4", four fixed decimal places. This also reads
            // Snapshot through PricePrecision, so setting it before UpdateSnapshot throws.
            set { _theoretical_Price = value; StrTheoreticPrice = value.ToString("F" + PricePrecision); }
        }
        public double TimePrice
        {
            get { return _TimePrice; }
            // Same formatting as TheoreticPrice. NaN is shown as NullDisplayString.
            set { _TimePrice = value; StrTimePrice = double.IsNaN(value) ? NullDisplayString : value.ToString("F" + PricePrecision); }

        }
        /// <summary>
        /// 权利金
        /// </summary>
        private double _premium;
        public double Premium
        {
            get { return _premium; }
            set
            {
                _premium = value;
                // The premium is shown scaled by 100 with two decimals. For example, 0.1234
                // becomes "12.34". This path never reads Snapshot, so it is safe to use before
                // UpdateSnapshot.
                if (!Double.IsNaN(value))
                {
                    StrPremium = (value * 100).ToString("0.00");
                }
                else
                {
                    StrPremium = NullDisplayString;
                }
            }
        }
        /// <summary>
        /// 内在价值
        /// (价值类)
        /// </summary>
        private double _innerPrice;
        /// <summary>
        /// 内在价值
        /// (价值类)
        /// </summary>
        public double InnerPrice
        {
            get { return _innerPrice; }
            set
            {
                _innerPrice = value;
                // Only the non-NaN branch reads PricePrecision and therefore Snapshot. NaN falls
                // back to the placeholder without touching it.
                if (!Double.IsNaN(value))
                {
                    StrInnerPrice = value.ToString("F" + PricePrecision);
                }
                else
                {
                    StrInnerPrice = NullDisplayString;
                }
            }
        }

        private double _asrIV;
        public double AskIV
        {
            get { return _asrIV; }
            set { _asrIV = value; }
        }

        private double _bidIV;
        public double BidIV
        {
            get { return _bidIV; }
            set { _bidIV = value; }
        }

        public OptionType CallPutType
        {
            get
            {
                // Only the exact string "C" maps to CALL. Any other value, including null or
                // lower-case "c", is treated as PUT.
                return this.Snapshot.CallPut == "C" ? OptionType.CALL : OptionType.PUT;
            }
        }
        /// <summary>
        /// Plain storage with no change notification. The constructor starts it at VirtualValue,
        /// and UpdateRFVValue overwrites it.
        /// </summary>
        private RFVValue _RFVValueType;

        public RFVValue RFVValueType
        {
            get { return _RFVValueType; }
            set { _RFVValueType = value; }
        }


        #endregion

        #region 计算所得参数

        private double _lastIV;
        public double LastIV
        {
            get { return _lastIV; }
            set
            {
                _lastIV = value;
                if (!double.IsNaN(value))
                {
                    // LastIV is displayed as a percentage with two decimals. For example, 0.2567
                    // becomes "25.67".
                    StrLastIV = (value * 100).ToString("0.00");
                }
                else
                {
                    StrLastIV = NullDisplayString;
                }
            }
        }
        private double _theta;


        private double _TimePrice;
        public int _accFactor = 1000;

        public double Theta
        {
            get { return _theta; }
            set
            {
                _theta = value;
                // Theta, Rho, Gamma and Delta all use the market's price precision. With precision
                // 3, a Theta of -0.01234 displays as "-0.012".
                if (!double.IsNaN(value))
                {
                    StrTheta = value.ToString("F" + PricePrecision);
                }
                else
                {
                    StrTheta = NullDisplayString;
                }
            }
        }

        public int PricePrecision
        {
            get
            {
                // Uses the market's configured digit count when MarketInfo is present and falls
                // back to 2 otherwise. Snapshot itself must be non-null.
                if (this.Snapshot.MarketInfo != null)
                    return this.Snapshot.MarketInfo.PricePrecision;
                return 2;
            }
        }
        private double _rho;
        public double Rho
        {
            get { return _rho; }
            set
            {
                _rho = value;
                if (!Double.IsNaN(value))
                {
                    StrRho = value.ToString("F" + PricePrecision);
                }
                else
                {
                    StrRho = NullDisplayString;
                }
            }
        }
        private double _vega;
        public double Vega
        {
            get { return _vega; }
            set
            {
                _vega = value;
                if (!Double.IsNaN(value))
                {
                    // Vega always uses six fixed decimals, whatever the market precision, so
                    // 0.0000123 displays as "0.000012".
                    StrVega = value.ToString("0.000000");
                }
                else
                {
                    StrVega = NullDisplayString;
                }
            }
        }

        private double _gamma;
        public double Gamma
        {
            get { return _gamma; }
            set
            {
                _gamma = value;
                if (!Double.IsNaN(value))
                {
                    StrGamma = value.ToString("F" + PricePrecision);
                }
                else
                {
                    StrGamma = NullDisplayString;
                }
            }
        }
        private double _delta;
        public double Delta
        {
            get { return _delta; }
            set
            {
                _delta = value;
                if (!Double.IsNaN(value))
                {
                    StrDelta = value.ToString("F" + PricePrecision);
                }
                else
                {
                    StrDelta = NullDisplayString;
                }
            }
        }
        #endregion

        #region 字段
        /// <summary>
        /// 产品代码
        /// </summary>

        private string _prodCode = NullDisplayString;
        /// <summary>
        /// Starts as the placeholder. UpdateSnapshot does not fill ProdCode, so it changes only
        /// when a caller sets it.
        /// </summary>
        [RiskIndex(RiskIndexType.All)]
        public string ProdCode
        {
            get { return _prodCode; }
            set
            {
                // String equality compares content, so assigning identical text raises no
                // PropertyChanged. The same guard is repeated in every quote and Str* setter
                // below, and it keeps repeated identical ticks from refreshing the view.
                if (_prodCode == value) return;

                _prodCode = value;
                Notify("ProdCode");
            }
        }

        /// <summary>
        /// 市场代码
        /// </summary>

        private string _MarketCode;
        /// <summary>
        /// Plain storage with no notification, and UpdateSnapshot does not fill it. TickSize reads
        /// Snapshot.MarketCode rather than this property.
        /// </summary>
        public string MarketCode
        {
            get { return _MarketCode; }
            set { _MarketCode = value; }
        }

        private string _buyPrice = NullDisplayString;
        [RiskIndex(RiskIndexType.RealTimeQuoteData)]
        public string BuyPrice
        {
            get { return _buyPrice; }
            set
            {
                if (_buyPrice == value) return;

                _buyPrice = value;
                Notify("BuyPrice");
            }
        }

        private string _sellPrice = NullDisplayString;
        [RiskIndex(RiskIndexType.RealTimeQuoteData)]
        public string SellPrice
        {
            get { return _sellPrice; }
            set
            {
                if (_sellPrice == value) return;

                _sellPrice = value;
                Notify("SellPrice");
            }
        }

        private string _buyAmount = NullDisplayString;
        [RiskIndex(RiskIndexType.RealTimeQuoteData)]
        public string BuyAmount
        {
            get { return _buyAmount; }
            set
            {
                if (_buyAmount == value) return;

                _buyAmount = value;
                Notify("BuyAmount");
            }
        }

        private string _sellAmount = NullDisplayString;
        [RiskIndex(RiskIndexType.RealTimeQuoteData)]
        public string SellAmount
        {
            get { return _sellAmount; }
            set
            {
                if (_sellAmount == value) return;

                _sellAmount = value;
                Notify("SellAmount");
            }
        }

        /// <summary>
        /// 涨跌幅
        /// 涨幅-跌幅
        /// </summary>

        private string _changePct = NullDisplayString;
        [RiskIndex(RiskIndexType.RealTimeQuoteData)]
        public string ChangePct
        {
            get { return _changePct; }
            set
            {
                if (_changePct == value) return;

                _changePct = value;
                Notify("ChangePct");
            }
        }

        /// <summary>
        /// 涨跌
        /// </summary>
        private string _change = NullDisplayString;
        [RiskIndex(RiskIndexType.Ratio)]
        public string Change
        {
            get { return _change; }
            set
            {
                if (_change == value) return;

                _change = value;
                Notify("Change");
            }
        }
        /// <summary>
        /// 最新价
        /// </summary>
        private string _lastPrice = NullDisplayString;
        [RiskIndex(RiskIndexType.All)]
        public string LastPrice
        {
            get { return _lastPrice; }
            set
            {
                if (_lastPrice == value) return;

                _lastPrice = value;
                Notify("LastPrice");
            }
        }

        /// <summary>
        /// 隐含波动率value
        /// 单位： %
        /// </summary>
        private string _strLastIV = NullDisplayString;
        [RiskIndex(RiskIndexType.Risk)]
        public string StrLastIV
        {
            get { return _strLastIV; }
            set
            {
                if (_strLastIV == value) return;

                _strLastIV = value;
                Notify("StrLastIV");
            }
        }

        /// <summary>
        /// 时间损耗value
        /// 单位： %
        /// (Theta)指由于预期可能性减小而产生的当预期所剩时间趋于零时期权价值逐渐减少的比率。 
        /// </summary>
        private string _strTheta = NullDisplayString;
        [RiskIndex(RiskIndexType.Risk)]
        public string StrTheta
        {
            get { return _strTheta; }
            set
            {
                if (_strTheta == value) return;

                _strTheta = value;
                Notify("StrTheta");
            }
        }
        /// <summary>
        /// 交易风险value
        /// （参考利率，当无风险利率提高时，期权费也将提升，买权的溢价因而增加，而卖权的溢价则减少）
        /// </summary>
        private string _strRho = NullDisplayString;
        [RiskIndex(RiskIndexType.Risk)]
        public string StrRho
        {
            get { return _strRho; }
            set
            {
                if (_strRho == value) return;

                _strRho = value;
                Notify("StrRho");
            }
        }

        /// <summary>
        /// 交易风险value
        /// （波动率风险，每1%相对波动率的变化，期权价格的变化值）
        /// </summary>
        private string _strVega = NullDisplayString;
        [RiskIndex(RiskIndexType.Risk)]
        public string StrVega
        {
            get { return _strVega; }
            set
            {
                if (_strVega == value) return;

                _strVega = value;
                Notify("StrVega");
            }
        }

        /// <summary>
        /// 交易风险value
        /// （衡量标的资产价格变动率对期权价格变动率的影响程度）
        /// </summary>
        private string _strGamma = NullDisplayString;
        [RiskIndex(RiskIndexType.Risk)]
        public string StrGamma
        {
            get { return _strGamma; }
            set
            {
                if (_strGamma == value) return;

                _strGamma = value;
                Notify("StrGamma");
            }
        }

        /// <summary>
        /// 理论价格
        /// 单位：元
        /// </summary>
        private string _strTheoreticPrice;
        /// <summary>
        /// Unlike most display strings, the backing fields of StrTheoreticPrice and StrTimePrice
        /// start as null rather than "--". The constructor does not set TheoreticPrice or
        /// TimePrice, so both strings stay null until UpdateAllFiled runs.
        /// </summary>
        [RiskIndex(RiskIndexType.Risk)]
        public string StrTheoreticPrice
        {
            get { return _strTheoreticPrice; }
            set
            {
                if (_strTheoreticPrice == value) return;

                _strTheoreticPrice = value;
                Notify("StrTheoreticPrice");
            }
        }
        /// <summary>
        /// 时间价值
        /// 时间价值=理论价值-内在价值
        /// </summary>
        private string _strTimePrice;
        [RiskIndex(RiskIndexType.Ratio)]
        public string StrTimePrice
        {
            get { return _strTimePrice; }
            set
            {
                if (_strTimePrice == value) return;

                _strTimePrice = value;
                Notify("StrTimePrice");
            }
        }
        /// <summary>
        /// 诊断值Delta
        /// (Delta)指期权价格相对标的价格的变动，其值越接近于1，则标的变动时，期权价值的变动与标的物的变动一样快。 
        /// </summary>
        private string _strDelta = NullDisplayString;
        [RiskIndex(RiskIndexType.Ratio)]
        public string StrDelta
        {
            get { return _strDelta; }
            set
            {
                if (_strDelta == value) return;

                _strDelta = value;
                Notify("StrDelta");
            }
        }

        /// <summary>
        /// Copied as a decimal from the snapshot by UpdateSnapshot, without formatting. It notifies
        /// only on change.
        /// </summary>
        private decimal _ChangeBasePrice;

        public decimal ChangeBasePrice
        {
            get { return _ChangeBasePrice; }
            set
            {
                if (_ChangeBasePrice == value) return;

                _ChangeBasePrice = value;
                Notify("ChangeBasePrice");
            }
        }

        /// <summary>
        /// Starts at 0 and is copied as a decimal from each snapshot. A repeated equal value raises
        /// nothing.
        /// </summary>
        private decimal _preClose = 0;

        public decimal PreClose
        {
            get { return _preClose; }
            set
            {
                if (_preClose == value) return;

                _preClose = value;
                Notify("PreClose");
            }
        }

        /// <summary>
        /// 权利金
        /// </summary>
        private string _strPremium = NullDisplayString;
        [RiskIndex(RiskIndexType.Ratio)]
        public string StrPremium
        {
            get { return _strPremium; }
            set
            {
                if (_strPremium == value) return;

                _strPremium = value;
                Notify("StrPremium");
            }
        }

        /// <summary>
        /// 内在价值
        /// (价值类)
        /// </summary>
        private string _strInnerPrice = NullDisplayString;
        /// <summary>
        /// 内在价值
        /// (价值类)
        /// </summary>
        [RiskIndex(RiskIndexType.Ratio)]
        public string StrInnerPrice
        {
            get { return _strInnerPrice; }
            set
            {
                if (_strInnerPrice == value) return;

                _strInnerPrice = value;
                Notify("StrInnerPrice");
            }
        }

        #endregion



        /// <summary>
        /// Notify raises this event, and bindings depend on the name strings passed to Notify
        /// matching the property names exactly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Static, so it is set before any instance field initializer above reads it, and all
        /// instances share the same "--" text.
        /// </summary>
        static string NullDisplayString = "--";

        public OptionCodeModel()
        {
            // The concrete calculator type comes from GetOptionCalc.OptionCalcType and is built
            // through its parameterless constructor. The cast throws an InvalidCastException if
            // that type does not implement IOptionCalc.
            _OptionCalc = Get_OptionCalc();
            // Installs the BAW pricing model on the new calculator before any other member is set.
            _OptionCalc.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BAW));
            // Every analytic starts as NaN. Each formatting setter called here takes its NaN
            // branch, so the Str* values become "--" without reading the still-null Snapshot.
            this.TheoreticalIV = double.NaN;
            this.BidIV = double.NaN;
            this.AskIV = double.NaN;
            this.LastIV = double.NaN;
            this.Theta = double.NaN;
            this.Gamma = double.NaN;
            this.Vega = double.NaN; ;
            this.Rho = double.NaN;
            this.MidIV = double.NaN;
            this.New_MidIV = double.NaN;
            // Until UpdateRFVValue gets a price, every new contract is classified as VirtualValue.
            this.RFVValueType = RFVValue.VirtualValue;
            this.Delta = double.NaN;
        }



        static IOptionCalc Get_OptionCalc()
        {
            // Static, so each instance gets its own calculator object from the configured type.
            return (IOptionCalc)System.Activator.CreateInstance(GetOptionCalc.OptionCalcType);
        }

        protected void Notify(string propName)
        {
            // Checking for null skips the raise when no handler is attached, for example before
            // the view binds.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// 更新隐含波动率
        /// </summary>
        public void UpdateFirstIV(OptionIndexSnapshot product)
        {
            // Routing the value through the LastIV setter also rebuilds StrLastIV, so this works
            // before UpdateSnapshot.
            this.LastIV = product.LastIV;
        }
        /// <summary>
        /// 更新期权盘口参数
        /// </summary>
        public void UpdateAllFiled(OptionIndexSnapshot product)
        {
            // Each setter formats its value. Any non-NaN Theta, Gamma, Rho or Delta, and the
            // TheoreticPrice assignment in every case, read PricePrecision, so UpdateSnapshot must
            // have run first.
            this.Theta = product.Theta;
            this.Gamma = product.Gamma;
            this.Vega = product.Vega;
            this.Rho = product.Rho;
            this.Delta = product.Delta;
            this.TheoreticPrice = product.TheoreticPrice;
            this.TimePrice = product.TimePrice;
        }

        /// <summary>
        /// 更新权利金，内在价值
        /// </summary>
        public void UpdateRatios(OptionIndexSnapshot product)
        {
            // Premium never needs Snapshot, but a non-NaN InnerPrice reads PricePrecision. Calling
            // this before UpdateSnapshot can set Premium and then throw.
            this.Premium = product.Premium;
            this.InnerPrice = product.InnerPrice;
        }
        /// <summary>
        /// 实值/平值/虚值
        /// </summary>
        /// <param name="lastPrice">标的最新价</param>
        public void UpdateRFVValue(decimal? lastPrice)
        {
            // A null price leaves the previous classification unchanged.
            if (lastPrice == null) return;

            switch (this.CallPutType)
            {
                case OptionType.CALL:
                    // For a call with strike 3.0, an underlying at 3.2 gives RealValue, 2.8 gives
                    // VirtualValue, and exactly 3.0 gives FlatValue.
                    if (this.Snapshot.ExercisePrice < lastPrice)
                    {
                        this.RFVValueType = RFVValue.RealValue;
                    }
                    else if (this.Snapshot.ExercisePrice > lastPrice)
                    {
                        this.RFVValueType = RFVValue.VirtualValue;
                    }
                    else
                    {
                        this.RFVValueType = RFVValue.FlatValue;
                    }
                    break;
                // The put comparisons are mirrored. With strike 3.0, an underlying at 2.8 gives
                // RealValue and 3.2 gives VirtualValue.
                case OptionType.PUT:
                    if (this.Snapshot.ExercisePrice > lastPrice)
                    {
                        this.RFVValueType = RFVValue.RealValue;
                    }
                    else if (this.Snapshot.ExercisePrice < lastPrice)
                    {
                        this.RFVValueType = RFVValue.VirtualValue;
                    }
                    else
                    {
                        this.RFVValueType = RFVValue.FlatValue;
                    }
                    break;
            }

        }
        public void UpdateSnapshot(QuoteSnapshot product)
        {
            // A null product is ignored, so the previous Snapshot and display strings stay in
            // place.
            if (product == null)
                return;

            // Snapshot must be assigned before the formatting calls below, because PricePrecision
            // reads the new snapshot's MarketInfo.
            this.Snapshot = product;
            this.LastPrice = QuoteUtil.PriceToStr(product.LastPrice, PricePrecision);

            // Order sizes are formatted with 0 digits, while prices use the market's precision.
            this.BuyAmount = QuoteUtil.PriceToStr(product.BuySize, 0);
            this.BuyPrice = QuoteUtil.PriceToStr(product.BuyPrice, PricePrecision);
            this.SellAmount = QuoteUtil.PriceToStr(product.SellSize, 0);

            this.SellPrice = QuoteUtil.PriceToStr(product.SellPrice, PricePrecision);
            // Change percentage always uses two digits, independent of the market's price
            // precision.
            this.ChangePct = QuoteUtil.PriceToStr(product.ChangePct, 2);
            this.Change = QuoteUtil.PriceToStr(product.Change, PricePrecision);
            // PreClose and ChangeBasePrice are stored as decimals rather than strings, and each
            // notifies only when its value differs.
            this.PreClose = product.PreClose;
            this.ChangeBasePrice = product.ChangeBasePrice;
        }
    }
}
