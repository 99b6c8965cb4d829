/*
 * Holds one instrument's quote snapshot, including prices, volumes, option terms, order limits,
 * Greeks and bid/offer depth, as a mutable object that UI bindings can watch through
 * INotifyPropertyChanged. Most display-oriented setters raise PropertyChanged only when the new
 * value differs from the stored one. ExeDate, Bps, LastPx, BuyPx and SalePx raise it on every
 * assignment, and many plain properties and public fields raise nothing. PxCompareBase is derived
 * state: the PrevSettlement setter or the PreClosePx setter copies its value there depending on
 * ProductType, so ProductType must be set before those two prices for the right one to land. The
 * constructor creates empty depth lists and sets a few defaults; all other members start at their
 * type defaults.
 */
using System;
using System.Collections.Generic;
using Prironor.DataModel.Request;
using Prironor.DataModel.Common;
using System.ComponentModel;

namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// A single instance is both the payload returned for a quote query (RequestID, ErrorNo,
    /// ErrorInfo) and the row object a view binds to, so per-row UI flags such as IsChecked and
    /// SelfSelected live beside the market data.
    /// </summary>
    public class RspQryHQSnapshot : INotifyPropertyChanged //行情报价对象
    {
        /// <summary>
        /// Delegate field that the class neither assigns nor calls; it is null until outside code
        /// sets it, so callers must check it before invoking.
        /// </summary>
        public Func<RspQryHQSnapshot> GetDisplayHQCode;

        #region 新增属性
        public event PropertyChangedEventHandler PropertyChanged;//实例化属性改变事件
        /// <summary>
        /// Public so that outside code can raise a notification for any name, including "UpdateHq",
        /// which has no backing value; the name passed must match a property name exactly for a
        /// binding to pick it up.
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            // With no subscribers the event is null, and the check stops the call from throwing
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Name));//抛出事件
            }
        }
        #endregion
        /// <summary>
        /// Public field with no notification; changing it does not refresh any binding.
        /// </summary>
        public bool IsOrderAdd;
        /// <summary>
        /// RequestID, ErrorNo and ErrorInfo are plain get/set wrappers that raise no
        /// PropertyChanged, so they are meant to be read once from a response rather than watched.
        /// </summary>
        private int requestID;

        public int RequestID
        {
            get { return requestID; }
            set { requestID = value; }
        }
        private int errorNo;

        public int ErrorNo
        {
            get { return errorNo; }
            set { errorNo = value; }
        }
        private string errorInfo;

        public string ErrorInfo
        {
            get { return errorInfo; }
            set { errorInfo = value; }
        }
        /// <summary>
        /// Public backing field for IsChecked; writing it directly skips the change check and the
        /// notification, so the row's checkbox would not refresh.
        /// </summary>
        public bool _isChecked;
        public bool IsChecked//是否勾选
        {
            set
            {
                // Assigning the same bool again raises nothing, so handlers fire only on a real
                // toggle.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged("IsChecked");//帅选行情使用
                }
            }
            get
            {
                return _isChecked;
            }
        }
        /// <summary>
        /// String != compares text, not references, so assigning an equal string built elsewhere
        /// does not notify.
        /// </summary>
        private string currMonth;

        /// <summary>
        /// 执行月
        /// </summary>
        public string CurrMonth
        {
            get { return currMonth; }
            set
            {
                if (currMonth != value)
                {
                    currMonth = value;
                    OnPropertyChanged("CurrMonth");
                }
            }
        }
        /// <summary>
        /// BuyOrSale has no notification and no validation; any string, including null, is stored
        /// as given.
        /// </summary>
        private string buyOrSale;

        /// <summary>
        /// 买卖方向
        /// </summary>
        public string BuyOrSale
        {
            get { return buyOrSale; }
            set { buyOrSale = value; }
        }
        /// <summary>
        /// Defaults to '\0' until assigned. Its value decides whether PrevSettlement or PreClosePx
        /// feeds PxCompareBase, but changing it later neither notifies nor recomputes
        /// PxCompareBase.
        /// </summary>
        private char productType;

        /// <summary>
        /// 产品类型
        /// </summary>
        public char ProductType
        {
            get { return productType; }
            set { productType = value; }
        }

        /// <summary>
        /// Doubles are compared with !=, and NaN != NaN is true, so assigning NaN notifies every
        /// time even when NaN is already stored.
        /// </summary>
        private double exePrice;
        /// <summary>
        /// 执行价
        /// </summary>
        public double ExePrice
        {
            get { return exePrice; }
            set
            {
                if (exePrice != value)
                {
                    exePrice = value;
                    OnPropertyChanged("ExePrice");
                }
            }
        }

        /// <summary>
        /// Unlike ExeBeginDate and ExeEndDate, this setter notifies on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        private int exeDate;
        /// <summary>
        /// 执行日期
        /// </summary>
        public int ExeDate
        {
            get { return exeDate; }
            set { exeDate = value; OnPropertyChanged("ExeDate"); }
        }

        /// <summary>
        /// ExeBeginDate and ExeEndDate are independent ints; nothing checks that the begin date
        /// comes before the end date.
        /// </summary>
        private int exeBeginDate;

        /// <summary>
        /// 执行开始日期
        /// </summary>
        public int ExeBeginDate
        {
            get { return exeBeginDate; }
            set
            {
                if (exeBeginDate != value)
                {
                    exeBeginDate = value;
                    OnPropertyChanged("ExeBeginDate");
                }
            }
        }

        private int exeEndDate;

        /// <summary>
        /// 执行截至日
        /// </summary>
        public int ExeEndDate
        {
            get { return exeEndDate; }
            set
            {
                if (exeEndDate != value)
                {
                    exeEndDate = value;
                    OnPropertyChanged("ExeEndDate");
                }
            }
        }
        /// <summary>
        /// 交割开始日期
        /// </summary>
        public int StartDeliverDate { get; set; }
        /// <summary>
        /// 交割截至日
        /// </summary>
        public int EndDeliverDate { get; set; }
        /// <summary>
        /// MarketDate is an int like the other date fields; the class does not parse or validate
        /// its format.
        /// </summary>
        private int marketDate;
        /// <summary>
        /// 行情日期
        /// </summary>
        public int MarketDate
        {
            get { return marketDate; }
            set
            {
                if (marketDate != value)
                {
                    marketDate = value;
                    OnPropertyChanged("MarketDate");
                }
            }
        }
        /// <summary>
        /// Write-only trigger: the assigned value is ignored and not stored, and any set raises
        /// PropertyChanged("UpdateHq"), so outside code can signal a refresh without changing data.
        /// </summary>
        public bool UpdateHq { set { OnPropertyChanged("UpdateHq"); } }
        /// <summary>
        /// Backing field for SoptExePric; the field name differs from the property name, and the
        /// property raises no notification.
        /// </summary>
        double depExePric;
        /// <summary>
        /// 原始执行价
        /// </summary>
        public double SoptExePric
        {
            get { return depExePric; }
            set { depExePric = value; }
        }
        /// <summary>
        /// Eps notifies only when the value changes; it is stored as supplied and not derived from
        /// other fields.
        /// </summary>
        double vEps;
        /// <summary>
        /// 每股收益,
        /// </summary>
        public double Eps
        {
            get { return vEps; }
            set
            {
                if (vEps != value)
                {
                    vEps = value;
                    OnPropertyChanged("Eps");
                }
            }
        }
        /// <summary>
        /// ActivityDegree, IntrinsicValue and TimeValue are strings, kept apart from the double
        /// ValueIntrinsic and ValueTime further down; setting one pair never updates the other.
        /// </summary>
        private string activityDegree;
        /// <summary>
        /// 活跃度指标
        /// </summary>
        public string ActivityDegree
        {
            get { return activityDegree; }
            set
            {
                if (activityDegree != value)
                {
                    activityDegree = value;
                    OnPropertyChanged("ActivityDegree");
                }
            }
        }
        private string intrinsicValue;
        /// <summary>
        /// 内在价值
        /// </summary>
        public string IntrinsicValue
        {
            get { return intrinsicValue; }
            set
            {
                if (intrinsicValue != value)
                {
                    intrinsicValue = value;
                    OnPropertyChanged("IntrinsicValue");
                }
            }
        }
        private string timeValue;
        /// <summary>
        /// 时间价值
        /// </summary>
        public string TimeValue
        {
            get { return timeValue; }
            set
            {
                if (timeValue != value)
                {
                    timeValue = value;
                    OnPropertyChanged("TimeValue");
                }
            }
        }
        /// <summary>
        /// OriginalExchangeType is stored separately from ExchangeType, and unlike ExchangeType it
        /// raises no notification.
        /// </summary>
        private string originalExchangeType;

        /// <summary>
        /// 交易品种
        /// </summary>
        public string OriginalExchangeType
        {
            get { return originalExchangeType; }
            set { originalExchangeType = value; }
        }
        /// <summary>
        /// TickSize and PriceStep are separate fields; neither setter updates the other.
        /// </summary>
        private double tickSize;
        /// <summary>
        /// 最小报价价位
        /// </summary>
        public double TickSize
        {
            get { return tickSize; }
            set { if (tickSize != value) { tickSize = value; OnPropertyChanged("TickSize"); } }
        }

        /// <summary>
        /// Backs DeltaBusinessAmount, not BusinessAmount, which uses businessAmount1, so renaming
        /// these fields needs care. Being ulong, it cannot hold a negative delta.
        /// </summary>
        ulong businessAmount;
        /// <summary>
        /// 成交量
        /// </summary>
        public ulong DeltaBusinessAmount
        {
            get { return businessAmount; }
            set { businessAmount = value; }
        }
        /// <summary>
        /// Backs DeltaHoldAmount. It is a signed long, so a drop in holdings can be negative,
        /// unlike the unsigned volume deltas around it.
        /// </summary>
        long holdAmount;
        /// <summary>
        /// 持仓量变化
        /// </summary>
        public long DeltaHoldAmount
        {
            get { return holdAmount; }
            set { holdAmount = value; }
        }
        /// <summary>
        /// Backs DeltaBusinessScale, not BusinessBalance, which uses businessBalance1.
        /// </summary>
        ulong businessBalance;
        /// <summary>
        /// 成交总额变化
        /// </summary>
        public ulong DeltaBusinessScale
        {
            get { return businessBalance; }
            set { businessBalance = value; }
        }
        /// <summary>
        /// DataTimestamp is uint with no notification; the class does not convert or compare it
        /// with UpdateTime.
        /// </summary>
        uint iDataTimestamp;
        /// <summary>
        /// 数据生成时间(搓)
        /// </summary>
        public uint DataTimestamp
        {
            get { return iDataTimestamp; }
            set { iDataTimestamp = value; }
        }
        /// <summary>
        /// Amplitude is change-gated and stored as supplied; nothing here computes it from HighPx,
        /// LowPx or PxCompareBase.
        /// </summary>
        double amplitude;

        /// <summary>
        /// 未知字段
        /// </summary>
        public double Amplitude
        {
            get { return amplitude; }
            set
            {
                if (amplitude != value)
                {
                    amplitude = value;
                    OnPropertyChanged("Amplitude");
                }
            }
        }
        /// <summary>
        /// BusinessAmountIn and BusinessAmountOut are separate ulong totals; nothing checks that
        /// they add up to BusinessAmount.
        /// </summary>
        ulong businessAmountIn;
        /// <summary>
        /// 内盘成交量
        /// </summary>
        public ulong BusinessAmountIn
        {
            get { return businessAmountIn; }
            set
            {
                if (businessAmountIn != value)
                {
                    businessAmountIn = value;
                    OnPropertyChanged("BusinessAmountIn");
                }
            }
        }
        ulong businessAmountOut;
        /// <summary>
        /// 外盘成交量
        /// </summary>
        public ulong BusinessAmountOut
        {
            get { return businessAmountOut; }
            set
            {
                if (businessAmountOut != value)
                {
                    businessAmountOut = value;
                    OnPropertyChanged("BusinessAmountOut");
                }
            }
        }
        /// <summary>
        /// CirculationAmount is a signed long while TotalShares is an unsigned ulong, so code that
        /// compares the two must convert explicitly.
        /// </summary>
        long circulationAmount;
        /// <summary>
        /// 流通股本
        /// </summary>
        public long CirculationAmount
        {
            get { return circulationAmount; }
            set
            {
                if (circulationAmount != value)
                {
                    circulationAmount = value;
                    OnPropertyChanged("CirculationAmount");
                }
            }
        }
        ulong totalShares;
        /// <summary>
        /// 总股本
        /// </summary>
        public ulong TotalShares
        {
            get { return totalShares; }
            set
            {
                if (totalShares != value)
                {
                    totalShares = value;
                    OnPropertyChanged("TotalShares");
                }
            }
        }
        /// <summary>
        /// EntrustDiff is a signed long, so a negative value is valid; it is not derived from
        /// TotalBidTurnover and TotalOfferTurnover.
        /// </summary>
        private long _EntrustDiff;
        /// <summary>
        /// 委差
        /// </summary>
        public long EntrustDiff
        {
            get { return _EntrustDiff; }
            set
            {
                if (_EntrustDiff != value)
                {
                    _EntrustDiff = value;
                    OnPropertyChanged("EntrustDiff");
                }
            }
        }
        /// <summary>
        /// Bps notifies on every assignment, with no equality check.
        /// </summary>
        private double _Bps;
        /// <summary>
        /// 每股净资产
        /// </summary>
        public double Bps
        {
            get { return _Bps; }
            set
            {
                _Bps = value;
                OnPropertyChanged("Bps");
            }
        }
        /// <summary>
        /// Code notifies only on a real change, and a null code is stored without complaint.
        /// </summary>
        private string code;
        public string Code
        {
            get { return code; }
            set
            {
                if (code != value)
                {
                    code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        /// <summary>
        /// CodeName is change-gated; CodeEngName and UnderlyingCodeName below are auto-properties
        /// that the constructor starts as empty strings, while Code and CodeName start as null.
        /// </summary>
        private string codeName;
        public string CodeName
        {
            get { return codeName; }
            set
            {
                if (codeName != value)
                {
                    codeName = value;
                    OnPropertyChanged("CodeName");
                }
            }
        }
        /// <summary>
        /// 资产代码
        /// </summary>
        public string CodeEngName { get; set; }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 标的证券简称
        /// </summary>
        public string UnderlyingCodeName { get; set; }

        /// <summary>
        /// OptionsType is a plain auto-property, so it defaults to '\0' and raises no notification.
        /// </summary>
        public char OptionsType { get; set; }

        /// <summary>
        /// 更新标识
        /// </summary>
        public char OptionUpdatedStatus { get; set; }

        /// <summary>
        /// Holds whatever value is assigned; no member here derives it from LastPx and
        /// PxCompareBase, so the supplier must keep it consistent.
        /// </summary>
        double pxChangeRate;
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public double PxChangeRate
        {
            get { return pxChangeRate; }
            set
            {
                if (pxChangeRate != value)
                {
                    pxChangeRate = value;
                    OnPropertyChanged("PxChangeRate");
                }
            }
        }
        /// <summary>
        /// LastPx notifies on every set, even at an unchanged price, so each incoming tick pushes a
        /// refresh to bound views.
        /// </summary>
        double lastPx;
        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPx
        {
            get { return lastPx; }
            set
            {
                lastPx = value;
                OnPropertyChanged("LastPx");
            }
        }
        /// <summary>
        /// BuyPx and SalePx both notify on every set. They are not synced with the first entries of
        /// BidGrd and OfferGrp.
        /// </summary>
        double buyPx;
        /// <summary>
        /// 买价
        /// </summary>
        public double BuyPx
        {
            get { return buyPx; }
            set { buyPx = value; OnPropertyChanged("BuyPx"); }
        }
        double salePx;
        /// <summary>
        /// 卖价
        /// </summary>
        public double SalePx
        {
            get { return salePx; }
            set { salePx = value; OnPropertyChanged("SalePx"); }
        }
        /// <summary>
        /// LastAmount is a double and is gated on change, unlike the unsigned DeltaBusinessAmount.
        /// </summary>
        double lastAmount;

        /// <summary>
        /// 成交量 
        /// </summary>
        public double LastAmount { get { return lastAmount; } set { if (lastAmount != value) { lastAmount = value; OnPropertyChanged("LastAmount"); } } }
        /// <summary>
        /// Speed is change-gated and taken as supplied; no calculation happens here.
        /// </summary>
        double speed;
        /// <summary>
        /// 涨速
        /// </summary>
        public double Speed
        {
            get { return speed; }
            set
            {
                if (speed != value)
                {
                    speed = value;
                    OnPropertyChanged("Speed");
                }
            }
        }
        /// <summary>
        /// BuyAmount and SaleAmount are doubles that notify only on change.
        /// </summary>
        double buyAmount;
        /// <summary>
        /// 买量
        /// </summary>
        public double BuyAmount
        {
            get { return buyAmount; }
            set
            {
                if (buyAmount != value)
                {
                    buyAmount = value;
                    OnPropertyChanged("BuyAmount");
                }
            }
        }
        double saleAmount;
        /// <summary>
        /// 卖量
        /// </summary>
        public double SaleAmount
        {
            get { return saleAmount; }
            set
            {
                if (saleAmount != value)
                {
                    saleAmount = value;
                    OnPropertyChanged("SaleAmount");
                }
            }
        }
        /// <summary>
        /// PxChange is stored as given and not computed from LastPx minus PxCompareBase.
        /// </summary>
        double pxChange;

        public double PxChange
        {
            get { return pxChange; }
            set
            {
                if (pxChange != value)
                {
                    pxChange = value;
                    OnPropertyChanged("PxChange");
                }
            }
        }
        /// <summary>
        /// Backing field for BusinessAmount; the 1 suffix keeps it apart from businessAmount, which
        /// backs DeltaBusinessAmount.
        /// </summary>
        double businessAmount1;

        public double BusinessAmount
        {
            get { return businessAmount1; }
            set
            {
                if (businessAmount1 != value)
                {
                    businessAmount1 = value;
                    OnPropertyChanged("BusinessAmount");
                }
            }
        }
        /// <summary>
        /// Backing field for BusinessBalance, separate from businessBalance, which backs
        /// DeltaBusinessScale.
        /// </summary>
        double businessBalance1;
        public double BusinessBalance
        {
            get { return businessBalance1; }
            set
            {
                if (businessBalance1 != value)
                {
                    businessBalance1 = value;
                    OnPropertyChanged("BusinessBalance");
                }
            }
        }
        /// <summary>
        /// Backs HoldAmount. DeltaHoldAmount, AmountDelta and OpenInterest are separate fields, and
        /// setting HoldAmount updates none of them.
        /// </summary>
        long sHoldAmount;

        /// <summary>
        ///  持仓量
        /// </summary>
        public long HoldAmount
        {
            get { return sHoldAmount; }
            set
            {
                if (sHoldAmount != value)
                {
                    sHoldAmount = value;
                    OnPropertyChanged("HoldAmount");
                }
            }
        }
        /// <summary>
        /// WHouseBad is change-gated; no other member reads it.
        /// </summary>
        double wHouseBad;
        public double WHouseBad
        {
            get { return wHouseBad; }
            set { if (wHouseBad != value) { wHouseBad = value; OnPropertyChanged("WHouseBad"); } }
        }
        /// <summary>
        /// Previous settlement price. Its setter can also overwrite PxCompareBase, so it is the one
        /// setter here with a side effect on another field.
        /// </summary>
        double prevSettlement;
        /// <summary>
        /// 昨结算价
        /// </summary>
        public double PrevSettlement
        {
            get { return prevSettlement; }
            set
            {
                if (prevSettlement != value)
                {
                    prevSettlement = value;
                    // For any ProductType other than '6', including the default '\0', the new
                    // settlement becomes the comparison base. For example, with ProductType unset,
                    // setting PrevSettlement to 3.5 makes PxCompareBase 3.5 and raises
                    // PropertyChanged for PxCompareBase before PrevSettlement. Because the whole
                    // block sits inside the change check, assigning an unchanged 3.5 after
                    // ProductType changes does not refresh PxCompareBase.
                    if (ProductType != '6') PxCompareBase = value;
                    OnPropertyChanged("PrevSettlement");
                }
            }
        }
        /// <summary>
        /// Premium and PrecFunds are stored and notified as given; no margin or premium calculation
        /// takes place in this class.
        /// </summary>
        double premium;
        /// <summary>
        /// 权利金
        /// </summary>
        public double Premium
        {
            get { return premium; }
            set
            {
                if (premium != value)
                {
                    premium = value;
                    OnPropertyChanged("Premium");
                }
            }
        }
        double precFunds;
        /// <summary>
        /// 保证金
        /// </summary>
        public double PrecFunds
        {
            get { return precFunds; }
            set
            {
                if (precFunds != value)
                {
                    precFunds = value;
                    OnPropertyChanged("PrecFunds");
                }
            }
        }
        /// <summary>
        /// TurnoverRatio is not derived from BusinessAmount and CirculationAmount here.
        /// </summary>
        double turnoverRatio;
        /// <summary>
        /// 换手率
        /// </summary>
        public double TurnoverRatio
        {
            get { return turnoverRatio; }
            set
            {
                if (turnoverRatio != value)
                {
                    turnoverRatio = value;
                    OnPropertyChanged("TurnoverRatio");
                }
            }
        }
        /// <summary>
        /// OpenPx, HighPx and LowPx are independent change-gated setters; nothing enforces that
        /// LowPx is at or below HighPx.
        /// </summary>
        double openPx;
        /// <summary>
        /// 开盘价
        /// </summary>
        public double OpenPx
        {
            get { return openPx; }
            set
            {
                if (openPx != value)
                {
                    openPx = value;
                    OnPropertyChanged("OpenPx");
                }
            }
        }
        double highPx;
        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPx
        {
            get { return highPx; }
            set
            {
                if (highPx != value)
                {
                    highPx = value;
                    OnPropertyChanged("HighPx");
                }
            }
        }
        double lowPx;
        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPx
        {
            get { return lowPx; }
            set
            {
                if (lowPx != value)
                {
                    lowPx = value;
                    OnPropertyChanged("LowPx");
                }
            }
        }
        /// <summary>
        /// Previous close price. Its setter mirrors PrevSettlement: it updates PxCompareBase only
        /// when ProductType is '6'.
        /// </summary>
        double preClosePx;
        /// <summary>
        /// 昨收价
        /// </summary>
        public double PreClosePx
        {
            get { return preClosePx; }
            set
            {
                if (preClosePx != value)
                {
                    preClosePx = value;

                    // ProductType must already be '6' when this runs. If PreClosePx is set first
                    // and ProductType after, PxCompareBase keeps its old value until one of the
                    // two prices changes again.
                    if (ProductType == '6') PxCompareBase = value;
                    OnPropertyChanged("PreClosePx");
                }
            }
        }
        /// <summary>
        /// PeRate and VolRatio are change-gated values taken as supplied.
        /// </summary>
        double peRate;
        /// <summary>
        /// 市盈率
        /// </summary>
        public double PeRate
        {
            get { return peRate; }
            set
            {
                if (peRate != value)
                {
                    peRate = value;
                    OnPropertyChanged("PeRate");
                }
            }
        }
        double volRatio;
        /// <summary>
        /// 量比
        /// </summary>
        public double VolRatio
        {
            get { return volRatio; }
            set
            {
                if (volRatio != value)
                {
                    volRatio = value;
                    OnPropertyChanged("VolRatio");
                }
            }
        }
        /// <summary>
        /// The comment calls it an arrow, but it is a free string; the class does not set it from
        /// LastPx or OpenPx.
        /// </summary>
        string lastAndOpenPx;
        /// <summary>
        ///  涨跌箭头
        /// </summary>
        public string LastAndOpenPx
        {
            get { return lastAndOpenPx; }
            set
            {
                if (lastAndOpenPx != value)
                {
                    lastAndOpenPx = value;
                    OnPropertyChanged("LastAndOpenPx");
                }
            }
        }
        /// <summary>
        /// ExchangeType notifies on change, whereas MicAbbr below raises nothing.
        /// </summary>
        string exchangeType;
        public string ExchangeType
        {
            get { return exchangeType; }
            set
            {
                if (exchangeType != value)
                {
                    exchangeType = value;
                    OnPropertyChanged("ExchangeType");
                }
            }
        }
        string micAbbr;
        public string MicAbbr
        {
            get { return micAbbr; }
            set { micAbbr = value; }
        }
        /// <summary>
        /// FinanceName is change-gated and independent of CodeName.
        /// </summary>
        private string financename;
        /// <summary>
        /// 证券名称
        /// </summary>
        public string FinanceName
        {
            get { return financename; }
            set
            {
                if (financename != value)
                {
                    financename = value;
                    OnPropertyChanged("FinanceName");
                }
            }
        }
        /// <summary>
        /// Stored in a byte, so it can only hold 0 to 255; it raises no notification.
        /// </summary>
        private byte hqLevel;
        /// <summary>
        /// 行情等级
        /// </summary>
        public byte HqLevel
        {
            get { return hqLevel; }
            set { hqLevel = value; }
        }
        /// <summary>
        /// HqTypeCode is change-gated; the class does not interpret its value.
        /// </summary>
        private string hqTypecode;
        /// <summary>
        /// 标的证券类型
        /// </summary>
        public string HqTypeCode
        {
            get { return hqTypecode; }
            set
            {
                if (hqTypecode != value)
                {
                    hqTypecode = value;
                    OnPropertyChanged("HqTypeCode");
                }
            }
        }
        /// <summary>
        /// TradeStatus raises no PropertyChanged, so a bound view will not update when only this
        /// value changes.
        /// </summary>
        private string tradeStatus;
        /// <summary>
        /// 交易阶段
        /// </summary>
        public string TradeStatus
        {
            get { return tradeStatus; }
            set { tradeStatus = value; }
        }
        /// <summary>
        /// ClosePx, AvgPx and WavgPx are separate change-gated setters; none is computed here.
        /// </summary>
        private double closePx;
        /// <summary>
        /// 收盘价(当前)
        /// </summary>
        public double ClosePx
        {
            get { return closePx; }
            set
            {
                if (closePx != value)
                {
                    closePx = value;
                    OnPropertyChanged("ClosePx");
                }
            }
        }
        private double avgPx;
        /// <summary>
        /// 均价
        /// </summary>
        public double AvgPx
        {
            get { return avgPx; }
            set
            {
                if (avgPx != value)
                {
                    avgPx = value;
                    OnPropertyChanged("AvgPx");
                }
            }
        }
        private double wavgPx;
        /// <summary>
        /// 五档加权均价
        /// </summary>
        public double WavgPx
        {
            get { return wavgPx; }
            set
            {
                if (wavgPx != value)
                {
                    wavgPx = value;
                    OnPropertyChanged("WavgPx");
                }
            }
        }
        /// <summary>
        /// BusinessCount is uint with no notification.
        /// </summary>
        uint businessCount;
        /// <summary>
        /// 成交笔数(累计)
        /// </summary>
        public uint BusinessCount
        {
            get { return businessCount; }
            set { businessCount = value; }
        }
        /// <summary>
        /// UpPx and DownPx are change-gated. LastPx and the other prices are not checked or clamped
        /// against them.
        /// </summary>
        double upPx;
        public double UpPx
        {
            get { return upPx; }
            set
            {
                if (upPx != value)
                {
                    upPx = value;
                    OnPropertyChanged("UpPx");
                }
            }
        }
        double downPx;
        public double DownPx
        {
            get { return downPx; }
            set
            {
                if (downPx != value)
                {
                    downPx = value;
                    OnPropertyChanged("DownPx");
                }
            }
        }
        /// <summary>
        /// EntrustRate is stored as supplied and not computed from the bid and offer totals.
        /// </summary>
        double entrustRate;
        /// <summary>
        ///买卖盘差率
        /// </summary>
        public double EntrustRate
        {
            get
            {
                return entrustRate;
            }
            set
            {
                if (entrustRate != value)
                {
                    entrustRate = value;
                    OnPropertyChanged("EntrustRate");
                }
            }
        }
        /// <summary>
        /// TradeSection raises no notification, and neither do the long values MarketValue and
        /// CirculationValue after it.
        /// </summary>
        int tradeSection;
        /// <summary>
        /// 当前交易时段
        /// </summary>
        public int TradeSection
        {
            get { return tradeSection; }
            set { tradeSection = value; }
        }
        long marketValue;
        /// <summary>
        /// 总市值
        /// </summary>
        public long MarketValue
        {
            get { return marketValue; }
            set { marketValue = value; }
        }
        long circulationValue;
        /// <summary>
        /// 流涌株
        /// </summary>
        public long CirculationValue
        {
            get { return circulationValue; }
            set { circulationValue = value; }
        }
        /// <summary>
        /// PrevAmount and AmountDelta are plain longs, and AmountDelta is not computed as
        /// HoldAmount minus PrevAmount.
        /// </summary>
        long prevAmount;
        /// <summary>
        /// 昨持仓量
        /// </summary>
        public long PrevAmount
        {
            get { return prevAmount; }
            set { prevAmount = value; }
        }
        long amountDelta;
        /// <summary>
        /// 持仓量变化
        /// </summary>
        public long AmountDelta
        {
            get { return amountDelta; }
            set { amountDelta = value; }
        }
        /// <summary>
        /// Settlement is the current settlement. Unlike PrevSettlement, changing it never touches
        /// PxCompareBase.
        /// </summary>
        double settlement;

        public double Settlement
        {
            get { return settlement; }
            set
            {
                if (settlement != value)
                {
                    settlement = value;
                    OnPropertyChanged("Settlement");
                }
            }
        }
        /// <summary>
        /// PriceStep is change-gated and independent of TickSize; no price here is rounded to it.
        /// </summary>
        double priceStep;
        /// <summary>
        /// 最小变动价位
        /// </summary>
        public double PriceStep
        {
            get { return priceStep; }
            set
            {
                if (priceStep != value)
                {
                    priceStep = value;
                    OnPropertyChanged("PriceStep");
                }
            }
        }
        /// <summary>
        /// Digits is change-gated, but nothing in the class rounds or formats prices with it.
        /// </summary>
        int digits;

        /// <summary>
        /// 小数位数
        /// </summary>
        public int Digits
        {
            get { return digits; }
            set
            {
                if (digits != value)
                {
                    digits = value;
                    OnPropertyChanged("Digits");
                }
            }
        }
        /// <summary>
        /// WeaveType and DynPbRate are plain values with no notification or range check.
        /// </summary>
        char weaveType;

        /// <summary>
        /// 交收标识
        /// </summary>
        public char WeaveType
        {
            get { return weaveType; }
            set { weaveType = value; }
        }
        int dynPbRate;

        /// <summary>
        /// 动态价格带百分比                         
        /// </summary>
        public int DynPbRate
        {
            get { return dynPbRate; }
            set { dynPbRate = value; }
        }
        /// <summary>
        /// The backing field keeps the raw value assigned; only the getter substitutes a fallback.
        /// </summary>
        int sharesPerHand;

        /// <summary>
        /// 每手单位数量
        /// </summary>
        public int SharesPerHand
        {
            get
            {
                // Any value of zero or below reads back as 1, so callers can divide by
                // SharesPerHand without a zero check. For example, set 100 and get 100; set 0 or
                // -5 and get 1. The constructor also starts the field at 1.
                if (sharesPerHand <= 0) return 1;
                return sharesPerHand;
            }
            set { sharesPerHand = value; }
        }
        /// <summary>
        /// ContractUnit has no such guard and reads 0 until assigned.
        /// </summary>
        double contractUnit;
        /// <summary>
        /// 合约单位
        /// </summary>
        public double ContractUnit
        {
            get { return contractUnit; }
            set { contractUnit = value; }
        }
        /// <summary>
        /// ExerciseType is a plain string with no notification.
        /// </summary>
        string exerciseType;
        /// <summary>
        /// 行权类型
        /// </summary>
        public string ExerciseType
        {
            get { return exerciseType; }
            set { exerciseType = value; }
        }
        /// <summary>
        /// TotalOfferqty, TotalBidqty, TotalOfferTurnover and TotalBidTurnover are plain longs with
        /// no notification; nothing here derives EntrustDiff or EntrustRate from them.
        /// </summary>
        long totalOfferqty;
        /// <summary>
        /// 委卖笔数
        /// </summary>
        public long TotalOfferqty
        {
            get { return totalOfferqty; }
            set { totalOfferqty = value; }
        }
        long totalBidqty;
        /// <summary>
        /// 委买笔数
        /// </summary>
        public long TotalBidqty
        {
            get { return totalBidqty; }
            set { totalBidqty = value; }
        }
        long totalOfferTurnover;
        /// <summary>
        /// 委卖量
        /// </summary>
        public long TotalOfferTurnover
        {
            get { return totalOfferTurnover; }
            set { totalOfferTurnover = value; }
        }
        long totalBidTurnover;
        /// <summary>
        /// 委买量
        /// </summary>
        public long TotalBidTurnover
        {
            get { return totalBidTurnover; }
            set { totalBidTurnover = value; }
        }
        /// <summary>
        /// SubType is uint with no notification.
        /// </summary>
        uint subType;
        /// <summary>
        /// 行情子类型--101
        /// </summary>
        public uint SubType
        {
            get { return subType; }
            set { subType = value; }
        }
        /// <summary>
        /// PreDelta and CurrDelta are plain and raise nothing. They are separate from the
        /// change-gated Delta further down, and setting one does not update the others.
        /// </summary>
        double preDelta;
        /// <summary>
        /// 昨日Delta
        /// </summary>
        public double PreDelta
        {
            get { return preDelta; }
            set { preDelta = value; }
        }
        double currDelta;
        /// <summary>
        /// 今日Delta
        /// </summary>
        public double CurrDelta
        {
            get { return currDelta; }
            set { currDelta = value; }
        }

        //快照指标

        private int updateTime;
        /// <summary>
        /// 行情生成时间HHmmss
        /// </summary>
        public int UpdateTime
        {
            // Stored as an int, so a leading zero is lost: 09:30:15 is held as 93015 and 14:05:00
            // as 140500. Code that splits it into hours, minutes and seconds must use division and
            // modulo rather than fixed character positions.
            get { return updateTime; }
            set { updateTime = value; }
        }
        /// <summary>
        /// OpenRestriction, QuoteType, OpenInterest and PreOpenInterest raise no notification.
        /// </summary>
        private string openRestriction;
        public string OpenRestriction
        {
            get { return openRestriction; }
            set { openRestriction = value; }
        }
        private char quoteType;
        /// <summary>
        /// 品种状态
        /// </summary>
        public char QuoteType
        {
            get { return quoteType; }
            set { quoteType = value; }
        }
        /// <summary>
        /// An int, separate from the long HoldAmount; setting either leaves the other unchanged.
        /// </summary>
        private int openInterest;
        /// <summary>
        /// 当前持仓量
        /// </summary>
        public int OpenInterest
        {
            get { return openInterest; }
            set { openInterest = value; }
        }
        private int preOpenInterest;
        /// <summary>
        /// 昨日持仓
        /// </summary>
        public int PreOpenInterest
        {
            get { return preOpenInterest; }
            set { preOpenInterest = value; }
        }
        /// <summary>
        /// ChangeDirection is a double with no notification, and it is not derived from PxChange.
        /// </summary>
        private double changeDirection;

        /// <summary>
        /// 涨跌方向
        /// </summary>
        public double ChangeDirection
        {
            get { return changeDirection; }
            set { changeDirection = value; }
        }
        /// <summary>
        /// The four order-size limits are independent ints; nothing checks that each minimum is at
        /// or below its maximum or that any is positive.
        /// </summary>
        private int maxMarketAmount;
        /// <summary>
        /// 市价委托量上限
        /// </summary>
        public int MaxMarketAmount
        {
            get { return maxMarketAmount; }
            set { maxMarketAmount = value; }
        }
        private int maxLimitedAmount;
        /// <summary>
        /// 限价委托量上限
        /// </summary>
        public int MaxLimitedAmount
        {
            get { return maxLimitedAmount; }
            set { maxLimitedAmount = value; }
        }
        private int minMarketAmount;
        /// <summary>
        /// 市价委托量下限
        /// </summary>
        public int MinMarketAmount
        {
            get { return minMarketAmount; }
            set { minMarketAmount = value; }
        }
        private int minLimitedAmount;
        /// <summary>
        /// 限价委托量下限
        /// </summary>
        public int MinLimitedAmount
        {
            get { return minLimitedAmount; }
            set { minLimitedAmount = value; }
        }
        /// <summary>
        /// Starts at '3' from the constructor. It notifies on change, so views that depend on the
        /// order kind refresh when it switches.
        /// </summary>
        private char entrustKp;
        /// <summary>
        /// 委托类型 3:普通 4:期权 5:期权组合
        /// </summary>
        public char EntrustKp
        {
            get { return entrustKp; }
            set
            {
                if (entrustKp != value)
                {
                    entrustKp = value;
                    OnPropertyChanged("EntrustKp");
                }
            }
        }
        /// <summary>
        /// Starts at '4' from the constructor and notifies only on change. The class does not check
        /// it against the listed codes.
        /// </summary>
        private char combTye;
        /// <summary>
        /// 组合策略类型0D 跨品种套利
        ///0E 跨期套利
        ///0F  备兑组合
        ///0G 备兑组合
        ///0H 牛市价差套利
        ///0I 熊市价差套利
        ///0J 蝶式套利
        ///0K 日历价差套利
        ///0L 垂直价差套利
        ///0M 领口策略
        ///0N 底骑策略
        ///0O 转换策略
        ///0P 反向转换策略 
        /// </summary>
        public char CombTye
        {
            get { return combTye; }
            set
            {
                if (combTye != value)
                {
                    combTye = value;
                    OnPropertyChanged("CombTye");
                }
            }
        }
        /// <summary>
        /// The constructor does not create LeftLst or RigthLst, so both stay null until assigned.
        /// The setter stores the given list reference, so later changes to that list are visible
        /// through the property.
        /// </summary>
        private List<ReqEntrustField> leftLst;
        /// <summary>
        /// 左边信息
        /// </summary>
        public List<ReqEntrustField> LeftLst
        {
            get { return leftLst; }
            set { leftLst = value; }
        }
        private List<ReqEntrustField> rigthLst;
        /// <summary>
        /// 右边信息
        /// </summary>
        public List<ReqEntrustField> RigthLst
        {
            get { return rigthLst; }
            set { rigthLst = value; }
        }
        /// <summary>
        /// CombCodeId, SpOrArb, Hedge, AllowLoss and ReportFlag are plain values with no
        /// notification or validation.
        /// </summary>
        private string combcodeid;
        /// <summary>
        /// 期权组合代码
        /// </summary>
        public string CombCodeId
        {
            get { return combcodeid; }
            set { combcodeid = value; }
        }
        private string spOrArb;
        /// <summary>
        /// 期权套利类型
        /// </summary>
        public string SpOrArb
        {
            get { return spOrArb; }
            set { spOrArb = value; }
        }
        private char hedge;
        /// <summary>
        /// 是否套保
        ///0:非套保 1:买入 2:卖出
        /// </summary>
        public char Hedge
        {
            get { return hedge; }
            set { hedge = value; }
        }
        private string allowLoss;
        /// <summary>
        /// 是否允许亏损
        /// </summary>
        public string AllowLoss
        {
            get { return allowLoss; }
            set { allowLoss = value; }
        }
        private char reportFlag;
        /// <summary>
        /// 在报价时是否进行风控控制
        /// 1-不控制，0-控制
        /// </summary>
        public char ReportFlag
        {
            get { return reportFlag; }
            set { reportFlag = value; }
        }

        /// <summary>
        /// BusiType holds default(BusiType) until assigned and raises no notification.
        /// </summary>
        private BusiType iBusiType;
        public BusiType BusiType
        {
            get { return iBusiType; }
            set { iBusiType = value; }
        }
        /// <summary>
        /// 是否为自选
        /// </summary>
        bool selfSelected;

        /// <summary>
        /// SelfSelected notifies only on a real toggle, so a watchlist view refreshes once per
        /// change.
        /// </summary>
        public bool SelfSelected//是否自选
        {
            get { return selfSelected; }
            set
            {
                if (selfSelected != value)
                {
                    selfSelected = value;
                    OnPropertyChanged("SelfSelected");
                }
            }
        }
        /// <summary>
        /// Shared base for price comparison. It is written by the PrevSettlement and PreClosePx
        /// setters according to ProductType, and it can also be set directly; a direct value is
        /// overwritten the next time the chosen source price changes.
        /// </summary>
        double pxCompareBase;
        /// <summary>
        /// 涨跌比较的相对价格,外汇保存昨收，其它保存昨结
        /// 按照已经存在的各个地方的运用
        /// </summary>
        public double PxCompareBase
        {
            get { return pxCompareBase; }
            // Change-gated like most setters, so when PrevSettlement copies an equal value, no
            // duplicate notification for PxCompareBase is raised.
            set { if (pxCompareBase != value) { pxCompareBase = value; OnPropertyChanged("PxCompareBase"); } }
        }
        /// <summary>
        /// PriceTiggered is a change-gated flag; the class never sets it from any price.
        /// </summary>
        bool priceTiggered;

        public bool PriceTiggered
        {
            get { return priceTiggered; }
            set
            {
                if (priceTiggered != value)
                {
                    priceTiggered = value;
                    OnPropertyChanged("PriceTiggered");
                }
            }
        }
        /// <summary>
        /// Delta, Gamma, Vega, Rho, Theta, PremiumPercent, Lever, RealLever, ValueIntrinsic and
        /// ValueTime are all change-gated doubles stored as supplied; no option pricing is done
        /// here.
        /// </summary>
        double delta;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double Delta
        {
            get { return delta; }
            set
            {
                if (delta != value)
                {
                    delta = value;
                    OnPropertyChanged("Delta");
                }
            }
        }
        double gamma;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double Gamma
        {
            get { return gamma; }
            set
            {
                if (gamma != value)
                {
                    gamma = value;
                    OnPropertyChanged("Gamma");
                }
            }
        }

        double vega;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double Vega
        {
            get { return vega; }
            set
            {
                if (vega != value)
                {
                    vega = value;
                    OnPropertyChanged("Vega");
                }
            }
        }
        double rho;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double Rho
        {
            get { return rho; }
            set
            {
                if (rho != value)
                {
                    rho = value;
                    OnPropertyChanged("Rho");
                }
            }
        }
        double theta;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double Theta
        {
            get { return theta; }
            set
            {
                if (theta != value)
                {
                    theta = value;
                    OnPropertyChanged("Theta");
                }
            }
        }
        double premiumPercent;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double PremiumPercent
        {
            get { return premiumPercent; }
            set
            {
                if (premiumPercent != value)
                {
                    premiumPercent = value;
                    OnPropertyChanged("PremiumPercent");
                }
            }
        }
        double lever;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double Lever
        {
            get { return lever; }
            set
            {
                if (lever != value)
                {
                    lever = value;
                    OnPropertyChanged("Lever");
                }
            }
        }
        double realLever;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double RealLever
        {
            get { return realLever; }
            set
            {
                if (realLever != value)
                {
                    realLever = value;
                    OnPropertyChanged("RealLever");
                }
            }
        }
        double valueIntrinsic;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double ValueIntrinsic
        {
            get { return valueIntrinsic; }
            set
            {
                if (valueIntrinsic != value)
                {
                    valueIntrinsic = value;
                    OnPropertyChanged("ValueIntrinsic");
                }
            }
        }
        double valueTime;
        /// <summary>
        /// 希腊值
        /// </summary>
        public double ValueTime
        {
            get { return valueTime; }
            set
            {
                if (valueTime != value)
                {
                    valueTime = value;
                    OnPropertyChanged("ValueTime");
                }
            }
        }

        /// <summary>
        /// Fields are written directly rather than through property setters, so construction raises
        /// no PropertyChanged. Code, CodeName, the other strings and LeftLst/RigthLst remain null,
        /// and all numbers stay zero.
        /// </summary>
        public RspQryHQSnapshot()
        {
            // The depth lists start empty rather than null, so callers can add levels or iterate
            // them without a null check.
            BidGrd = new List<FiveRangeHQ>();
            OfferGrp = new List<FiveRangeHQ>();
            CodeEngName = "";
            UnderlyingCodeName = "";
            // Direct field write; even without it the getter would report 1 for the default 0.
            sharesPerHand = 1;
            entrustKp = '3';
            combTye = '4';
        }
        /// <summary>
        /// 买价
        /// </summary>
        public List<FiveRangeHQ> BidGrd;
        /// <summary>
        ///卖价
        /// </summary>
        public List<FiveRangeHQ> OfferGrp;

        /// <summary>
        /// Public field that is not initialised (so 0.0) and raises no notification. It is separate
        /// from the Greek properties above.
        /// </summary>
        public double IV;
    }
}
