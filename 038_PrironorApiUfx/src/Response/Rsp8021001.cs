/*
 * Holds a reply that carries a single ModelCode string beside the shared RequestID, ErrorNo and
 * ErrorInfo. Parser fills only ModelCode, reading it by the same StringTable index that Rsp8021000
 * uses for its ModelCode.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021001 : IApiRsp
    {
        /// <summary>
        /// Defaults to 9999 and stays so unless a caller assigns it, since Parser does not set it.
        /// </summary>
        private int requestId = 9999;
        private int errorNo;
        private string errorInfo = "";
        private string modelCode = "";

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
        /// 模块参数代码
        /// </summary>
        public string ModelCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return modelCode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                modelCode = value;
            }
        }

        /// <summary>
        /// Reads one value and assigns it through the ModelCode setter, using "" as the fallback to
        /// match the field's initial value. The three shared properties keep their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ModelCode = unPacker.GetStr(StringTable.Get(19934), "");
        }
    }
}
