/*
 * Carries only RequestID, ErrorNo and ErrorInfo. Parser has an empty body, so parsing a reply of
 * this kind reads nothing from the unpacker and leaves the fields at their defaults of 9999, 0 and
 * "".
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021002 : IApiRsp
    {
        /// <summary>
        /// RequestID reports 9999 until a caller sets it, and nothing else in this class changes
        /// it.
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
        /// Calling this has no effect on the instance. Any data for this reply reaches it only
        /// through the property setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
        }
    }
}
