/*
 * Keeps one order record, built from either a pushed order return or an entrust response, and
 * exposes its fields as properties, some of which raise PropertyChanged. Later data is merged in
 * by three UpdateValue overloads (a withdraw reply, another order record, a trade fill) and by
 * UpdateChange. Status changes from a withdraw reply or an order push must pass IsNewStatus, a
 * table of allowed moves from each current status. That table stops a late or out-of-order message
 * from moving the record back. Each fill is stored by BusinessId, and only a fill with an unseen
 * id reaches the price calculator and the last-trade date and time. Each update method recomputes
 * the pending amount GuadanAmount as EntrustAmount - BusinessAmount - WithdrawAmount.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Order record used for display binding and merging. Only some setters notify, so a view bound
    /// to a silent property such as WithdrawAmount or FundAccount sees no change when it is
    /// written.
    /// </summary>
    public class RspQryOrder : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only by setters that call OnPropertyChanged. ExchangeType, WithdrawAmount,
        /// FundAccount, InitDate and the other plain setters assign the value without raising it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The parameter has no caller-name attribute, so every call made without an argument
        /// passes a null name. Only EntrustPrice, NewEntrustPrice and OrderCommand pass their own
        /// names.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Creates only the fill dictionary and leaves every other field at its default.
        /// EntrustStatus is then '\0', which falls to the default branch of IsNewStatus, so no
        /// status transition is accepted until a status is assigned.
        /// </summary>
        public RspQryOrder()
        {
            _businesses = new ConcurrentDictionary<string, RspQryBusiness>();
        }



        /// <summary>
        /// Builds the record from a pushed order return. info must not be null, because
        /// UserInfo.BusiType is read further down.
        /// </summary>
        public RspQryOrder(Common.UserBase info, PushOrderRtn pfor)
        {
            // The readonly fill dictionary has no initializer, so each constructor has to create
            // it. UpdateValue(RspQryBusiness) calls ContainsKey and TryAdd on it without a null
            // check.
            _businesses = new ConcurrentDictionary<string, RspQryBusiness>();
            UserInfo = info;
            EntrustNo = pfor.EntrustNo;
            ConfirmId = pfor.ConfirmId;
            // A push whose EntrustTime is 0 takes ReportTime instead, so the time is never left at
            // zero when the push carries a report time.
            EntrustTime = (pfor.EntrustTime == 0) ? pfor.ReportTime : pfor.EntrustTime;
            EntrustStatus = pfor.EntrustStatus;
            // A non-blank arbitrage code takes priority as the displayed code. ArbitCode is still
            // stored on its own at the end of the constructor.
            if (!string.IsNullOrWhiteSpace(pfor.ArbitCode))
            {
                EntrustCode = pfor.ArbitCode;
            }
            else
            {
                EntrustCode = pfor.Code;
            }

            CodeName = pfor.CodeName;
            ExchangeType = pfor.ExchangeType;
            EntrustBs = pfor.EntrustBs;
            EntrustKp = pfor.FuturesDirection;
            EntrustPrice = pfor.EntrustPrice;
            BusinessAmount = pfor.BusinessAmount;
            EntrustAmount = pfor.EntrustAmount;
            WithdrawAmount = pfor.WithdrawAmount;
            WithdrawReason = pfor.WithdrawReason;
            Hedge = pfor.HedgeType;
            WeaveType = pfor.WeaveType;
            EntrustProp = pfor.EntrustProp;
            OrderCommand = pfor.OrderCommand;
            TimeCondition = pfor.TimeCondition;
            VolumeCondition = pfor.VolumeCondition;
            ValidDate = pfor.ValidData;
            SpringPrice = pfor.SpringPrice;
            FexMinVolume = pfor.FexMinVolume;
            FundAccount = pfor.FundAccount;
            SessionNo = pfor.SessionNo;
            EntrustReference = pfor.EntrustReference;
            ForcecloseReason = pfor.ForcedropReason;
            ErrorMessage = pfor.ErrorMessage;
            // Example: 10 entrusted, 3 filled and 2 withdrawn gives 5 still pending. A push with
            // inconsistent amounts can make this zero or negative.
            GuadanAmount = pfor.EntrustAmount - pfor.BusinessAmount - pfor.WithdrawAmount;
            // The push's date is kept for every business type except BusiSecu, which replaces it
            // with the date from the user info just below.
            InitDate = pfor.InitDate;
            if (UserInfo.BusiType == Common.BusiType.BusiSecu)
            {
                InitDate = info.InitDate;
                //毫秒转换成秒
                if (EntrustTime > 999999)
                {
                    EntrustTime /= 1000;
                }
            }
            TraderId = pfor.TraderId;
            BrokerId = pfor.BrokerId;
            OperatorNo = pfor.OperatorNo;
            ProdAccount = pfor.ProdAccount;
            AccessPlatType = pfor.AccessPlatType;
            CurrDate = pfor.CurrDate;
            CombiNo = pfor.CombiNo;
            ArbitCode = pfor.ArbitCode;
        }

        /// <summary>
        /// Builds a fresh record from an entrust response. Nothing is filled or withdrawn yet, so
        /// the pending amount equals the full entrust amount. ConfirmId, SessionNo and the other
        /// push-only fields stay at their defaults, and the millisecond conversion is not applied
        /// here.
        /// </summary>
        public RspQryOrder(Common.UserBase info, RspEntrust re)
        {
            _businesses = new ConcurrentDictionary<string, RspQryBusiness>();
            UserInfo = info;
            EntrustNo = re.EntrustNo;
            EntrustTime = re.EntrustTime;
            EntrustStatus = re.EntrustStatus;
            if (!string.IsNullOrWhiteSpace(re.ArbitCode))
            {
                EntrustCode = re.ArbitCode;
            }
            else
            {
                EntrustCode = re.EntrustCode;
            }

            // Set to an empty string rather than null, because the response carries no name.
            CodeName = string.Empty;
            ExchangeType = re.ExchangeType;
            EntrustBs = re.EntrustBs;
            EntrustKp = re.EntrustKp;
            EntrustPrice = re.EntrustPrice;
            EntrustAmount = re.EntrustAmount;
            BusinessAmount = 0;
            WithdrawAmount = 0;
            Hedge = re.HedgeType;
            FundAccount = re.FundAccount;
            BrokerId = re.BrokerId;
            AccessPlatType = re.AccessPlatType;
            ProdAccount = re.ProdAccount;
            TraderId = re.TraderId;
            EntrustReference = re.EntrustReference;
            InitDate = re.InitDate;
            // Consistent with the two zero amounts above: EntrustAmount - 0 - 0.
            GuadanAmount = re.EntrustAmount;
            ArbitCode = re.ArbitCode;
        }

        /// <summary>
        /// Set once the key has been built, so Key is computed only on its first read.
        /// </summary>
        private bool _keyCreated;
        private BusinessOrderKey _key;
        /// <summary>
        /// The key is frozen on first read from FundAccount, EntrustTime, EntrustNo and InitDate.
        /// Later writes to those properties do not change it, so read it only after they are final.
        /// </summary>
        public BusinessOrderKey Key
        {
            get
            {
                if (!_keyCreated)
                {
                    _key = new BusinessOrderKey(FundAccount, EntrustTime, EntrustNo, InitDate);
                    _keyCreated = true;
                }

                return _key;
            }
        }

        /// <summary>
        /// 委托匹配使用的唯一标识
        /// </summary>
        public string MatchKey
        {
            get
            {
                // Concatenates the three parts with no separator. Example: EntrustNo 12, SessionNo
                // 3 and reference "A" give "123A". A null EntrustReference formats as an empty
                // string.
                return string.Format("{0}{1}{2}", EntrustNo, SessionNo, EntrustReference);
            }
        }

        public delegate bool EntrustPriceChangedHandle(RspQryOrder sender, EntrustPriceChangedArgs args);

        /// <summary>
        /// 用户基本信息
        /// </summary>
        private Common.UserBase _userInfo;
        /// <summary>
        /// Plain holder with no notification. The push constructor reads its BusiType and InitDate.
        /// </summary>
        public Common.UserBase UserInfo
        {
            get
            {
                return _userInfo;
            }
            set
            {
                _userInfo = value;
            }
        }

        /// <summary>
        /// 委托编号
        /// </summary>
        private int _entrustNo;
        public int EntrustNo
        {
            get
            {
                return _entrustNo;
            }
            set
            {
                // This equality guard means reassigning the same value from an update method
                // raises no event. The same pattern is used by the other guarded setters.
                if (_entrustNo == value)
                {
                    return;
                }
                _entrustNo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 委托时间
        /// </summary>
        private int _entrustTime;
        public int EntrustTime
        {
            get
            {
                return _entrustTime;
            }
            set
            {
                if (_entrustTime == value)
                {
                    return;
                }
                _entrustTime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        private char _entrustStatus;
        public char EntrustStatus
        {
            get
            {
                return _entrustStatus;
            }
            set
            {
                if (_entrustStatus == value)
                {
                    return;
                }
                _entrustStatus = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 委托证券
        /// </summary>
        private string _entrustCode;
        public string EntrustCode
        {
            get
            {
                return _entrustCode;
            }
            set
            {
                if (_entrustCode == value)
                {
                    return;
                }
                _entrustCode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 证券名称
        /// </summary>
        private string _codeName;
        public string CodeName
        {
            get
            {
                return _codeName;
            }
            set
            {
                if (_codeName == value)
                {
                    return;
                }
                _codeName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 市场代码
        /// </summary>
        private string _exchangeType;
        /// <summary>
        /// No notification and no guard, unlike most display fields.
        /// </summary>
        public string ExchangeType
        {
            get
            {
                return _exchangeType;
            }
            set
            {
                _exchangeType = value;
            }
        }

        /// <summary>
        /// 委托方向
        /// </summary>
        private char _entrustBs;
        public char EntrustBs
        {
            get
            {
                return _entrustBs;
            }
            set
            {
                if (_entrustBs == value)
                {
                    return;
                }
                _entrustBs = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 委托开平标志
        /// </summary>
        private char _entrustKp;
        public char EntrustKp
        {
            get
            {
                return _entrustKp;
            }
            set
            {
                if (_entrustKp == value)
                {
                    return;
                }
                _entrustKp = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        private double _entrustPrice;
        public double EntrustPrice
        {
            get
            {
                return _entrustPrice;
            }
            set
            {
                // Compares doubles exactly, so any difference at all, however small, counts as a
                // change and raises the event.
                if (_entrustPrice == value)
                {
                    return;
                }
                _entrustPrice = value;
                OnPropertyChanged("EntrustPrice");
            }
        }

        /// <summary>
        /// 改单价格
        /// </summary>
        private double _newEntrustPrice;
        /// <summary>
        /// Raises the event on every assignment, even when the value is unchanged, unlike
        /// EntrustPrice.
        /// </summary>
        public double NewEntrustPrice
        {
            get
            {
                return _newEntrustPrice;
            }
            set
            {
                _newEntrustPrice = value;
                OnPropertyChanged("NewEntrustPrice");
            }
        }

        /// <summary>
        /// 成交数量
        /// </summary>
        private int _businessAmount;
        public int BusinessAmount
        {
            get
            {
                return _businessAmount;
            }
            set
            {
                if (_businessAmount == value)
                {
                    return;
                }
                _businessAmount = value;
                OnPropertyChanged();
            }
        }

        private int _entrustAmount;
        /// <summary>
        /// Total ordered quantity. It is the first term of every GuadanAmount recomputation and is
        /// compared in IsOrderChange.
        /// </summary>
        public int EntrustAmount
        {
            get
            {
                return _entrustAmount;
            }
            set
            {
                if (_entrustAmount == value)
                {
                    return;
                }
                _entrustAmount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 改单数量
        /// </summary>
        private int _newEntrustAmount;
        public int NewEntrustAmount
        {
            get
            {
                return _newEntrustAmount;
            }
            set
            {
                if (_newEntrustAmount == value)
                {
                    return;
                }
                _newEntrustAmount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 挂单数量
        /// </summary>
        private int _guadanAmount;
        /// <summary>
        /// Stored rather than computed, so whoever changes EntrustAmount, BusinessAmount or
        /// WithdrawAmount must recompute it. UpdateValue(RspQryBusiness) treats zero or below as
        /// nothing pending.
        /// </summary>
        public int GuadanAmount
        {
            get
            {
                return _guadanAmount;
            }
            set
            {
                if (_guadanAmount == value)
                {
                    return;
                }
                _guadanAmount = value;
                OnPropertyChanged();
            }
        }

        //<summary>
        /// 撤单数量
        /// </summary>
        private int _withdrawAmount;
        /// <summary>
        /// Silent setter. It is written by the constructors, UpdateValue(RspWithdraw),
        /// UpdateValue(RspQryOrder) and UpdateChange, always followed by a GuadanAmount
        /// recomputation in those methods.
        /// </summary>
        public int WithdrawAmount
        {
            get
            {
                return _withdrawAmount;
            }
            set
            {
                _withdrawAmount = value;
            }
        }

        //<summary>
        /// 撤单原因
        /// 0-默认(未知的原因)
        /// 1-交易所撤单
        /// 2-系统单个撤单
        /// 3-系统批量撤单
        /// 4-会员单个撤单
        /// 5-会员批量撤单
        /// </summary>
        private int _withdrawReason;
        public int WithdrawReason
        {
            get
            {
                return _withdrawReason;
            }
            set
            {
                _withdrawReason = value;
            }
        }

        /// <summary>
        /// 委托投保
        /// </summary>
        private char _hedge;
        public char Hedge
        {
            get
            {
                return _hedge;
            }
            set
            {
                if (_hedge == value)
                {
                    return;
                }
                _hedge = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// 委托指令
        /// </summary>
        public string _cmdId;
        /// <summary>
        /// Like _cmdId above, this public field backs a property (ChildCmdId). Assigning the field
        /// directly skips PropertyChanged.
        /// </summary>
        public string _childCmdId;

        /// <summary>
        /// 所属指令
        /// </summary>
        private int _orderCommand;
        /// <summary>
        /// Guarded setter that passes its own name, unlike the no-argument calls elsewhere.
        /// </summary>
        public int OrderCommand
        {
            get
            {
                return _orderCommand;
            }
            set
            {
                if (_orderCommand != value)
                {
                    _orderCommand = value;
                    OnPropertyChanged("OrderCommand");
                }
            }
        }

        private string _errorMessage;
        /// <summary>
        /// Raises the event on every assignment. UpdateValue(RspQryOrder) overwrites it with the
        /// incoming message, including with null.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// 请求ID
        /// </summary>
        private int _requestId;
        public int RequestID
        {
            get
            {
                return _requestId;
            }
            set
            {
                _requestId = value;
            }
        }

        //<summary>
        /// 错误代码
        /// </summary>
        private int _errorNo;
        public int ErrorNo
        {
            get
            {
                return _errorNo;
            }
            set
            {
                _errorNo = value;
            }
        }

        private string _errorInfo;
        public string ErrorInfo
        {
            get
            {
                return _errorInfo;
            }
            set
            {
                _errorInfo = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 确认编码
        /// </summary>
        private string _confirmId;
        /// <summary>
        /// Overwritten by both UpdateValue(RspQryOrder) and UpdateChange, without notification.
        /// </summary>
        public string ConfirmId
        {
            get
            {
                return _confirmId;
            }
            set
            {
                _confirmId = value;
            }
        }

        /// <summary>
        /// Replaced by the calculator's return value each time a fill with a new BusinessId
        /// arrives.
        /// </summary>
        private double _businessPrice;
        /// <summary>
        /// 成交均价
        /// </summary>
        public double BusinessPrice
        {
            get
            {
                return _businessPrice;
            }
            set
            {
                _businessPrice = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 批号
        /// </summary>
        private int _batchNo;
        public int BatchNo
        {
            get
            {
                return _batchNo;
            }
            set
            {
                _batchNo = value;
            }
        }

        /// <summary>
        /// 委托类型
        /// </summary>
        private char _entrustType;
        public char EntrustType
        {
            get
            {
                return _entrustType;
            }
            set
            {
                _entrustType = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// 委托属性
        /// </summary>
        private string _entrustProp;
        public string EntrustProp
        {
            get
            {
                return _entrustProp;
            }
            set
            {
                _entrustProp = value;
            }
        }

        /// <summary>
        /// 自定义委托序号
        /// </summary>
        private string _entrustReference;
        /// <summary>
        /// Third part of MatchKey. The push constructor and the entrust constructor both set it.
        /// </summary>
        public string EntrustReference
        {
            get
            {
                return _entrustReference;
            }
            set
            {
                _entrustReference = value;
            }
        }

        /// <summary>
        /// 端到端止损委托止损单在SP文件中的交易所OrderRef
        /// </summary>
        private string _stpOrderRef;
        public string StpOrderRef
        {
            get
            {
                return _stpOrderRef;
            }
            set
            {
                _stpOrderRef = value;
            }
        }

        /// <summary>
        /// 判断委托状态是否是终态
        /// </summary>
        public bool IsFinalState
        {
            // The array is rebuilt on each read. IsNewStatus refuses every move out of these same
            // five codes, although IsOrderChange can still accept a same-status push that changes
            // amounts or prices. Once this is true, UpdateValue(RspQryBusiness) still records new
            // fills but stops changing amounts and status.
            get
            {
                char[] afterentrust_status = { '5', '6', '8', '9', 'V' };
                return afterentrust_status.Contains(EntrustStatus);
            }
        }

        /// <summary>
        /// 正在操作完成时才能获取到该值
        ///服务端生成的操作委托编号，用于委托状态回报的匹配
        /// </summary>
        private int _directNo;
        public int DirectNo
        {
            get
            {
                return _directNo;
            }
            set
            {
                _directNo = value;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="rsp"></param>
        public bool UpdateValue(RspWithdraw rsp)
        {
            // Applied only when the move is allowed. Example: entrust 10, filled 4, reply with
            // status '5' and withdraw 6 from current '2' is accepted and leaves 0 pending. A
            // refused reply leaves every field, including WithdrawAmount, untouched.
            if (IsNewStatus(EntrustStatus, rsp.EntrustStatus))
            {
                EntrustStatus = rsp.EntrustStatus;
                WithdrawAmount = rsp.WithdrawAmount;
                GuadanAmount = EntrustAmount - BusinessAmount - WithdrawAmount;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 委托日期
        /// </summary>
        private int _initDate;
        /// <summary>
        /// Part of Key and of the GetBusinesses filter, so it must match the date carried on fills.
        /// </summary>
        public int InitDate
        {
            get
            {
                return _initDate;
            }
            set
            {
                _initDate = value;
            }
        }

        /// <summary>
        /// 最后成交日期
        /// </summary>
        private int _lastBusinessDate;
        /// <summary>
        /// Together with LastBusinessTime, this holds the latest (CurrDate, BusinessTime) pair seen
        /// among fills with new ids.
        /// </summary>
        public int LastBusinessDate
        {
            get
            {
                return _lastBusinessDate;
            }
            set
            {
                _lastBusinessDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 最后成交时间
        /// </summary>
        private int _lastBusinessTime;
        public int LastBusinessTime
        {
            get
            {
                return _lastBusinessTime;
            }
            set
            {
                _lastBusinessTime = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 操作席位
        /// </summary>
        private string _operatorNo;
        public string OperatorNo
        {
            get
            {
                return _operatorNo;
            }
            set
            {
                _operatorNo = value;
            }
        }

        /// <summary>
        /// 报盘端用户代码
        /// </summary>
        private string _traderId;
        public string TraderId
        {
            get
            {
                return _traderId;
            }
            set
            {
                _traderId = value;
            }
        }

        /// <summary>
        /// 产品账户
        /// </summary>
        private string _prodAccount;
        public string ProdAccount
        {
            get
            {
                return _prodAccount;
            }
            set
            {
                _prodAccount = value;
            }
        }

        /// <summary>
        /// 会员ID
        /// </summary>
        private string _brokerId;
        public string BrokerId
        {
            get
            {
                return _brokerId;
            }
            set
            {
                _brokerId = value;
            }
        }

        /// <summary>
        /// 资金账户
        /// </summary>
        private string _fundAccount;
        /// <summary>
        /// Part of Key and of the GetBusinesses filter.
        /// </summary>
        public string FundAccount
        {
            get
            {
                return _fundAccount;
            }
            set
            {
                _fundAccount = value;
            }
        }

        /// <summary>
        /// 访问渠道类型
        /// </summary>
        private char _accessPlatType;
        public char AccessPlatType
        {
            get
            {
                return _accessPlatType;
            }
            set
            {
                _accessPlatType = value;
            }
        }

        /// <summary>
        /// 指令编号
        /// </summary>
        public string CmdId
        {
            get
            {
                return _cmdId;
            }
            set
            {
                _cmdId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 子指令编号
        /// </summary>
        public string ChildCmdId
        {
            get
            {
                return _childCmdId;
            }
            set
            {
                _childCmdId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 清算金额
        /// </summary>
        private double _businessBalance;
        public double BusinessBalance
        {
            get
            {
                return _businessBalance;
            }
            set
            {
                _businessBalance = value;
            }
        }

        /// <summary>
        /// 资产属性
        /// </summary>
        private char _assetProp;
        public char AssetProp
        {
            get
            {
                return _assetProp;
            }
            set
            {
                _assetProp = value;
            }
        }

        /// <summary>
        /// 登录时标志
        /// </summary>
        private int _sessionNo;
        /// <summary>
        /// Middle part of MatchKey. Only the push constructor sets it, so records built from an
        /// entrust response use 0 here.
        /// </summary>
        public int SessionNo
        {
            get
            {
                return _sessionNo;
            }
            set
            {
                _sessionNo = value;
            }
        }

        /// <summary>
        /// 交易所委托序号
        /// </summary>
        private int _serialNo;
        public int SerialNo
        {
            get
            {
                return _serialNo;
            }
            set
            {
                _serialNo = value;
            }
        }

        #region 基金字段

        /// <summary>
        /// 所属组合
        /// </summary>
        private string _combiNo;
        public string CombiNo
        {
            get
            {
                return _combiNo;
            }
            set
            {
                _combiNo = value;
            }
        }

        /// <summary>
        /// 持仓合约
        /// 用于平仓
        /// </summary>
        private string _positionStr;
        public string PositionStr
        {
            get
            {
                return _positionStr;
            }
            set
            {
                _positionStr = value;
            }
        }

        /// <summary>
        /// 当前交易日
        /// </summary>
        private int _currDate;
        public int CurrDate
        {
            get
            {
                return _currDate;
            }
            set
            {
                _currDate = value;
            }
        }

        /// <summary>
        /// 实际证券代码
        /// </summary>
        private string _arbitCode;
        /// <summary>
        /// Holds the arbitrage code even when EntrustCode already took its value.
        /// </summary>
        public string ArbitCode
        {
            get
            {
                return _arbitCode;
            }
            set
            {
                _arbitCode = value;
            }
        }

        /// <summary>
        /// 组合持仓合约
        /// </summary>
        private string _combPositionId;
        public string CombPositionID
        {
            get
            {
                return _combPositionId;
            }
            set
            {
                _combPositionId = value;
            }
        }

        #endregion

        /// <summary>
        /// 范围：时:分:秒
        /// </summary>
        private string _autoWithdrawTime;
        /// <summary>
        /// Normally written through AutoWithdrawTimeDt. Setting this string directly does not
        /// update AutoWithdrawTimeDt.
        /// </summary>
        public string AutoWithdrawTime
        {
            get
            {
                return _autoWithdrawTime;
            }
            set
            {
                if (_autoWithdrawTime != value)
                {
                    _autoWithdrawTime = value;
                    OnPropertyChanged();
                }
            }
        }

        private DateTime? _autoWithdrawTimeDt;
        /// <summary>
        /// 价差改单时，自动撤单时间
        /// 
        /// 改价类型为价差改单时，该字段会传入，相反为null
        /// AutoWithdrawTime为该值的字符串
        /// </summary>
        public DateTime? AutoWithdrawTimeDt
        {
            get
            {
                return _autoWithdrawTimeDt;
            }
            set
            {
                if (_autoWithdrawTimeDt != value)
                {
                    _autoWithdrawTimeDt = value;

                    // Example: a time of 14:05:09 becomes "14:05:09" with a 24-hour clock. Null
                    // becomes an empty string. The AutoWithdrawTime setter raises its own event
                    // when the text changes, and then this setter raises one more with a null
                    // name.
                    if (_autoWithdrawTimeDt != null)
                    {
                        AutoWithdrawTime = _autoWithdrawTimeDt.Value.ToString("HH:mm:ss");
                    }
                    else
                    {
                        AutoWithdrawTime = string.Empty;
                    }
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// 更新报单
        /// </summary>
        /// <param name="updateItem"></param>
        public bool UpdateValue(RspQryOrder updateItem)
        {
            // The push is applied either when IsNewStatus allows the status move, or when the
            // status is unchanged and the fill rose or the price, amount or SpringPrice differ.
            if (IsOrderChange(updateItem))
            {
                // An incoming amount of zero or less is read as a push without amounts. This
                // order's amount and price are written into the argument, which the caller will
                // see changed, and the fill is inferred as entrust minus withdrawn. Example:
                // existing amount 10 and push withdraw 4 give a fill of 6.
                if (updateItem.EntrustAmount <= 0)
                {
                    updateItem.EntrustAmount = EntrustAmount;
                    updateItem.BusinessAmount = EntrustAmount - updateItem.WithdrawAmount;
                    updateItem.EntrustPrice = EntrustPrice;
                }

                // Fields are copied as they arrive, and then the pending amount is recomputed from
                // the three new values.
                EntrustStatus = updateItem.EntrustStatus;
                BusinessAmount = updateItem.BusinessAmount;
                EntrustPrice = updateItem.EntrustPrice;
                EntrustAmount = updateItem.EntrustAmount;
                WithdrawAmount = updateItem.WithdrawAmount;
                GuadanAmount = EntrustAmount - BusinessAmount - WithdrawAmount;
                SpringPrice = updateItem.SpringPrice;
                ConfirmId = updateItem.ConfirmId;
                ErrorMessage = updateItem.ErrorMessage;

                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新已有委托
        /// </summary>
        /// <param name="updateItem"></param>
        public bool UpdateChange(RspQryOrder updateItem)
        {
            // Overwrites price, amounts, SpringPrice and ConfirmId with no status check, and keeps
            // EntrustStatus, BusinessAmount and ErrorMessage. It always returns true.
            EntrustPrice = updateItem.EntrustPrice;
            EntrustAmount = updateItem.EntrustAmount;
            WithdrawAmount = updateItem.WithdrawAmount;
            GuadanAmount = EntrustAmount - BusinessAmount - WithdrawAmount;
            SpringPrice = updateItem.SpringPrice;
            ConfirmId = updateItem.ConfirmId;
            return true;
        }

        /// <summary>
        /// 判断委托状态是否允许更新
        /// 规则：委托流程是单项的 不可逆的
        /// </summary>
        public static bool IsNewStatus(char CurrentStatus, char UpdateStatus)
        {


            // Each array lists the statuses reachable from one current status. No list contains
            // its own status, so repeating the current status always returns false, which is why
            // IsOrderChange tests equal status separately. Example: current '1' and update '0' is
            // refused. Only 'W' accepts '0'.
            char[] CanUpdateStatusIs0 = { '1', '2', '5', '6', '7', '8', '9', 'C', 'D', 'S', 'T', 'V' };
            char[] CanUpdateStatusIs1 = { '2', '5', '6', '7', '8', '9', 'C', 'D', 'S', 'T', 'V' };
            char[] CanUpdateStatusIs2 = { '3', '5', '6', '7', '8', '9', 'D', 'S', 'T' };
            char[] CanUpdateStatusIs3 = { '2', '5', '6', '8', '9', 'D', 'S', 'T' };
            char[] CanUpdateStatusIs4 = { '5', '6', '7', '8', '9', 'D', 'T' };
            char[] CanUpdateStatusIs7 = { '4', '5', '6', '8', '9', 'D', 'T' };
            char[] CanUpdateStatusIsC = { '2', '5', '6', '7', '8', '9', 'D' };
            char[] CanUpdateStatusIsD = { '3', '4', '5', '6', '7', '8', '9', 'T' };
            char[] CanUpdateStatusIsS = { '2', '5', '6', '7', '8', '9', 'C', 'D', 'T' };
            char[] CanUpdateStatusIsT = { '4', '5', '6', '7', '8', '9', 'D' };
            char[] CanUpdateStatusIsW = { '0', '1', '2', '5', '6', '7', '8', '9', 'C', 'D', 'S', 'T', 'V' };
            // Any current status not listed, including '\0' on a default-constructed record,
            // returns false.
            switch (CurrentStatus)
            {
                case '0':
                    return CanUpdateStatusIs0.Contains(UpdateStatus);
                case '1':
                    return CanUpdateStatusIs1.Contains(UpdateStatus);
                case '2':
                    return CanUpdateStatusIs2.Contains(UpdateStatus);
                case '3':
                    return CanUpdateStatusIs3.Contains(UpdateStatus);
                case '4':
                    return CanUpdateStatusIs4.Contains(UpdateStatus);
                case '7':
                    return CanUpdateStatusIs7.Contains(UpdateStatus);
                case 'C':
                    return CanUpdateStatusIsC.Contains(UpdateStatus);
                case 'D':
                    return CanUpdateStatusIsD.Contains(UpdateStatus);
                case 'S':
                    return CanUpdateStatusIsS.Contains(UpdateStatus);
                case 'T':
                    return CanUpdateStatusIsT.Contains(UpdateStatus);
                case 'W':
                    return CanUpdateStatusIsW.Contains(UpdateStatus);
                // These are the same codes that IsFinalState treats as final.
                case '5':
                case '6':
                case '8':
                case '9':
                case 'V':
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 是否改单
        /// </summary>
        public bool IsOrderChange(RspQryOrder rspOrder)
        {
            // Example: current '7' with 3 filled accepts a '7' push with 5 filled. A '7' push with
            // 2 filled and the same price, amount and SpringPrice is refused, so a lower fill
            // never wins on its own.
            if (IsNewStatus(this.EntrustStatus, rspOrder.EntrustStatus))
            {
                return true;
            }
            return (EntrustStatus == rspOrder.EntrustStatus && (BusinessAmount < rspOrder.BusinessAmount || EntrustPrice != rspOrder.EntrustPrice || EntrustAmount != rspOrder.EntrustAmount || SpringPrice != rspOrder.SpringPrice));
        }

        /// <summary>
        /// Fills keyed by BusinessId. A repeated id is not added again.
        /// </summary>
        readonly ConcurrentDictionary<string, RspQryBusiness> _businesses;

        /// <summary>
        /// Created on the first new fill, from the EntrustCode at that moment. The instance is then
        /// kept, so a later change to EntrustCode does not switch calculators.
        /// </summary>
        private IBusinessPriceCal _businessPriceCal;

        /// <summary>
        /// 更新成交
        /// </summary>
        /// <param name="tradeItem"></param>
        public bool UpdateValue(RspQryBusiness tradeItem)
        {
            // A repeated BusinessId skips the price and last-trade updates, but still reaches the
            // cumulative amount check below.
            if (!_businesses.ContainsKey(tradeItem.BusinessId))
            {
                if (_businessPriceCal == null)
                {
                    _businessPriceCal = BusinessPriceCalFactory.CreateInstance(EntrustCode);
                }
                // The calculator is handed each new fill once, in arrival order, and its result
                // replaces BusinessPrice.
                BusinessPrice = _businessPriceCal.Calculate(tradeItem);

                _businesses.TryAdd(tradeItem.BusinessId, tradeItem);
                // A later date replaces both the date and the time. On the same date, only a later
                // time replaces the time. An earlier date changes nothing.
                if (tradeItem.CurrDate > LastBusinessDate)
                {
                    LastBusinessDate = tradeItem.CurrDate;
                    LastBusinessTime = tradeItem.BusinessTime;
                }
                else if (tradeItem.CurrDate == LastBusinessDate && tradeItem.BusinessTime > LastBusinessTime)
                {
                    LastBusinessTime = tradeItem.BusinessTime;
                }
            }

            // A final order stops here, after its fill has already been recorded above.
            if (IsFinalState)
            {
                return false;
            }

            // BusinessAmountTot is cumulative, so only an increase is taken. Example: current 3
            // and total 5 gives 5. A total of 4 arriving after that is ignored.
            if (BusinessAmount < tradeItem.BusinessAmountTot)
            {
                BusinessAmount = tradeItem.BusinessAmountTot;
                GuadanAmount = EntrustAmount - BusinessAmount - WithdrawAmount;
                // The status is set directly, without IsNewStatus. Example with entrust 10: total
                // 10 and withdraw 0 gives '8'; total 6 and withdraw 4 gives '5'; total 6 and
                // withdraw 0 leaves 4 pending and gives '7'.
                if (GuadanAmount <= 0 && WithdrawAmount == 0)
                {
                    EntrustStatus = '8';
                }
                else if (GuadanAmount <= 0 && WithdrawAmount > 0)
                {
                    EntrustStatus = '5';
                }
                else
                {
                    EntrustStatus = '7';
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Filters the given list, not _businesses, by EntrustNo, FundAccount and InitDate, and
        /// returns a new list. A null argument throws.
        /// </summary>
        public List<RspQryBusiness> GetBusinesses(List<RspQryBusiness> businesses)
        {
            return businesses.Where(e => e.EntrustNo == EntrustNo && e.FundAccount == FundAccount && e.InitDate == InitDate).ToList();
        }

        public string GetStatusName()
        {
            // Looks up the display text for the current status code in the shared data dictionary,
            // under the entrust-status dictionary number.
            return Common.DataDictionary.GetInstance().GetDisp(Common.DataDictionary.DictNoEntrustStatus, EntrustStatus);
        }

        /// <summary>
        /// 强平原因
        /// '0			非强平单
        /// '1			风险控制(逐笔)
        /// '2			持仓超限(持仓)
        /// '3			客户申请强平
        /// '4			违规
        /// '5			其他
        /// </summary>
        private char _forcecloseReason;
        /// <summary>
        /// Copied from the push's ForcedropReason and not changed afterward.
        /// </summary>
        public char ForcecloseReason
        {
            get
            {
                return _forcecloseReason;
            }
            set
            {
                _forcecloseReason = value;
            }
        }


        /// <summary>
        /// 最小成交量
        /// </summary>
        private int _fexMinVolumeValue;
        /// <summary>
        /// Private wrapper over the backing field. FexMinVolume adds the change guard and the
        /// notification on top of it.
        /// </summary>
        private int fexMinVolume
        {
            get
            {
                return _fexMinVolumeValue;
            }
            set
            {
                _fexMinVolumeValue = value;
            }
        }

        public int FexMinVolume
        {
            get
            { return fexMinVolume; }
            set
            {
                if (fexMinVolume != value)
                {
                    fexMinVolume = value;
                    OnPropertyChanged();
                }
            }
        }

        private char _weaveType;
        public char WeaveType
        {
            get
            {
                return _weaveType;
            }
            set
            {
                _weaveType = value;
            }
        }

        /// <summary>
        /// 委托价
        /// 止损-市价
        /// </summary>
        private double _springPrice;
        /// <summary>
        /// Compared in IsOrderChange and copied by both UpdateValue(RspQryOrder) and UpdateChange.
        /// </summary>
        public double SpringPrice
        {
            get
            {
                return _springPrice;
            }
            set
            {
                if (_springPrice != value)
                {
                    _springPrice = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _underlyingCode;

        public string UnderlyingCode
        {
            get
            {
                return _underlyingCode;
            }
            set
            {
                _underlyingCode = value;
            }
        }

        private char _volumeCondition;
        /// <summary>
        /// Like TimeCondition and ValidDate, it is set only by the push constructor.
        /// </summary>
        public char VolumeCondition
        {
            get
            {
                return _volumeCondition;
            }
            set
            {
                _volumeCondition = value;
            }
        }

        private char _timeCondition;
        public char TimeCondition
        {
            get
            {
                return _timeCondition;
            }
            set
            {
                _timeCondition = value;
            }
        }

        private int _validDate;
        public int ValidDate
        {
            get
            {
                return _validDate;
            }
            set
            {
                _validDate = value;
            }
        }
    }
}
