/*
 * Has the same shape as Rsp8021002: three settable properties with defaults of 9999, 0 and "", and
 * a Parser that does nothing. The object's state therefore comes only from what callers assign.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021003 : IApiRsp
    {
        /// <summary>
        /// Initial RequestID is 9999. Parser leaves it as is, so it stays 9999 unless RequestID is
        /// assigned.
        /// </summary>
        private int requestId = 9999;
        private int errorNo;
        private string errorInfo = "";

        /// <summary>
        /// 请求序列号
        /// </summary>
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
        /// <summary>
        /// 错误代号
        /// </summary>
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
        /// <summary>
        /// 错误信息
        /// </summary>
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

        /// <summary>
        /// The body is empty. It reads nothing from unPacker and leaves requestId, errorNo and
        /// errorInfo unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
        }
    }
}
