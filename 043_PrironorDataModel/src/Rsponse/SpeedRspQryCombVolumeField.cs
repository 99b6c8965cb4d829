/*
 * Holds one reply to a query for the largest volume that can be ordered for a combination, as a
 * mutable record of ten private fields. Each field has a public property that simply reads or
 * overwrites it. With no constructor, strings start null, CombDirection starts as '\0', and the
 * numbers start at zero. It declares the same two interfaces as the order reply, and carries a
 * request number and error fields alongside the result.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 组合最大可下单量查询应答信息
    /// </summary>
    public class SpeedRspQryCombVolumeField : Prironor.DataModel.BusinessFrame.IRspErrorInfo, Prironor.DataModel.BusinessFrame.IRequest
    {
        #region Variables

	    
	    /// <summary>
	    /// 用户账户ID
	    /// </summary>
	    private string _AccountID = null;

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
	    /// 组合持仓编码
	    /// </summary>
	    private string _CombPositionID = null;

	    /// <summary>
	    /// 成交时的组合买卖方向
	    /// </summary>
	    private char _CombDirection ='\0';

	    /// <summary>
	    /// 最大可下单量
	    /// </summary>
	    private double _MaxOrderVolumeUnit  = 0;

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
            // Stepping through is skipped for every accessor here as well, and values are stored
            // without any check against the stated length of 50.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._AccountID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._AccountID = value; }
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
	    /// 组合持仓编码[长度:50]
	    /// </summary>
        public string CombPositionID
        {
            // The identifier fields are independent. Setting CombPositionID does not fill in or
            // check the strategy, instrument or exchange.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._CombPositionID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._CombPositionID = value; }
        }

	    /// <summary>
	    /// 成交时的组合买卖方向[长度:1]
	    /// </summary>
        public char CombDirection
        {
            // Any char is accepted. A '\0' value cannot be told apart from a direction that was
            // never set.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._CombDirection; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._CombDirection = value; }
        }

	    /// <summary>
	    /// 最大可下单量[长度:8]
	    /// </summary>
        public double MaxOrderVolumeUnit
        {
            // The maximum volume is a double. A value of 0, which is also the default, looks the
            // same whether it was returned or never assigned.
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this._MaxOrderVolumeUnit; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._MaxOrderVolumeUnit = value; }
        }

	    /// <summary>
	    /// 请求号[长度:4]
	    /// </summary>
        public int RequestID
        {
            // RequestID is an int defaulting to 0 and is stored as given.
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
            // ErrorNo and ErrorInfo are set separately, and neither setter changes the other.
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
            // Assigning null here leaves ErrorInfo null, which matches its initial value.
            [System.Diagnostics.DebuggerStepThrough()]
            set { this._ErrorInfo = value; }
        }
        #endregion
    }
}
