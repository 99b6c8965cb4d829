/*
 * Holds twelve values parsed from one reply: an error number and text, entrust and session
 * numbers, several reference and code strings, a withdraw amount, a one-character status and an
 * entrust time. Parser fills all of them from one IT2UnPacker. It reads each value by a key from
 * aa3ZUEpaWbDgcMjtef.zgnUYztRHj2, passing 0, an empty string or a space as the second argument.
 * The read order in Parser differs from the property order, and RequestID is left to the caller.
 */
using System.Runtime.CompilerServices;
using System.Data;
using Prironor.Api.Ufx.Comm;
using Prironor.Log;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Response;
using sI7MBTOsAKWEEWEiWC;
using A83qES85rpywKVsjn0;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp338217 : IApiRsp
    {
        /// <summary>
        /// Fields hold their defaults until Parser runs: 0 for ints, null for strings and '\0' for
        /// entrustStatus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp338217()
        {
            fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }

        #region 公共字段
        /// <summary>
        /// Parser leaves this untouched; only a caller sets it.
        /// </summary>
        private int requestId;
        public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return requestId;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                requestId = value;
            }
        }
        #endregion

        #region 自定义对象
        private int errorNo;
        public int ErrorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorNo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorNo = value;
            }
        }

        private string errorInfo;
        public string ErrorInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorInfo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                errorInfo = value;
            }
        }

        private int entrustNo;
        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return entrustNo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustNo = value;
            }
        }

        /// <summary>
        /// Kept as a string, unlike the int EntrustNo, and read under its own key 12952.
        /// </summary>
        private string entrustReference;
        public string EntrustReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return entrustReference;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustReference = value;
            }
        }

        /// <summary>
        /// Read with key 8662, the same key Rsp338218 uses for its session number.
        /// </summary>
        private int sessionNo;
        public int SessionNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sessionNo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sessionNo = value;
            }
        }

        private string exchangeType;
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exchangeType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                exchangeType = value;
            }
        }

        private string futuCode;
        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return futuCode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                futuCode = value;
            }
        }

        private int withdrawAmount;
        public int WithdrawAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return withdrawAmount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                withdrawAmount = value;
            }
        }

        /// <summary>
        /// A single char that is '\0' before Parser runs, unlike the space Parser passes as the
        /// second argument. The two states can be told apart only if the unpacker never returns
        /// '\0'.
        /// </summary>
        private char entrustStatus;
        public char EntrustStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return entrustStatus;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustStatus = value;
            }
        }

        /// <summary>
        /// Held as a plain int; no unit or format is applied to it in this class.
        /// </summary>
        private int entrustTime;
        public int EntrustTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return entrustTime;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustTime = value;
            }
        }

        private string confirmId;
        public string ConfirmId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return confirmId;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                confirmId = value;
            }
        }

        private string entrustOccasion;
        public string EntrustOccasion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return entrustOccasion;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                entrustOccasion = value;
            }
        }
        #endregion
        #region 解析
        /// <summary>
        /// Reads twelve values in a fixed order, each overwriting its property. A second call
        /// therefore replaces all of the first call's data except RequestID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            #region 解析表格
            // Keys 832 and 852 match the error keys read first in the other response classes.
            ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0); // 错误码
            ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), ""); // 错误信息
            // Key 1262 is the same key Rsp338208 and Rsp338218 use for EntrustNo.
            EntrustNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0); // 委托号
            EntrustReference = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12952), ""); // 柜台委托号
            SessionNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8662), 0); // 会话号
            // ExchangeType is kept as a string, not a char or a number.
            ExchangeType = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5820), ""); // 交易类别
            // ConfirmId is read before FutuCode, the reverse of their declaration order.
            ConfirmId = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3256), ""); // 确认号
            FutuCode = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), ""); // 交易代码
            // WithdrawAmount is an int read under key 3132, with 0 as the second argument.
            WithdrawAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3132), 0); // 撤单数量
            // This is the only GetChar read in these responses; a space is passed as the second
            // argument.
            EntrustStatus = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1230), ' '); // 委托状态
            EntrustTime = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2768), 0); // 委托时间
            // EntrustOccasion is read last, with key 10824 and an empty string as the second
            // argument.
            EntrustOccasion = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10824), ""); // 委托渠道
            #endregion
        }
        #endregion
    }
}
