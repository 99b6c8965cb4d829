/*
 * Holds one row of imported condition-order data for a WPF view. Every condition field is kept as
 * a string, and none of them is parsed or checked here. A new row starts selected, with IsFalse
 * set to 0. Six properties (IsSelect, IsFalse, CoditionType, LastPriceEx, LastExpress,
 * TriggerTime) raise change notifications through the ObservableObject base, so bound controls
 * refresh when they change. The other fields are plain stored values, and a view bound to them
 * shows a later change only if it reads the row again.
 */
using HSUCF.WPF.Core;
using System.Windows;
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// Each notifying setter passes its property name to RaisePropertyChanged as a literal string.
    /// Renaming one of those properties without updating the string leaves bindings on it stale.
    /// </summary>
    public class ConditionImportInfo : ObservableObject
    {
        /// <summary>
        /// Rows begin selected, so a freshly built list treats every row as chosen until IsSelect
        /// is cleared.
        /// </summary>
        public ConditionImportInfo() {
            IsSelect = true;
            IsFalse = 0;
        }
        private bool _IsSelect;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return _IsSelect;
            }
            set
            {
                // Because of the equality guard, assigning the current value again raises no
                // notification; only a real change from true to false or back reaches listeners.
                if (_IsSelect != value)
                {
                    _IsSelect = value;
                    RaisePropertyChanged("IsSelect");
                }
            }
        }

        /// <summary>
        /// Stored as an int rather than a bool; the constructor sets it to 0, and nothing in this
        /// class limits which values it may take.
        /// </summary>
        private int _IsFalse;
        /// <summary>空条件      
        /// 该行是不是空条件
        /// </summary>
        public int IsFalse
        {
            get
            {
                return _IsFalse;
            }
            set
            {
                // As with IsSelect, setting the value it already holds does nothing, so listeners
                // see one notification per actual change.
                if (_IsFalse != value)
                {
                    _IsFalse = value;
                    RaisePropertyChanged("IsFalse");
                }
            }
        }


        #region 条件属性
        /// <summary>
        /// In this region, only CoditionType, LastPriceEx, LastExpress and TriggerTime notify.
        /// Setting any other field after a control has bound to it updates the stored value without
        /// telling the view.
        /// </summary>
        private string _FundAccount;
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount
        {
            get
            {
                return _FundAccount;
            }
            set
            {
                _FundAccount = value;
            }
        }

        private string _ContractCode;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string ContractCode
        {
            get
            {
                return _ContractCode;
            }
            set
            {
                _ContractCode = value;
            }
        }

        private string _EntrustBs;
        /// <summary>
        /// 买卖方向
        /// </summary>
        public string EntrustBs
        {
            get
            {
                return _EntrustBs;
            }
            set
            {
                _EntrustBs = value;
            }
        }

        private string _EntrustKp;
        /// <summary>
        /// 开平方向
        /// </summary>
        public string EntrustKp
        {
            get
            {
                return _EntrustKp;
            }
            set
            {
                _EntrustKp = value;
            }
        }

        private string _WeaveType;
        /// <summary>
        /// 套保类型
        /// </summary>
        public string WeaveType
        {
            get
            {
                return _WeaveType;
            }
            set
            {
                _WeaveType = value;
            }
        }

        /// <summary>
        /// Held as text, so the 0 and 1 codes in the summary are the strings "0" and "1"; nothing
        /// here rejects other text.
        /// </summary>
        private string _HedgeType;
        /// <summary>
        /// 投机套保 0投机 1套保
        /// </summary>
        public string HedgeType
        {
            get
            {
                return _HedgeType;
            }
            set
            {
                _HedgeType = value;
            }
        }

        /// <summary>
        /// Price and amount are kept as text exactly as supplied; any numeric conversion, and any
        /// handling of empty or malformed values, happens outside this class.
        /// </summary>
        private string _EntrustPrice;
        /// <summary>
        /// 委托价格
        /// </summary>
        public string EntrustPrice
        {
            get
            {
                return _EntrustPrice;
            }
            set
            {
                _EntrustPrice = value;
            }
        }


        /// <summary>
        /// Has no summary of its own and, like the price, stores whatever string it is given,
        /// including null.
        /// </summary>
        private string _EntrustAmount;
        public string EntrustAmount
        {
            get
            {
                return _EntrustAmount;
            }
            set
            {
                _EntrustAmount = value;
            }
        }

        private string _CoditionType;
        /// <summary>
        /// 条件类型
        /// </summary>
        public string CoditionType
        {
            get
            {
                return _CoditionType;
            }
            set
            {
                if (_CoditionType != value)
                {
                    _CoditionType = value;
                    RaisePropertyChanged("CoditionType");
                }
            }
        }

        /// <summary>
        /// LastPriceEx and LastExpress are separate notifying properties, and each raises only its
        /// own name, so a change to one does not refresh bindings on the other.
        /// </summary>
        private string _LastPriceEx;
        /// <summary>
        /// 触发值表达式
        /// </summary>
        public string LastPriceEx
        {
            get
            {
                return _LastPriceEx;
            }
            set
            {
                if (_LastPriceEx != value)
                {
                    _LastPriceEx = value;
                    RaisePropertyChanged("LastPriceEx");
                }
            }
        }

        private string _LastExpress;
        /// <summary>
        /// 触发值
        /// </summary>
        public string LastExpress
        {
            get
            {
                return _LastExpress;
            }
            set
            {
                if (_LastExpress != value)
                {
                    _LastExpress = value;
                    RaisePropertyChanged("LastExpress");
                }
            }
        }

        private string _TriggerTime;
        /// <summary>
        /// 触发时间
        /// </summary>
        public string TriggerTime
        {
            get
            {
                return _TriggerTime;
            }
            set
            {
                if (_TriggerTime != value)
                {
                    _TriggerTime = value;
                    RaisePropertyChanged("TriggerTime");
                }
            }
        }


        /// <summary>
        /// OverTick, the two add-price fields and the stop fields below are plain backing fields
        /// with no notification, so a view filled from them keeps its first values.
        /// </summary>
        private string _OverTick;
        /// <summary>
        /// 有效时间
        /// </summary>
        public string OverTick
        {
            get
            {
                return _OverTick;
            }
            set
            {
                _OverTick = value;
            }
        }

        private string _AddPriceExpress;
        /// <summary>
        /// 加价比例表达式
        /// </summary>
        public string AddPriceExpress
        {
            get
            {
                return _AddPriceExpress;
            }
            set
            {
                _AddPriceExpress = value;
            }
        }

        private string _AddPriceEx;
        /// <summary>
        /// 加价比例
        /// </summary>
        public string AddPriceEx
        {
            get
            {
                return _AddPriceEx;
            }
            set
            {
                _AddPriceEx = value;
            }
        }

        private string _StopLossType;
        /// <summary>
        /// 止损止盈类型
        /// </summary>
        public string StopLossType
        {
            get
            {
                return _StopLossType;
            }
            set
            {
                _StopLossType = value;
            }
        }

        /// <summary>
        /// The take-profit and stop-loss expressions are stored unevaluated, and this class never
        /// checks them against StopLossType.
        /// </summary>
        private string _LProfitPrice;
        /// <summary>
        /// 止盈价表达式
        /// </summary>
        public string LProfitPrice
        {
            get
            {
                return _LProfitPrice;
            }
            set
            {
                _LProfitPrice = value;
            }
        }

        private string _LLossPrice;
        /// <summary>
        /// 止损价表表达式
        /// </summary>
        public string LLossPrice
        {
            get
            {
                return _LLossPrice;
            }
            set
            {
                _LLossPrice = value;
            }
        }

        private string _TimeType;
        /// <summary>
        /// 时间类型
        /// </summary>
        public string TimeType
        {
            get
            {
                return _TimeType;
            }
            set
            {
                _TimeType = value;
            }
        }
        #endregion
    }
}
