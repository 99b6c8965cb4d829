/*
 * Holds one reply to a query on combination orders as a plain mutable record of nineteen private
 * fields. Each field has a public property whose getter returns it and whose setter overwrites it.
 * No constructor or other logic is declared, so a new instance starts with null strings, '\0'
 * chars and zero numbers, and the properties can be filled in any order without affecting each
 * other. Besides the order details, it carries a request number, an error number and two error
 * text fields, and it declares the IRspErrorInfo and IRequest interfaces.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 组合委托查询应答信息
    /// </summary>
    public class SpeedRspQryCombActionField : Prironor.DataModel.BusinessFrame.IRspErrorInfo, Prironor.DataModel.BusinessFrame.IRequest
    {
        #region Variables

	    
	    /// <summary>
	    /// 用户账户ID
	    /// </summary>
	    private string _AccountID = null;

	    /// <summary>
	    /// 组合委托编号
	    /// </summary>
	    private string _CombOrderSysID = null;

	    /// <summary>
	    /// 成交组合持仓编码，内部字段
	    /// </summary>
	    private string _CombPositionID = null;

	    /// <summary>
	    /// 交易代码
	    /// </summary>
	    private string _ExchangeID = null;

	    /// <summary>
	    /// 合约代码
	    /// </summary>
	    private string _InstrumentID = null;

	    /// <summary>
	    /// 组合策略类型
	    /// </summary>
	    private string _CombStrategyID = null;

	    /// <summary>
	    /// 成交时期权买卖方向
	    /// </summary>
	    private char _Direction ='\0';

	    /// <summary>
	    /// 成交时的组合买卖方向
	    /// </summary>
	    private char _CombDirection ='\0';

	    /// <summary>
	    /// 组合投机套保标志
	    /// </summary>
	    private char _HedgeType ='\0';

	    /// <summary>
	    /// 成交数量
	    /// </summary>
	    private double _OrderVolume  = 0;

	    /// <summary>
	    /// 组合成交状态0：本地已发，1：交易后台已收；1：平台已收；2：柜台以发送，3：柜台以收，4：交易所已发；5：交易所以收，9：已成交
	    /// </summary>
	    private char _OrderStatus ='\0';

	    /// <summary>
	    /// 交易日
	    /// </summary>
	    private int _TradingDay  = 0;

	    /// <summary>
	    /// 插入日期或时间戳
	    /// </summary>
	    private int _InsertDate  = 0;

	    /// <summary>
	    /// 插入时间或时间戳
	    /// </summary>
	    private int _InsertTime  = 0;

	    /// <summary>
	    /// 错误消息
	    /// </summary>
	    private string _ErrorMsg = null;

	    /// <summary>
	    /// 委托来源
	    /// </summary>
	    private char _OrderSource ='\0';

	    /// <summary>
	    /// 请求号
	    /// </summary>
	    private int _RequestID  = 0;

	    /// <summary>
	    /// 错误值
	    /// </summary>
	    private int _ErrorNo  = 0;

	    /// <summary>
	    /// 错误信息
	    /// </summary>
	    private string _ErrorInfo = null;

        #endregion

        #region Public Properties

	    /// <summary>
	    /// 用户账户ID[长度:50]
	    /// </summary>
        public string AccountID
        {
            // DebuggerStepThrough on each accessor makes the debugger step over these one-line
            // bodies instead of entering them, so stepping through calling code stays in the
            // caller.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._AccountID; }
            // Stores the value exactly as given. The length of 50 in the summary is not checked or
            // enforced, and null, which is also the default, is accepted.
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._AccountID = value; }
        }

	    /// <summary>
	    /// 组合委托编号[长度:50]
	    /// </summary>
        public string CombOrderSysID
        {
            // Nothing in the class ties this number to CombPositionID or AccountID; each property
            // is stored on its own.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._CombOrderSysID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._CombOrderSysID = value; }
        }

	    /// <summary>
	    /// 成交组合持仓编码，内部字段[长度:50]
	    /// </summary>
        public string CombPositionID
        {
            // Holds the same kind of string as the other identifiers. Any value, including null or
            // empty, is kept as set.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._CombPositionID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._CombPositionID = value; }
        }

	    /// <summary>
	    /// 交易代码[长度:50]
	    /// </summary>
        public string ExchangeID
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._ExchangeID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._ExchangeID = value; }
        }

	    /// <summary>
	    /// 合约代码[长度:50]
	    /// </summary>
        public string InstrumentID
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._InstrumentID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._InstrumentID = value; }
        }

	    /// <summary>
	    /// 组合策略类型[长度:50]
	    /// </summary>
        public string CombStrategyID
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._CombStrategyID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._CombStrategyID = value; }
        }

	    /// <summary>
	    /// 成交时期权买卖方向[长度:1]
	    /// </summary>
        public char Direction
        {
            // A char left at its default of '\0' is indistinguishable here from one explicitly set
            // to '\0', so readers cannot tell an unset direction from that value.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._Direction; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._Direction = value; }
        }

	    /// <summary>
	    /// 成交时的组合买卖方向[长度:1]
	    /// </summary>
        public char CombDirection
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._CombDirection; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._CombDirection = value; }
        }

	    /// <summary>
	    /// 组合投机套保标志[长度:1]
	    /// </summary>
        public char HedgeType
        {
            // HedgeType is a single char like the two direction fields, and the setter accepts any
            // char.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._HedgeType; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._HedgeType = value; }
        }

	    /// <summary>
	    /// 成交数量[长度:8]
	    /// </summary>
        public double OrderVolume
        {
            // The volume is a double, so fractional values are stored. The length of 8 in the
            // summary matches the size of a double in bytes.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._OrderVolume; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._OrderVolume = value; }
        }

	    /// <summary>
	    /// 组合成交状态0：本地已发，1：交易后台已收；1：平台已收；2：柜台以发送，3：柜台以收，4：交易所已发；5：交易所以收，9：已成交[长度:1]
	    /// </summary>
        public char OrderStatus
        {
            // Any char can be assigned. The setter does not limit the value to the status codes
            // listed in the summary.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._OrderStatus; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._OrderStatus = value; }
        }

	    /// <summary>
	    /// 交易日[长度:4]
	    /// </summary>
        public int TradingDay
        {
            // An int whose summary length of 4 matches its size in bytes. Its default of 0 stays
            // until a value is set.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._TradingDay; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._TradingDay = value; }
        }

	    /// <summary>
	    /// 插入日期或时间戳[长度:4]
	    /// </summary>
        public int InsertDate
        {
            // InsertDate and InsertTime are separate ints. Neither setter reads or changes the
            // other, so a caller that needs both must set both.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._InsertDate; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._InsertDate = value; }
        }

	    /// <summary>
	    /// 插入时间或时间戳[长度:4]
	    /// </summary>
        public int InsertTime
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._InsertTime; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._InsertTime = value; }
        }

	    /// <summary>
	    /// 错误消息[长度:50]
	    /// </summary>
        public string ErrorMsg
        {
            // ErrorMsg and ErrorInfo are two independent strings. Setting one leaves the other
            // unchanged and still null by default.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._ErrorMsg; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._ErrorMsg = value; }
        }

	    /// <summary>
	    /// 委托来源[长度:1]
	    /// </summary>
        public char OrderSource
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._OrderSource; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._OrderSource = value; }
        }

	    /// <summary>
	    /// 请求号[长度:4]
	    /// </summary>
        public int RequestID
        {
            // The request number is kept as given, with no link to any other field in this class.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._RequestID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._RequestID = value; }
        }

	    /// <summary>
	    /// 错误值[长度:4]
	    /// </summary>
        public int ErrorNo
        {
            // ErrorNo starts at 0 and is not updated when ErrorMsg or ErrorInfo change, so keeping
            // the error fields consistent is left to whoever sets them.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._ErrorNo; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._ErrorNo = value; }
        }

	    /// <summary>
	    /// 错误信息[长度:50]
	    /// </summary>
        public string ErrorInfo
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._ErrorInfo; }
            // The last accessor in the class. As with the others, assigning null here leaves
            // ErrorInfo null.
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._ErrorInfo = value; }
        }
        #endregion
    }
}
