/*
 * Defines two mutable record classes whose properties store values and return them unchanged, with
 * no validation, conversion or derived values. RspQryCombActionField raises PropertyChanged from
 * the setters of some of its properties, and only when the stored value actually changes, so bound
 * listeners can refresh. RspQryCombVolumeField has no change notification: every property just
 * stores and returns its backing field. Every field starts at its type default (null, zero or
 * '\0') until it is assigned.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 请求查询组合操作指令
    /// </summary>
    public class RspQryCombActionField : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only by the setters that check for a change, and only after the new value has
        /// been stored. The event stays null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// propertyName has no caller-name attribute, and every setter here calls this without an
        /// argument. So each event carries a null PropertyName, which binding listeners treat as
        /// every property having changed, and they refresh the whole record.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // Without this check, raising with no subscriber would throw NullReferenceException.
            // With it, a change made before anyone subscribes is simply not announced.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string _AccountID;
        /// <summary>
        /// 交易账户代码
        /// </summary>
        public string AccountID
        {
            get { return _AccountID; }
            set
            {
                // The check comes before storing, so assigning the value already held, including
                // null over null, raises no event. String inequality is an ordinal value
                // comparison, so a different string instance with the same text also raises
                // nothing.
                if (_AccountID != value)
                {
                    _AccountID = value;
                    // Called after the assignment, so a handler that reads the property already
                    // sees the new value.
                    OnPropertyChanged();
                }
            }

        }

        private string _CombOrderSysID;
        /// <summary>
        /// 组合指令系统编号
        /// </summary>
        public string CombOrderSysID
        {
            get { return _CombOrderSysID; }
            set
            {
                // Follows the same compare, store, then notify order as AccountID, so reassigning
                // an equal string stays silent.
                if (_CombOrderSysID != value)
                {
                    _CombOrderSysID = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _CombPositionID;
        /// <summary>
        /// 组合合约代码
        /// </summary>
        public string CombPositionID
        {
            get { return _CombPositionID; }
            set
            {
                if (_CombPositionID != value)
                {
                    _CombPositionID = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _ExchangeID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get { return _ExchangeID; }
            set
            {
                if (_ExchangeID != value)
                {
                    _ExchangeID = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _InstrumentID;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get { return _InstrumentID; }
            set
            {
                if (_InstrumentID != value)
                {
                    _InstrumentID = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _InstrumentID1;
        /// <summary>
        /// 合约代码1
        /// </summary>
        public string InstrumentID1
        {
            get { return _InstrumentID1; }
            // InstrumentID1 to InstrumentID4 have plain setters with no comparison or event.
            // Assigning them never notifies listeners, even when the value changes, so a view
            // bound to them is not refreshed by the assignment alone.
            set { _InstrumentID1 = value; }
        }

        private string _InstrumentID2;
        /// <summary>
        /// 合约代码2
        /// </summary>
        public string InstrumentID2
        {
            get { return _InstrumentID2; }
            set { _InstrumentID2 = value; }
        }

        private string _InstrumentID3;
        /// <summary>
        /// 合约代码3
        /// </summary>
        public string InstrumentID3
        {
            get { return _InstrumentID3; }
            set { _InstrumentID3 = value; }
        }

        private string _InstrumentID4;
        /// <summary>
        /// 合约代码4
        /// </summary>
        public string InstrumentID4
        {
            get { return _InstrumentID4; }
            set { _InstrumentID4 = value; }
        }

        private string _CombStrategyID;
        /// <summary>
        /// 组合策略代码
        /// </summary>
        public string CombStrategyID
        {
            get { return _CombStrategyID; }
            set
            {
                if (_CombStrategyID != value)
                {
                    _CombStrategyID = value;
                    OnPropertyChanged();
                }
            }
        }

        private char _Direction;
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char Direction
        {
            get { return _Direction; }
            set
            {
                // Compares char codes, so 'B' replacing 'b' counts as a change and raises the
                // event, while assigning '\0' to a never-set field does not.
                if (_Direction != value)
                {
                    _Direction = value;
                    OnPropertyChanged();
                }
            }
        }

        private char _CombDirection;
        /// <summary>
        /// 组合指令方向
        /// </summary>
        public char CombDirection
        {
            get { return _CombDirection; }
            set
            {
                if (_CombDirection != value)
                {
                    _CombDirection = value;
                    OnPropertyChanged();
                }
            }
        }

        private char _HedgeType;
        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType
        {
            get { return _HedgeType; }
            // Along with OrderVolume, SecondHedgeType, HoldMargin, RequestID, ErrorNo and
            // ErrorInfo, this setter stores silently, so only the other properties announce
            // changes.
            set { _HedgeType = value; }
        }

        private double _OrderVolume;
        /// <summary>
        /// 数量
        /// </summary>
        public double OrderVolume
        {
            get { return _OrderVolume; }
            // Stored as a double exactly as given, with no rounding or sign check, so a fractional
            // or negative quantity is kept unchanged.
            set { _OrderVolume = value; }
        }

        private char _OrderStatus;
        /// <summary>
        /// 组合指令状态
        /// </summary>
        public char OrderStatus
        {
            get { return _OrderStatus; }
            set
            {
                if (_OrderStatus != value)
                {
                    _OrderStatus = value;
                    OnPropertyChanged();
                }
            }
        }

        private char _SecondHedgeType;
        /// <summary>
        /// 合约2投机套保标志
        /// </summary>
        public char SecondHedgeType
        {
            get { return _SecondHedgeType; }
            set { _SecondHedgeType = value; }
        }

        private int _TradingDay;
        /// <summary>
        /// 交易日
        /// </summary>
        public int TradingDay
        {
            get { return _TradingDay; }
            set 
            {
                if (_TradingDay != value)
                {
                    // No format or range check is applied. The comparison is numeric, so
                    // reassigning the same number raises nothing, while any different number,
                    // including 0, raises an event.
                    _TradingDay = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _InsertDate;
        /// <summary>
        /// 报单日期
        /// </summary>
        public int InsertDate
        {
            get { return _InsertDate; }
            set
            {
                if (_InsertDate != value)
                {
                    _InsertDate = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _InsertTime;
        /// <summary>
        /// 报单时间
        /// </summary>
        public int InsertTime
        {
            get { return _InsertTime; }
            set
            {
                if (_InsertTime != value)
                {
                    _InsertTime = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _ErrorMsg;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set
            {
                // ErrorMsg notifies on change, but ErrorInfo further down does not. The two are
                // separate fields, and neither is filled from the other within this class.
                if (_ErrorMsg != value)
                {
                    _ErrorMsg = value;
                    OnPropertyChanged();
                }
            }
        }

        private char _OrderSource;
        /// <summary>
        /// 指令来源
        /// </summary>
        public char OrderSource
        {
            get { return _OrderSource; }
            set
            {
                if (_OrderSource != value)
                {
                    _OrderSource = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _HoldMargin;
        /// <summary>
        /// 占用保证金
        /// </summary>
        public double HoldMargin
        {
            get { return _HoldMargin; }
            set { _HoldMargin = value; }
        }

        private int _RequestID;
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID
        {
            get { return _RequestID; }
            // RequestID, ErrorNo and ErrorInfo are stored as given. Nothing in this class sets or
            // reads them apart from their own accessors.
            set { _RequestID = value; }
        }

        private int _ErrorNo;
        /// <summary>
        /// 报错代码
        /// </summary>
        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        private string _ErrorInfo;
        /// <summary>
        /// 报错信息
        /// </summary>
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }
    }

    /// <summary>
    /// 请求查询组合持仓
    /// </summary>
    public class RspQryCombVolumeField
    {
        /// <summary>
        /// Unlike the class above, this one declares no PropertyChanged event. Every property here
        /// stores and returns its backing field directly, so changes are never announced to
        /// listeners.
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// 交易账户代码
        /// </summary>
        public string AccountID
        {
            get { return _AccountID; }
            set { _AccountID = value; }
        }

        private string _ExchangeID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get { return _ExchangeID; }
            set { _ExchangeID = value; }
        }

        private string _InstrumentID;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get { return _InstrumentID; }
            set { _InstrumentID = value; }
        }

        private string _CombStrategyID;
        /// <summary>
        /// 组合策略代码
        /// </summary>
        public string CombStrategyID
        {
            get { return _CombStrategyID; }
            set { _CombStrategyID = value; }
        }

        private string _CombPositionID;
        /// <summary>
        /// 组合合约代码
        /// </summary>
        public string CombPositionID
        {
            get { return _CombPositionID; }
            set { _CombPositionID = value; }
        }

        private char _CombDirection;
        /// <summary>
        /// 组合买卖方向
        /// </summary>
        public char CombDirection
        {
            get { return _CombDirection; }
            set { _CombDirection = value; }
        }

        private double _MaxOrderVolumeUnit;
        /// <summary>
        /// 最大下单量
        /// </summary>
        public double MaxOrderVolumeUnit
        {
            get { return _MaxOrderVolumeUnit; }
            // Kept as a double exactly as assigned, with no bound, sign or rounding applied. It
            // stays 0 until a value is set.
            set { _MaxOrderVolumeUnit = value; }
        }

        private int _RequestID;
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID
        {
            get { return _RequestID; }
            // Like the matching members of the class above, the request number and the error
            // fields are stored as given and not interpreted here.
            set { _RequestID = value; }
        }

        private int _ErrorNo;
        /// <summary>
        /// 报错代码
        /// </summary>
        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        private string _ErrorInfo;
        /// <summary>
        /// 报错信息
        /// </summary>
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }
    }
}
