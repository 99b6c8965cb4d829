/*
 * Holds a bindable record of one looped entrust. One group of fields describes the order request
 * and its outcome, and another serves the display of the loop. It implements
 * INotifyPropertyChanged itself rather than deriving from ObservableObject. Most setters compare
 * with the stored value and call OnPropertyChanged only on a change, while ReversePrice and
 * TriggerTimes notify on every assignment. The leg list and the combination contract are held
 * without any notification, so the UI is not told when they are replaced. The class only stores
 * values; nothing here places, cancels or counts orders.
 */
using System.Collections.Generic;

using Prironor.DataModel.UserComb;
using Prironor.DataModel.Common;
using System.ComponentModel;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 循环报撤单委托实体
    /// </summary>
    public  class LoopOrder: INotifyPropertyChanged
    {
        #region Event&Method
        /// <summary>
        /// Initialized to null explicitly. With no subscribers, OnPropertyChanged does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;
        /// <summary>
        /// 属性变化事件
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // Raises only when at least one handler is attached. Calling it without a name passes
            // null, which WPF bindings treat as all properties changed. Being virtual, it can be
            // overridden by a subclass.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region 用于构造报撤单实体
        /// <summary>
        /// 请求Id
        /// </summary>
        private int _requestID;
        /// <summary>
        /// Like most properties here, it compares with != and stays silent when given its current
        /// value. A new instance starts at 0.
        /// </summary>
        public int RequestID
        {
            get { return _requestID; }
            set
            {
                if (value != _requestID)
                {
                    this._requestID = value;
                    OnPropertyChanged("RequestID");
                }

            }
        }
        /// <summary>
        /// 指令ID
        /// </summary>
        private string _runCmdID;
        public string RunCmdID
        {
            get { return _runCmdID; }
            set
            {
                if (value != _runCmdID)
                {
                    this._runCmdID = value;
                    OnPropertyChanged("RunCmdID");
                }

            }
        }
        /// <summary>
        /// 运行方向
        /// </summary>
        private char _runDirection;
        /// <summary>
        /// RunDirection, EntrustBs and FuturesDirection are chars that hold '\0' until set. This
        /// class does not define which codes they take.
        /// </summary>
        public char RunDirection
        {
            get { return _runDirection; }
            set
            {
                if (value != _runDirection)
                {
                    this._runDirection = value;
                    OnPropertyChanged("RunDirection");
                }

            }
        }
        /// <summary>
        /// 运行次数
        /// </summary>
        private int _runTimes;
        public int RunTimes
        {
            get { return _runTimes; }
            set
            {
                if (value != _runTimes)
                {
                    this._runTimes = value;
                    OnPropertyChanged("RunTimes");
                }

            }
        }
        /// <summary>
        /// 委托编号
        /// </summary>
        private string _entrustHandle;
        /// <summary>
        /// Strings compare by value, so an equal string from another instance does not raise, while
        /// a change from null to "" does.
        /// </summary>
        public string EntrustHandle
        {
            get { return _entrustHandle; }
            set
            {
                if (value != _entrustHandle)
                {
                    this._entrustHandle = value;
                    OnPropertyChanged("EntrustHandle");
                }

            }
        }
        /// <summary>
        /// 交易所
        /// </summary>
        private string _exchangeType;
        public string ExchangeType
        {
            get { return _exchangeType; }
            set
            {
                if (value != _exchangeType)
                {
                    this._exchangeType = value;
                    OnPropertyChanged("ExchangeType");
                }

            }
        }
        /// <summary>
        /// 委托合约代码
        /// </summary>
        private string _entrustCode;
        public string EntrustCode
        {
            get { return _entrustCode; }
            set
            {
                if (value != _entrustCode)
                {
                    this._entrustCode = value;
                    OnPropertyChanged("EntrustCode");
                }

            }
        }
        /// <summary>
        /// 委托买卖方向
        /// </summary>
        private char _entrustBs;
        public char EntrustBs
        {
            get { return _entrustBs; }
            set
            {
                if (value != _entrustBs)
                {
                    this._entrustBs = value;
                    OnPropertyChanged("EntrustBs");
                }

            }
        }
        /// <summary>
        /// 委托方向
        /// </summary>
        private char _futuresDirection;
        public char FuturesDirection
        {
            get { return _futuresDirection; }
            set
            {
                if (value != _futuresDirection)
                {
                    this._futuresDirection = value;
                    OnPropertyChanged("FuturesDirection");
                }

            }
        }
        /// <summary>
        /// 委托价格
        /// </summary>
        private double _entrustPrice;
        /// <summary>
        /// EntrustPrice and EntrustAmount compare doubles with !=. A NaN assignment raises every
        /// time, and any tiny floating-point difference counts as a change.
        /// </summary>
        public double EntrustPrice
        {
            get { return _entrustPrice; }
            set
            {
                if (value != _entrustPrice)
                {
                    this._entrustPrice = value;
                    OnPropertyChanged("EntrustPrice");
                }

            }
        }
        private double _entrustAmount;
        /// <summary>
        /// Held as a double, so fractional amounts are stored without rounding.
        /// </summary>
        public double EntrustAmount
        {
            get { return _entrustAmount; }
            set
            {
                if (value != _entrustAmount)
                {
                    this._entrustAmount = value;
                    OnPropertyChanged("EntrustAmount");
                }

            }
        }
        /// <summary>
        /// 运行状态
        /// </summary>
        private CmdRunStatus _runStatus;
        /// <summary>
        /// Uses the same CmdRunStatus enum as ICmd.RunStatus, so a value can be assigned across
        /// without a cast.
        /// </summary>
        public CmdRunStatus RunStatus
        {
            get { return _runStatus; }
            set
            {
                if (value != _runStatus)
                {
                    this._runStatus = value;
                    OnPropertyChanged("RunStatus");
                }

            }
        }
        /// <summary>
        /// 委托日期
        /// </summary>
        private int _entrustDate;
        /// <summary>
        /// EntrustDate and EntrustTime start at 0, and this class neither parses nor validates
        /// them.
        /// </summary>
        public int EntrustDate
        {
            get { return _entrustDate; }
            set
            {
                if (value != _entrustDate)
                {
                    this._entrustDate = value;
                    OnPropertyChanged("EntrustDate");
                }

            }
        }
        /// <summary>
        /// 委托时间
        /// </summary>
        private int _entrustTime;
        public int EntrustTime
        {
            get { return _entrustTime; }
            set
            {
                if (value != _entrustTime)
                {
                    this._entrustTime = value;
                    OnPropertyChanged("EntrustTime");
                }

            }
        }
        /// <summary>
        /// 错误消息
        /// </summary>
        private string _errorMessage;
        /// <summary>
        /// ErrorMessage and Remark start null. A change from null to text raises a notification,
        /// and so does the reverse.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (value != _errorMessage)
                {
                    this._errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }

            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set
            {
                if (value != _remark)
                {
                    this._remark = value;
                    OnPropertyChanged("Remark");
                }

            }
        }
        #endregion

        #region 用于展示循环报撤单界面
        /// <summary>
        /// 组合编号
        /// </summary>
        private string _combiNo;
        /// <summary>
        /// Starts the display fields, which follow the same compare-then-notify pattern as the
        /// request fields above.
        /// </summary>
        public string CombiNo
        {
            get { return _combiNo; }
            set
            {
                if (value != _combiNo)
                {
                    this._combiNo = value;
                    OnPropertyChanged("CombiNo");
                }

            }
        }
        /// <summary>
        /// 系统账号
        /// </summary>
        private string _prodAccount;
        public string ProdAccount
        {
            get { return _prodAccount; }
            set
            {
                if (value != _prodAccount)
                {
                    this._prodAccount = value;
                    OnPropertyChanged("ProdAccount");
                }
            }
        }
        /// <summary>
        /// 报单交易所
        /// </summary>
        private string _traderId;
        /// <summary>
        /// Stored as a free string, and nothing here checks it against ExchangeType.
        /// </summary>
        public string TraderId
        {
            get { return _traderId; }
            set
            {
                if (value != _traderId)
                {
                    this._traderId = value;
                    OnPropertyChanged("TraderId");
                }

            }
        }
        /// <summary>
        /// 反向委托价格
        /// </summary>
        private double _reversePrice=0;
        /// <summary>
        /// Starts at 0. The setter has no equality check, so each write refreshes bindings even
        /// when the value is unchanged.
        /// </summary>
        public double ReversePrice
        {
            get { return _reversePrice; }
            set
            {
                this._reversePrice = value;
                OnPropertyChanged("ReversePrice");
            }
        }
        /// <summary>
        /// 触发次数
        /// </summary>
        private int _triggerTimes=0;

        /// <summary>
        /// Starts at 0 and also skips the equality check, so writing the same count still notifies.
        /// Nothing in this class increments it.
        /// </summary>
        public int TriggerTimes
        {
            get { return _triggerTimes; }
            set { _triggerTimes = value;
            OnPropertyChanged("TriggerTimes");
            }
        }

        /// <summary>
        /// 组合信息
        /// </summary>
        public List<CombEntrustLeg> entrustLegInfo;
        /// <summary>
        /// Backs combContract and starts null. Like the public entrustLegInfo list, it is replaced
        /// without raising PropertyChanged, so bindings to either do not refresh on assignment.
        /// </summary>
        private UserCombContractModel _combContractModel;

        /// <summary>
        /// 组合编码
        /// </summary>
        public UserCombContractModel combContract
        {
            // Returns the stored reference itself, so callers share the same model instance.
            get { return _combContractModel; }
            set { _combContractModel = value; }
        }
        #endregion
    }
}
