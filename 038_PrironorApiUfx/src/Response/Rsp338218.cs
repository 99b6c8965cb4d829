/*
 * Holds the parsed reply to one request: an error number and text, an entrust number, the
 * ForquoteReference string and a session number. Parser fills them from an IT2UnPacker by keys
 * from aa3ZUEpaWbDgcMjtef.zgnUYztRHj2. It uses the same keys as Rsp338217 for every field the two
 * classes share, and leaves RequestID to the caller.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Log;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Response;
using sI7MBTOsAKWEEWEiWC;
using A83qES85rpywKVsjn0;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp338218 : IApiRsp
    {
        /// <summary>
        /// Only the call below runs, so strings stay null and ints stay 0 until Parser runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp338218()
        {
            fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
        }

        #region 公共字段
        /// <summary>
        /// Nothing in this class assigns the field except its own setter.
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
        /// A string read under key 13448, which no other response class here uses.
        /// </summary>
        private string forquoteReference;
        public string ForquoteReference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return forquoteReference;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                forquoteReference = value;
            }
        }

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
        #endregion
        #region 解析
        /// <summary>
        /// Makes five reads, each overwriting its property, so repeated calls keep only the latest
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            #region 解析表格
            // The error keys 832 and 852 come first, with 0 and an empty string as the second
            // arguments.
            ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0); // 错误码
            ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), ""); // 错误信息
            // Key 1262 is shared with Rsp338208 and Rsp338217 for EntrustNo.
            EntrustNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0); // 委托号
            ForquoteReference = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13448), ""); // 询价编号
            // The session number key 8662 matches Rsp338217 and is read last here.
            SessionNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8662), 0); // 会话号
            #endregion
        }
        #endregion
    }
}
