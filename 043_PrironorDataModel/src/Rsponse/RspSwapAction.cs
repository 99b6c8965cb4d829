#pragma warning disable CS1591

namespace Prironor.DataModel.Rsponse
{
    public class RspSwapAction
    {
        // <summary>
        // 请求编号
        // </summary>
        private int _requestID;
        /// <summary>
        /// The class only stores this number; pairing a result with its request is left to the code
        /// that fills and reads it.
        /// </summary>
        public int RequestID
        {
            get { return this._requestID; }
            set { this._requestID = value; }
        }

        // <summary>
        // 错误代码
        // </summary>
        private int _errorNo;
        public int ErrorNo
        {
            get { return this._errorNo; }
            set { this._errorNo = value; }
        }

        // <summary>
        // 错误描述
        // </summary>
        private string _errorInfo;
        public string ErrorInfo
        {
            get { return this._errorInfo; }
            set { this._errorInfo = value; }
        }

        // <summary>
        // 资金账号
        // </summary>
        private string _fundAccount;
        public string FundAccount
        {
            get { return this._fundAccount; }
            set { this._fundAccount = value; }
        }

        // <summary>
        // 订单委托日期
        // </summary>
        private int _initDate;
        /// <summary>
        /// Dates and time are plain ints with no format or range check, and an unset one reads 0.
        /// </summary>
        public int InitDate
        {
            get { return this._initDate; }
            set { this._initDate = value; }
        }

        // <summary>
        // 数据当前日
        // </summary>
        private int _currDate;
        public int CurrDate
        {
            get { return this._currDate; }
            set { this._currDate = value; }
        }

        // <summary>
        // 委托时间
        // </summary>
        private int _fuswapTime;
        public int FuswapTime
        {
            get { return this._fuswapTime; }
            set { this._fuswapTime = value; }
        }

        // <summary>
        // 委托流水号
        // </summary>
        private int _serialNo;
        public int SerialNo
        {
            get { return this._serialNo; }
            set { this._serialNo = value; }
        }

        // <summary>
        // 交易标识
        // </summary>
        private char _fuswapFlag;
        /// <summary>
        /// Flag, type and status are single chars whose codes are not defined here; unset, they
        /// read '\0'.
        /// </summary>
        public char FuswapFlag
        {
            get { return this._fuswapFlag; }
            set { this._fuswapFlag = value; }
        }

        // <summary>
        // 交易类型
        // </summary>
        private char _fuswapType;
        public char FuswapType
        {
            get { return this._fuswapType; }
            set { this._fuswapType = value; }
        }

        // <summary>
        // 委托金额
        // </summary>
        private double _askBalance;
        /// <summary>
        /// Held as a double, so amounts carry binary floating-point rounding; for example, 0.1 +
        /// 0.2 does not equal 0.3 exactly.
        /// </summary>
        public double AskBalance
        {
            get { return this._askBalance; }
            set { this._askBalance = value; }
        }

        // <summary>
        // 委托状态
        // </summary>
        private char _fuswapStatus;
        public char FuswapStatus
        {
            get { return this._fuswapStatus; }
            set { this._fuswapStatus = value; }
        }
    }
}
