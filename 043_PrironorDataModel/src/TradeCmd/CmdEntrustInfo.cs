/*
 * Holds one queried strategy order as properties that tell listeners when they change. Each setter
 * compares the incoming value with the stored one, stores it only if it differs, and then calls
 * OnPropertyChanged with the property's name, which raises PropertyChanged when a handler is
 * attached. Some values live in private fields and others in public lowercase fields, and writing
 * a public field directly changes the value without any notification. No property is computed from
 * another, so the setters can be called in any order.
 */
using System.ComponentModel;

namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 查询策略委托
    /// </summary>
    public class CmdEntrustInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a handler is added, which is why OnPropertyChanged must check it before
        /// raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter passes its own property name as a string literal, so renaming a property
        /// means renaming that string too, or listeners will be told about a name that no longer
        /// exists.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // Without this check, raising the event with no subscribers would throw a
            // NullReferenceException on the first property assignment.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        string _CmdId;
        /// <summary>
        /// 策略委托号
        /// </summary>
        public string CmdId
        {
            get
            {
                return _CmdId;
            }
            set
            {
                // String != compares contents, so assigning an equal string, or null over the
                // initial null, stores nothing and raises no event, while assigning "" over null
                // does raise.
                if (value != _CmdId)
                {
                    _CmdId = value;
                    OnPropertyChanged("CmdId");
                }
            }
        }
        /// <summary>
        /// 子委托号
        /// </summary>
        public string childCmdId;
        /// <summary>
        /// Reads and writes the public field childCmdId, so code that assigns that field directly
        /// changes what this getter returns without raising PropertyChanged.
        /// </summary>
        public string ChildCmdId
        {
            get
            {
                return childCmdId;
            }
            set
            {
                if (value != childCmdId)
                {
                    childCmdId = value;
                    OnPropertyChanged("ChildCmdId");
                }
            }
        }
        int _SessionNo;
        /// <summary>
        /// 报盘会话ID
        /// </summary>
        public int SessionNo
        {
            get
            {
                return _SessionNo;
            }
            set
            {
                // A new instance starts at 0, so setting SessionNo to 0 before any other value
                // raises nothing; the same holds for every int and double property here.
                if (value != _SessionNo)
                {
                    _SessionNo = value;
                    OnPropertyChanged("SessionNo");
                }
            }
        }
        string _EntrustReference;
        /// <summary>
        /// 报盘本地ID
        /// </summary>
        public string EntrustReference
        {
            get
            {
                return _EntrustReference;
            }
            set
            {
                if (value != _EntrustReference)
                {
                    _EntrustReference = value;
                    OnPropertyChanged("EntrustReference");
                }
            }
        }
        int _EntrustNo;
        /// <summary>
        /// 委托合同号
        /// </summary>
        public int EntrustNo
        {
            get
            {
                return _EntrustNo;
            }
            set
            {
                // EntrustNo is an int compared numerically, while CmdId, ChildCmdId and ConfirmId
                // are strings; the class never fills one identifier from another.
                if (value != _EntrustNo)
                {
                    _EntrustNo = value;
                    OnPropertyChanged("EntrustNo");
                }
            }
        }
        /// <summary>
        /// 资金帐号
        /// </summary>
        public string fundAccount;
        public string FundAccount
        {
            get
            {
                return fundAccount;
            }
            set
            {
                if (value != fundAccount)
                {
                    fundAccount = value;
                    OnPropertyChanged("FundAccount");
                }
            }
        }
        string _ExchType;
        /// <summary>
        /// 交易所ID
        /// </summary>
        public string ExchType
        {
            get
            {
                return _ExchType;
            }
            set
            {
                if (value != _ExchType)
                {
                    _ExchType = value;
                    OnPropertyChanged("ExchType");
                }
            }
        }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string code;
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                if (value != code)
                {
                    code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char entrustBs;
        /// <summary>
        /// The side is stored as given, with no check on which characters are allowed; an unset
        /// record holds '\0'.
        /// </summary>
        public char EntrustBs
        {
            get
            {
                return entrustBs;
            }
            set
            {
                if (value != entrustBs)
                {
                    entrustBs = value;
                    OnPropertyChanged("EntrustBs");
                }
            }
        }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char entrustStatus;
        /// <summary>
        /// EntrustStatus is a plain char that any code can overwrite in any order, since no
        /// transition between statuses is checked here.
        /// </summary>
        public char EntrustStatus
        {
            get
            {
                return entrustStatus;
            }
            set
            {
                if (value != entrustStatus)
                {
                    entrustStatus = value;
                    OnPropertyChanged("EntrustStatus");
                }
            }
        }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double entrustPrice;
        public double EntrustPrice
        {
            get
            {
                return entrustPrice;
            }
            set
            {
                // With doubles, NaN != NaN is true, so assigning NaN raises PropertyChanged on
                // every call even when the value is already NaN.
                if (value != entrustPrice)
                {
                    entrustPrice = value;
                    OnPropertyChanged("EntrustPrice");
                }
            }
        }
        public double entrustAmount;
        /// <summary>
        /// Like the other amount properties this is a double, so fractional quantities are stored
        /// exactly as given and never rounded.
        /// </summary>
        public double EntrustAmount
        {
            get
            {
                return entrustAmount;
            }
            set
            {
                if (value != entrustAmount)
                {
                    entrustAmount = value;
                    OnPropertyChanged("EntrustAmount");
                }
            }
        }
        /// <summary>
        /// 成交数量
        /// </summary>
        public double businessAmount;
        public double BusinessAmount
        {
            get
            {
                return businessAmount;
            }
            set
            {
                if (value != businessAmount)
                {
                    businessAmount = value;
                    OnPropertyChanged("BusinessAmount");
                }
            }
        }
        /// <summary>
        /// 撤单数量
        /// </summary>
        public double withdrawAmount;
        public double WithdrawAmount
        {
            get
            {
                return withdrawAmount;
            }
            set
            {
                if (value != withdrawAmount)
                {
                    withdrawAmount = value;
                    OnPropertyChanged("WithdrawAmount");
                }
            }
        }
        string _ConfirmId;
        /// <summary>
        /// 交易所委托号
        /// </summary>
        public string ConfirmId
        {
            get
            {
                return _ConfirmId;
            }
            set
            {
                if (value != _ConfirmId)
                {
                    _ConfirmId = value;
                    OnPropertyChanged("ConfirmId");
                }
            }
        }
        /// <summary>
        /// The date is one integer in YYYYMMDD digit order, so comparing the integers compares the
        /// dates; the setter does not check that the digits form a real date.
        /// </summary>
        int _InitDate;
        /// <summary>
        /// 产生日期YYYYMMDD
        /// </summary>
        public int InitDate
        {
            get
            {
                return _InitDate;
            }
            set
            {
                if (value != _InitDate)
                {
                    _InitDate = value;
                    OnPropertyChanged("InitDate");
                }
            }
        }
        /// <summary>
        /// 委托时间(HHMMSSmmm)
        /// </summary>
        public int entrustTime;
        /// <summary>
        /// Because the time is an int, leading zeros vanish: 09:30:05.123 in HHMMSSmmm form is
        /// stored as 93005123, and the largest valid value, 235959999, fits within int range.
        /// </summary>
        public int EntrustTime
        {
            get
            {
                return entrustTime;
            }
            set
            {
                if (value != entrustTime)
                {
                    entrustTime = value;
                    OnPropertyChanged("EntrustTime");
                }
            }
        }
        string _PositionStr;
        /// <summary>
        /// 股东代码
        /// </summary>
        public string PositionStr
        {
            get
            {
                return _PositionStr;
            }
            set
            {
                if (value != _PositionStr)
                {
                    _PositionStr = value;
                    OnPropertyChanged("PositionStr");
                }
            }
        }
    }
}
