/*
 * Models option positions and order command kinds for a trading plugin. OptionPositionInfo is
 * built from an RspQryHold query response and later refreshed by UpdateByHold, raising
 * PropertyChanged so bound views can update. Its PositionKey identifies a position by code, side,
 * hedge type and fund account. OrderCommandInfo is an immutable description of one order command,
 * and its flags tell which inputs the command needs: minimum amount, spring price and entrust
 * price.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.Model
{
    public class OptionPositionInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local before the null check, so a subscriber removed on
            // another thread between the check and the call cannot cause a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Members
        /// <summary>
        /// These are backing fields for the notifying properties. Auto-properties such as
        /// FundAccount, EntrustBs or CloseAmount raise no PropertyChanged when set.
        /// </summary>
        private int holdAmount;
        private int enableAmount;
        private double lastPrice;
        private double costPrice;
        private double marketValue;
        private double holdIncomeFloat;
        private double holdMargin;
        private double averagePrice;
        private char optionType;
        private double delta;
        private double gamma;
        private double rho;
        private double theta;
        private double vega;
        #endregion

        #region Properties
        public UserBase UserInfo { get; set; }

        public string FundAccount { get; set; }
        public string ExchangeType { get; set; }
        public string EntrustCode { get; set; }
        public string CodeName { get; set; }
        /// <summary>
        /// This setter and the ones below it raise PropertyChanged on every assignment, even when
        /// the value is unchanged. The Greek properties further down notify only when the value
        /// actually changes.
        /// </summary>
        public int HoldAmount
        {
            get { return holdAmount; }
            set {
                holdAmount = value;
                OnPropertyChanged("HoldAmount");
            }
        }
        public int EnableAmount
        {
            get { return enableAmount; }
            set { enableAmount = value; OnPropertyChanged("EnableAmount"); }
        }
        public double LastPrice
        {
            get { return lastPrice; }
            set { lastPrice = value; OnPropertyChanged("LastPrice"); }
        }
        public double CostPrice
        {
            get { return costPrice; }
            set { costPrice = value; OnPropertyChanged("CostPrice"); }
        }
        public double MarketValue
        {
            get { return marketValue; }
            set { marketValue = value; OnPropertyChanged("MarketValue"); }
        }
        public char EntrustBs { get; set; }
        public char HedgeType { get; set; }
        public double HoldIncomeFloat
        {
            get { return holdIncomeFloat; }
            set { holdIncomeFloat = value; OnPropertyChanged("HoldIncomeFloat"); }
        }
        public double HoldMargin
        {
            get { return holdMargin; }
            set { holdMargin = value; OnPropertyChanged("HoldMargin"); }
        }
        public double AveragePrice
        {
            get { return averagePrice; }
            set { averagePrice = value; OnPropertyChanged("AveragePrice"); }
        }
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// The hold constructor sets this to 0, and UpdateByHold does not touch it.
        /// </summary>
        public int RemainingDays { get; set; }
        public char OptionType
        {
            get { return optionType; }
            set { optionType = value; OnPropertyChanged("OptionType"); }
        }
        public double CloseAmount { get; set; }
        public char ProductType { get; set; }
        public double Delta
        {
            get { return delta; }
            set
            {
                // Exact double comparison: any different value, however small the difference,
                // raises Delta, while assigning the same value raises nothing. Because NaN != NaN
                // is true, assigning NaN always notifies. Gamma, Rho, Theta and Vega follow the
                // same rule.
                if (delta != value)
                {
                    delta = value;
                    OnPropertyChanged("Delta");
                }
            }
        }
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

        #endregion

        public OptionPositionInfo()
        {

        }
        /// <summary>
        /// Copies identity, amount and price values from the hold response. The Greeks are not
        /// mapped and stay at 0 until set, and RemainingDays starts at 0. The setters raise
        /// PropertyChanged during construction, but no handler can be attached yet.
        /// </summary>
        public OptionPositionInfo(RspQryHold hold)
        {
            UserInfo = hold.UserInfo;
            FundAccount = hold.FundAccount;
            ExchangeType = hold.ExchangeType;
            EntrustCode = hold.EntrustCode;
            CodeName = hold.CodeName;
            HoldAmount = hold.HoldAmount;
            EnableAmount = hold.EnableAmount;
            LastPrice = hold.LastPrice;
            CostPrice = hold.CostPrice;
            MarketValue = hold.MarketValue;
            EntrustBs = hold.EntrustBs;
            HedgeType = hold.Hedge;
            HoldIncomeFloat = hold.HoldIncomeFloat;
            HoldMargin = hold.HoldMargin;
            AveragePrice = hold.AveragePrice;
            UnderlyingCode = hold.UnderlyingCode;
            RemainingDays = 0;
            OptionType = hold.OptionType;
            CloseAmount = hold.CloseAmount;
            ProductType = hold.ProductType;
        }
        /// <summary>
        /// Refreshes only the nine amount, price and margin values. Code, side, hedge, account and
        /// option type are left as they were, so a PositionKey read earlier still matches this
        /// position.
        /// </summary>
        public void UpdateByHold(RspQryHold hold)
        {
            AveragePrice = hold.AveragePrice;
            CloseAmount = hold.CloseAmount;
            CostPrice = hold.CostPrice;
            EnableAmount = hold.EnableAmount;
            HoldAmount = hold.HoldAmount;
            HoldIncomeFloat = hold.HoldIncomeFloat;
            HoldMargin = hold.HoldMargin;
            LastPrice = hold.LastPrice;
            MarketValue = hold.MarketValue;
        }
        #region for Hide
        string positionKey;
        /// <summary>
        /// Built on first read from the format string returned by the call below, filled with
        /// EntrustCode, EntrustBs, HedgeType and FundAccount, where a null account becomes empty.
        /// The result is cached in positionKey and reused. Later changes to those four properties
        /// therefore do not change the key, and it is recomputed only while the cached value is
        /// null or whitespace.
        /// </summary>
        public string PositionKey
        {
            get
            {
                if (string.IsNullOrWhiteSpace(positionKey))
                    positionKey = string.Format(JBEKBJzSwq7GaXumMy.v0kT1afUiyQtSaWPFd.rEAUoxxNBE(29384),
                        EntrustCode,
                        EntrustBs,
                        HedgeType,
                        FundAccount ?? string.Empty
                        );
                return positionKey;
            }
        }
        #endregion
    }
    /// <summary>
    /// Describes one order command: its kind, display name, entrust property code, and volume and
    /// time conditions. All of these are fixed at construction because the fields are readonly.
    /// </summary>
    public class OrderCommandInfo
    {
        #region Properties
        public OrderCommandExt Kind { get { return _kind; } }
        public string Name { get { return _name; } }
        public string EntrustProp { get { return _entrustProp; } }
        public VolumeCondition VolCondition { get { return _volCondition; } }
        public TimeCondition TimeCondition { get { return _timeCondition; } }
        public bool NeedMinAmountParam
        {
            get
            {
                // True only for the Min volume condition, when the command also needs a minimum
                // amount.
                return VolCondition == VolumeCondition.Min;
            }
        }
        public bool NeedSpringPrice
        {
            get
            {
                // Example: StopLossOrder and StopProfitOrder need a spring price but, per
                // NeedEntrustPrice, no entrust price. StopLoss, LimitLossOrder and LimitProfit
                // need both.
                return EntrustProp == Prironor.DataModel.Common.EntrustProp.StopLoss
                    || EntrustProp == Prironor.DataModel.Common.EntrustProp.StopLossOrder
                    || EntrustProp == Prironor.DataModel.Common.EntrustProp.StopProfitOrder
                    || EntrustProp == Prironor.DataModel.Common.EntrustProp.LimitLossOrder
                    || EntrustProp == Prironor.DataModel.Common.EntrustProp.LimitProfit;
            }
        }
        public bool NeedEntrustPrice
        {
            get
            {
                // Strings are compared by value here. Any entrust property not equal to one of the
                // five listed constants needs an entrust price.
                return !(EntrustProp == Prironor.DataModel.Common.EntrustProp.MarketOrder
                    || EntrustProp == Prironor.DataModel.Common.EntrustProp.StopLossOrder
                    || EntrustProp == Prironor.DataModel.Common.EntrustProp.StopProfitOrder
                    || EntrustProp == Prironor.DataModel.Common.EntrustProp.FiveQuote
                    || EntrustProp == Prironor.DataModel.Common.EntrustProp.BestPrice);
            }
        }
        #endregion
        #region Members
        private readonly OrderCommandExt _kind;
        private readonly string _name;
        private readonly string _entrustProp;
        private readonly VolumeCondition _volCondition;
        private readonly TimeCondition _timeCondition;
        #endregion
        #region Constructor
        /// <summary>
        /// Stores the arguments as given, without validation. The Need flags are derived from them
        /// on every read rather than stored.
        /// </summary>
        public OrderCommandInfo(OrderCommandExt kind, string name, string entrustProp, VolumeCondition volCondition, TimeCondition timeCondition)
        {
            this._kind = kind;
            this._name = name;
            this._entrustProp = entrustProp;
            this._volCondition = volCondition;
            this._timeCondition = timeCondition;
        }
        #endregion
    }
   
}
