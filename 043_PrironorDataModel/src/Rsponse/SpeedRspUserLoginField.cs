/*
 * Carries the reply to a user login: account, user and application details, a branch number, a
 * session number, two trading day values and two single-character flags, plus the request ID,
 * error number and error message. Every value is held in a private field behind a get/set property
 * that stores and returns it unchanged, with no parsing, range checks or links between fields. The
 * object is filled by its creator and read afterwards in any order. It declares both IRequest and
 * IRspErrorInfo.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class SpeedRspUserLoginField : IRequest, IRspErrorInfo
    {
        //资金账号
        private string accountID = null;

        //账单确认标志
        private char billConfirmFlag = '\0';

        //营业部编号
        private int branchID = 0;

        //上次交易日
        private int preTradingDay = 0;

        //会话编号
        private int sessionID = 0;

        //交易日
        private int tradingDay = 0;

        //用户端产品信息
        private string userApplicationInfo = null;

        //用户端类型
        private char userApplicationType = '\0';

        //用户代码
        private string userName = null;

        //用户口令
        private string userToken = null;

        //请求ID
        private int requestID = 0;

        //错误代码
        private int errorNo = 0;

        //错误信息
        private string errorInfo = null;

        /// <summary>
        /// Null until set; the getter returns whatever string the setter last received.
        /// </summary>
        public string AccountID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.accountID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.accountID = value;
            }
        }

        /// <summary>
        /// A single char; before any set it holds '\0', so readers see the NUL character rather
        /// than a printable flag.
        /// </summary>
        public char BillConfirmFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.billConfirmFlag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.billConfirmFlag = value;
            }
        }

        /// <summary>
        /// No check on sign or range; reads 0 until set.
        /// </summary>
        public int BranchID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.branchID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.branchID = value;
            }
        }

        /// <summary>
        /// Kept as a plain int; nothing here checks it against TradingDay or gives it a date
        /// format.
        /// </summary>
        public int PreTradingDay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.preTradingDay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.preTradingDay = value;
            }
        }

        /// <summary>
        /// Any int is accepted, and 0 is also the value of an unset instance.
        /// </summary>
        public int SessionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.sessionID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.sessionID = value;
            }
        }

        /// <summary>
        /// Same unchecked int storage as PreTradingDay, reading 0 when never set.
        /// </summary>
        public int TradingDay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tradingDay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tradingDay = value;
            }
        }

        /// <summary>
        /// No length limit or content check is applied to this text.
        /// </summary>
        public string UserApplicationInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userApplicationInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userApplicationInfo = value;
            }
        }

        /// <summary>
        /// Like BillConfirmFlag, a lone char that reads '\0' until assigned.
        /// </summary>
        public char UserApplicationType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userApplicationType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userApplicationType = value;
            }
        }

        public string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userName = value;
            }
        }

        /// <summary>
        /// Stored and returned exactly as given, including null or empty strings.
        /// </summary>
        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userToken;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userToken = value;
            }
        }

        //错误属性相关
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.requestID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.requestID = value;
            }
        }

        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorNo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorNo = value;
            }
        }

        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.errorInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.errorInfo = value;
            }
        }

        /// <summary>
        /// Every string starts null, both chars at '\0' and every int at 0, including ErrorNo and
        /// RequestID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedRspUserLoginField()
        {

        }
    }
}
