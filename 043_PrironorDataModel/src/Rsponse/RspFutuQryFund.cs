/*
 * Holds one futures fund query reply as a mutable bag of values: request and error fields, account
 * identifiers, and many double amounts, each a private field behind a public property. Values
 * enter only through the setters and leave through the getters, and no member derives one amount
 * from another. Some setters raise PropertyChanged through the single private OnPropertyChanged
 * helper, most of them only when the new value differs from the stored one, while the rest store
 * silently. A listener such as a data binding therefore sees updates for the notifying properties
 * only, and must reread the others or be handed a fresh object.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bindings can follow changes. Three setter shapes
    /// appear: a plain store, a guarded store that returns early on an equal value, and an
    /// unguarded store that always raises. The shape a property uses decides whether a listener
    /// learns of a change, so moving a property from one shape to another changes what observers
    /// see.
    /// </summary>
    public class RspFutuQryFund : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field that reads 0 until a setter runs, like every int and double field here;
        /// the string fields start as null.
        /// </summary>
        private int m_RequestID;

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID
        {
            get { return m_RequestID; }
            // Plain store with no notification, so a listener bound to RequestID is not told when
            // it changes.
            set { m_RequestID = value; }
        }

        /// <summary>
        /// Holds the reply's error code as the caller sets it; nothing here checks or interprets
        /// it, and 0 is just the field default unless assigned.
        /// </summary>
        private int m_ErrorNo;

        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo
        {
            get { return m_ErrorNo; }
            set { m_ErrorNo = value; }
        }

        /// <summary>
        /// Null until assigned; the getter hands back whatever reference was stored, null included.
        /// </summary>
        private string m_ErrorInfo;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get { return m_ErrorInfo; }
            set { m_ErrorInfo = value; }
        }

        private string m_OperatorNo;

        /// <summary>
        /// 操作人代码
        /// </summary>
        public string OperatorNo
        {
            get { return m_OperatorNo; }
            set { m_OperatorNo = value; }
        }

        private string m_FundAccount;

        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount
        {
            get { return m_FundAccount; }
            set { m_FundAccount = value; }
        }

        private string m_TraderId;

        /// <summary>
        /// 交易编码
        /// </summary>
        public string TraderId
        {
            get { return m_TraderId; }
            set { m_TraderId = value; }
        }

        /// <summary>
        /// The only string property that notifies; OperatorNo, FundAccount, TraderId and ErrorInfo
        /// store silently.
        /// </summary>
        private string m_MoneyType;

        /// <summary>
        /// 币种代码
        /// </summary>
        public string MoneyType
        {
            get { return m_MoneyType; }
            set
            {
                // String == compares text, not references, so assigning equal text held in another
                // string instance returns here with no event; null over null also returns, while
                // null over any non-null text raises one event.
                if (m_MoneyType == value)
                {
                    return;
                }
                m_MoneyType = value;
                // Raised after the field is written, so a handler that reads MoneyType inside the
                // callback sees the new value; swapping these two lines would hand listeners the
                // old one.
                OnPropertyChanged("MoneyType");
            }
        }

        /// <summary>
        /// Plain double store: changes to CurrentBalance reach no listener, unlike EnableBalance
        /// just below.
        /// </summary>
        private double m_CurrentBalance;

        /// <summary>
        /// 当前余额
        /// </summary>
        public double CurrentBalance
        {
            get { return m_CurrentBalance; }
            set { m_CurrentBalance = value; }
        }

        private double m_EnableBalance;

        /// <summary>
        /// 可用资金
        /// </summary>
        public double EnableBalance
        {
            get { return m_EnableBalance; }
            set
            {
                // The guard uses exact double equality. Example: with 100.0 stored, assigning
                // 100.0 returns with no event, while 100.01 stores and raises once. Because 0.0 ==
                // -0.0 is true, assigning -0.0 over 0.0 leaves the field at 0.0. Because NaN never
                // equals itself, assigning NaN over a stored NaN stores again and raises every
                // time.
                if (m_EnableBalance == value)
                {
                    return;
                }
                m_EnableBalance = value;
                // The event name is a string literal that must match the property name; renaming
                // the property without editing this string leaves bindings waiting for a name that
                // is never raised.
                OnPropertyChanged("EnableBalance");
            }
        }

        private double m_FrozenBalance;

        /// <summary>
        /// 冻结资金
        /// </summary>
        public double FrozenBalance
        {
            get { return m_FrozenBalance; }
            set { m_FrozenBalance = value; }
        }

        private double m_UnFrozenBalance;

        /// <summary>
        /// 可解冻资金
        /// </summary>
        public double UnFrozenBalance
        {
            get { return m_UnFrozenBalance; }
            set { m_UnFrozenBalance = value; }
        }

        private double m_EntrustBalance;

        /// <summary>
        /// 委托资金
        /// </summary>
        public double EntrustBalance
        {
            get { return m_EntrustBalance; }
            set { m_EntrustBalance = value; }
        }

        private double m_HoldIncome;

        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome
        {
            get { return m_HoldIncome; }
            set
            {
                // No equality guard here: every assignment raises, even a repeat. Example: setting
                // HoldIncome to 5.0 twice in a row produces two PropertyChanged events, where a
                // guarded property such as EnableBalance would produce one.
                m_HoldIncome = value;
                OnPropertyChanged("HoldIncome");
            }
        }

        private double m_HoldIncomeFloat;

        /// <summary>
        /// 持仓盯市盈亏
        /// </summary>
        public double HoldIncomeFloat
        {
            get { return m_HoldIncomeFloat; }
            set
            {
                // Same always-raise shape as HoldIncome, so a caller that rewrites HoldIncomeFloat
                // on each update notifies listeners on each update whether or not the number
                // moved.
                m_HoldIncomeFloat = value;
                OnPropertyChanged("HoldIncomeFloat");
            }
        }

        private double m_BeginEquityBalance;

        /// <summary>
        /// 期初权益
        /// </summary>
        public double BeginEquityBalance
        {
            get { return m_BeginEquityBalance; }
            set
            {
                // The field starts at 0, so assigning 0 to a fresh object returns here and raises
                // nothing; a listener that waits for a first event gets none for a zero value.
                if (m_BeginEquityBalance == value)
                {
                    return;
                }
                m_BeginEquityBalance = value;
                OnPropertyChanged("BeginEquityBalance");
            }
        }

        private double m_EquityBalance;

        /// <summary>
        /// 当前总权益
        /// </summary>
        public double EquityBalance
        {
            get { return m_EquityBalance; }
            set
            {
                if (m_EquityBalance == value)
                {
                    return;
                }
                m_EquityBalance = value;
                OnPropertyChanged("EquityBalance");
            }
        }

        private double m_DropIncome;

        /// <summary>
        /// 累计盈亏
        /// </summary>
        public double DropIncome
        {
            get { return m_DropIncome; }
            set
            {
                if (m_DropIncome == value)
                {
                    return;
                }
                m_DropIncome = value;
                OnPropertyChanged("DropIncome");
            }
        }

        private double m_DropIncomeFloat;

        /// <summary>
        /// 累计盯市盈亏
        /// </summary>
        public double DropIncomeFloat
        {
            get { return m_DropIncomeFloat; }
            set
            {
                if (m_DropIncomeFloat == value)
                {
                    return;
                }
                m_DropIncomeFloat = value;
                OnPropertyChanged("DropIncomeFloat");
            }
        }

        private double m_BusinessFare;

        /// <summary>
        /// 实时手续费
        /// </summary>
        public double BusinessFare
        {
            get { return m_BusinessFare; }
            set
            {
                if (m_BusinessFare == value)
                {
                    return;
                }
                m_BusinessFare = value;
                OnPropertyChanged("BusinessFare");
            }
        }

        private double m_HoldMargin;

        /// <summary>
        /// 保证金
        /// </summary>
        public double HoldMargin
        {
            get { return m_HoldMargin; }
            set
            {
                if (m_HoldMargin == value)
                {
                    return;
                }
                m_HoldMargin = value;
                OnPropertyChanged("HoldMargin");
            }
        }

        private double m_ClientRiskRate;

        /// <summary>
        /// 客户风险率
        /// </summary>
        public double ClientRiskRate
        {
            get { return m_ClientRiskRate; }
            set
            {
                // ClientRiskRate is stored as supplied; nothing here derives it from HoldMargin,
                // EquityBalance or any other field, so keeping it consistent with them is up to
                // whoever fills the object.
                if (m_ClientRiskRate == value)
                {
                    return;
                }
                m_ClientRiskRate = value;
                OnPropertyChanged("ClientRiskRate");
            }
        }

        /// <summary>
        /// Stored without notification, unlike HoldMargin above, so a change here alone raises
        /// nothing for observers.
        /// </summary>
        private double m_ExchHoldMargin;

        /// <summary>
        /// 交易所保证金
        /// </summary>
        public double ExchHoldMargin
        {
            get { return m_ExchHoldMargin; }
            set { m_ExchHoldMargin = value; }
        }

        private double m_ExchRiskRate;

        /// <summary>
        /// 交易所风险率
        /// </summary>
        public double ExchRiskRate
        {
            get { return m_ExchRiskRate; }
            set { m_ExchRiskRate = value; }
        }

        /// <summary>
        /// An int rather than a double like the amounts around it; plain store, no event.
        /// </summary>
        private int m_BranchNo;

        /// <summary>
        /// 银期账户分亚编码
        /// </summary>
        public int BranchNo
        {
            get { return m_BranchNo; }
            set { m_BranchNo = value; }
        }

        /// <summary>
        /// Guarded notify like the other balances; the value is taken as given, with no check
        /// against EnableBalance or against going below zero.
        /// </summary>
        private double m_FetchBalance;

        /// <summary>
        /// 可取资金
        /// </summary>
        public double FetchBalance
        {
            get { return m_FetchBalance; }
            set
            {
                if (m_FetchBalance == value)
                {
                    return;
                }
                m_FetchBalance = value;
                OnPropertyChanged("FetchBalance");
            }
        }

        private double m_PreEntrustBalance;

        /// <summary>
        /// 预委托资金
        /// </summary>
        public double PreEntrustBalance
        {
            get { return m_PreEntrustBalance; }
            set
            {
                if (m_PreEntrustBalance == value)
                {
                    return;
                }
                m_PreEntrustBalance = value;
                OnPropertyChanged("PreEntrustBalance");
            }
        }

        private double m_EntrustFare;

        /// <summary>
        /// 委托手续费
        /// </summary>
        public double EntrustFare
        {
            get { return m_EntrustFare; }
            set
            {
                if (m_EntrustFare == value)
                {
                    return;
                }
                m_EntrustFare = value;
                OnPropertyChanged("EntrustFare");
            }
        }

        private double m_InterestBalance;

        /// <summary>
        /// 交易所交割
        /// </summary>
        public double InterestBalance
        {
            get { return m_InterestBalance; }
            set { m_InterestBalance = value; }
        }

        /// <summary>
        /// OutPremium and InPremium are separate guarded fields; setting one neither reads nor
        /// changes the other, nor Premium further down.
        /// </summary>
        private double m_OutPremium;

        /// <summary>
        /// 总权利金
        /// </summary>
        public double OutPremium
        {
            get { return m_OutPremium; }
            set
            {
                if (m_OutPremium == value)
                {
                    return;
                }
                m_OutPremium = value;
                OnPropertyChanged("OutPremium");
            }
        }

        private double m_InPremium;

        /// <summary>
        /// 交易所期权费
        /// </summary>
        public double InPremium
        {
            get { return m_InPremium; }
            set
            {
                if (m_InPremium == value)
                {
                    return;
                }
                m_InPremium = value;
                OnPropertyChanged("InPremium");
            }
        }

        private double m_MarketValue;

        /// <summary>
        /// 资产价值
        /// </summary>
        public double MarketValue
        {
            get { return m_MarketValue; }
            set
            {
                if (m_MarketValue == value)
                {
                    return;
                }
                m_MarketValue = value;
                OnPropertyChanged("MarketValue");
            }
        }

        private double m_DynaMarketValue;

        /// <summary>
        /// 实时计算资产价值
        /// </summary>
        public double DynaMarketValue
        {
            get { return m_DynaMarketValue; }
            set
            {
                if (m_DynaMarketValue == value)
                {
                    return;
                }
                m_DynaMarketValue = value;
                OnPropertyChanged("DynaMarketValue");
            }
        }

        private double m_MarketBalance;

        /// <summary>
        /// 对应CTP的risk
        /// </summary>
        public double MarketBalance
        {
            get { return m_MarketBalance; }
            set
            {
                if (m_MarketBalance == value)
                {
                    return;
                }
                m_MarketBalance = value;
                OnPropertyChanged("MarketBalance");
            }
        }

        private double m_TotalIncome;

        /// <summary>
        /// 实时盈亏
        /// </summary>
        public double TotalIncome
        {
            get { return m_TotalIncome; }
            set
            {
                // TotalIncome is not computed from HoldIncome or DropIncome; whatever the caller
                // assigns is stored, and an equal value raises nothing.
                if (m_TotalIncome == value)
                {
                    return;
                }
                m_TotalIncome = value;
                OnPropertyChanged("TotalIncome");
            }
        }

        private double m_StaticBalance;

        /// <summary>
        /// 静态权益
        /// </summary>
        public double StaticBalance
        {
            get { return m_StaticBalance; }
            set
            {
                if (m_StaticBalance == value)
                {
                    return;
                }
                m_StaticBalance = value;
                OnPropertyChanged("StaticBalance");
            }
        }

        /// <summary>
        /// From here through IneHoldProfit, each of the seven properties is a plain store with no
        /// event, so changes to them reach a view only when it reads them again.
        /// </summary>
        private double m_ImpawnEnableBalance;

        /// <summary>
        /// CTP手续费
        /// </summary>
        public double ImpawnEnableBalance
        {
            get { return m_ImpawnEnableBalance; }
            set { m_ImpawnEnableBalance = value; }
        }

        private double m_InePreHoldBalance;

        /// <summary>
        /// CTP风险度
        /// </summary>
        public double InePreHoldBalance
        {
            get { return m_InePreHoldBalance; }
            set { m_InePreHoldBalance = value; }
        }

        private double m_IneBailBalance;

        /// <summary>
        /// CTP资产
        /// </summary>
        public double IneBailBalance
        {
            get { return m_IneBailBalance; }
            set { m_IneBailBalance = value; }
        }

        private double m_IneFrozenFare;

        /// <summary>
        /// CTP优惠
        /// </summary>
        public double IneFrozenFare
        {
            get { return m_IneFrozenFare; }
            set { m_IneFrozenFare = value; }
        }

        private double m_InePreFrozenFare;

        /// <summary>
        /// CTP交割
        /// </summary>
        public double InePreFrozenFare
        {
            get { return m_InePreFrozenFare; }
            set { m_InePreFrozenFare = value; }
        }

        private double m_IneDropProfit;

        /// <summary>
        /// CTP浮动盈亏
        /// </summary>
        public double IneDropProfit
        {
            get { return m_IneDropProfit; }
            set { m_IneDropProfit = value; }
        }

        private double m_IneHoldProfit;

        /// <summary>
        /// CTP平仓盈亏
        /// </summary>
        public double IneHoldProfit
        {
            get { return m_IneHoldProfit; }
            set { m_IneHoldProfit = value; }
        }

        /// <summary>
        /// Declared as double although its summary lists power-of-two flags; the class neither
        /// combines nor tests bits, so flag logic must convert the value to an integer type before
        /// using bitwise operators, after which a value of 3 would carry flags 1 and 2.
        /// </summary>
        private double m_PurQuotaSz;

        /// <summary>
        /// 深沪 1权益 2可用 4可取 8保证 16风险度 32货币余额
        /// </summary>
        public double PurQuotaSz
        {
            get { return m_PurQuotaSz; }
            set { m_PurQuotaSz = value; }
        }

        /// <summary>
        /// Same double storage and flag layout as PurQuotaSz in its own field; setting one never
        /// touches the other.
        /// </summary>
        private double m_PurQuotaSh;

        /// <summary>
        ///     上海1权益 2可用 4可取 8保证 16风险度 32货币余额
        /// </summary>
        public double PurQuotaSh
        {
            get { return m_PurQuotaSh; }
            set { m_PurQuotaSh = value; }
        }

        private double m_EnableBailBalance;

        /// <summary>
        /// The one property with no summary; plain store, no event.
        /// </summary>
        public double EnableBailBalance
        {
            get { return m_EnableBailBalance; }
            set { m_EnableBailBalance = value; }
        }

        private double m_InBalance;

        /// <summary>
        /// 账户资金余额
        /// </summary>
        public double InBalance
        {
            get { return m_InBalance; }
            set
            {
                // Guarded like the other notifying balances, so only a real change of InBalance
                // reaches listeners; OutBalance below follows the same rule independently.
                if (m_InBalance == value)
                {
                    return;
                }
                m_InBalance = value;
                OnPropertyChanged("InBalance");
            }
        }

        private double m_OutBalance;

        /// <summary>
        /// 出金金额
        /// </summary>
        public double OutBalance
        {
            get { return m_OutBalance; }
            set
            {
                if (m_OutBalance == value)
                {
                    return;
                }
                m_OutBalance = value;
                OnPropertyChanged("OutBalance");
            }
        }

        /// <summary>
        /// Plain store; BeginBalance, BeginHoldMargin and CurrEntrustMargin change silently for
        /// observers.
        /// </summary>
        private double m_BeginBalance;

        /// <summary>
        /// 划拨资金
        /// </summary>
        public double BeginBalance
        {
            get { return m_BeginBalance; }
            set { m_BeginBalance = value; }
        }

        private double m_BeginHoldMargin;

        /// <summary>
        /// 持仓占用
        /// </summary>
        public double BeginHoldMargin
        {
            get { return m_BeginHoldMargin; }
            set { m_BeginHoldMargin = value; }
        }

        private double m_CurrEntrustMargin;

        /// <summary>
        /// 委托占用
        /// </summary>
        public double CurrEntrustMargin
        {
            get { return m_CurrEntrustMargin; }
            set { m_CurrEntrustMargin = value; }
        }

        private double m_Premium;

        /// <summary>
        /// 期权权利金
        /// </summary>
        public double Premium
        {
            get { return m_Premium; }
            set
            {
                // Premium is its own guarded field; assigning it does not update OutPremium,
                // InPremium or FrozenPremium.
                if (m_Premium == value)
                {
                    return;
                }
                m_Premium = value;
                OnPropertyChanged("Premium");
            }
        }

        /// <summary>
        /// FrozenMargin, FrozenPremium and FrozenCommission are plain stores, so a bound view does
        /// not see them move.
        /// </summary>
        private double m_FrozenMargin;

        /// <summary>
        /// 预占保证金
        /// </summary>
        public double FrozenMargin
        {
            get { return m_FrozenMargin; }
            set { m_FrozenMargin = value; }
        }

        private double m_FrozenPremium;

        /// <summary>
        /// 冻结权利金
        /// </summary>
        public double FrozenPremium
        {
            get { return m_FrozenPremium; }
            set { m_FrozenPremium = value; }
        }

        private double m_FrozenCommission;

        /// <summary>
        /// 冻结手续费
        /// </summary>
        public double FrozenCommission
        {
            get { return m_FrozenCommission; }
            set { m_FrozenCommission = value; }
        }

        private double m_TotalIncomeFloat;

        /// <summary>
        /// 历史盈亏
        /// </summary>
        public double TotalIncomeFloat
        {
            get { return m_TotalIncomeFloat; }
            set
            {
                // Guarded notify; as with the other doubles, repeating the stored value raises
                // nothing.
                if (m_TotalIncomeFloat == value)
                {
                    return;
                }
                m_TotalIncomeFloat = value;
                OnPropertyChanged("TotalIncomeFloat");
            }
        }

        /// <summary>
        /// Among the impawn amounts, only FutuImpawnBalance raises PropertyChanged;
        /// OutImpawnBalance, InImpawnBalance, BeginInImpawnBalance, BeginFutuImpawnBalance and
        /// ImpawnEnableBalance store silently.
        /// </summary>
        private double m_OutImpawnBalance;

        /// <summary>
        /// 当日场内质押资金冻结
        /// </summary>
        public double OutImpawnBalance
        {
            get { return m_OutImpawnBalance; }
            set { m_OutImpawnBalance = value; }
        }

        private double m_InImpawnBalance;

        /// <summary>
        /// 当日场内质押入金增加
        /// </summary>
        public double InImpawnBalance
        {
            get { return m_InImpawnBalance; }
            set { m_InImpawnBalance = value; }
        }

        private double m_BeginInImpawnBalance;

        /// <summary>
        /// 期初场内质押
        /// </summary>
        public double BeginInImpawnBalance
        {
            get { return m_BeginInImpawnBalance; }
            set { m_BeginInImpawnBalance = value; }
        }

        private double m_FutuImpawnBalance;

        /// <summary>
        /// 期货质押资金
        /// </summary>
        public double FutuImpawnBalance
        {
            get { return m_FutuImpawnBalance; }
            set
            {
                // The only notifying impawn amount; a change here reaches listeners while the
                // begin and swap amounts beside it do not.
                if (m_FutuImpawnBalance == value)
                {
                    return;
                }
                m_FutuImpawnBalance = value;
                OnPropertyChanged("FutuImpawnBalance");
            }
        }

        private double m_BeginFutuImpawnBalance;

        /// <summary>
        /// 期初期货质押
        /// </summary>
        public double BeginFutuImpawnBalance
        {
            get { return m_BeginFutuImpawnBalance; }
            set { m_BeginFutuImpawnBalance = value; }
        }

        private double m_FuSwapBalance;

        /// <summary>
        /// 划转期货质押
        /// </summary>
        public double FuSwapBalance
        {
            // Last field of the reply; plain store with no event, like BeginFutuImpawnBalance
            // above.
            get { return m_FuSwapBalance; }
            set { m_FuSwapBalance = value; }
        }

        /// <summary>
        /// Stays null until a listener subscribes; each notification passes this object as sender
        /// and the property name as a string.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The ?. operator reads the delegate once and skips the call when nobody subscribed, so
        /// setters on an unobserved object do no event work beyond their guard. Handlers run
        /// synchronously inside the setter on the calling thread, after the field is written, so a
        /// slow handler delays the setter and a throwing one propagates out of it with the new
        /// value already stored.
        /// </summary>
        private void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }
}
