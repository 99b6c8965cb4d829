/*
 * Holds the fields of one Rsp338510 reply and fills them from a T2 unpacker. A caller creates the
 * object, calls Parser with the unpacker of a received message, and then reads ErrorNo, ErrorInfo,
 * UserID and UserName. Parser never writes RequestID, so RequestID keeps whatever value the caller
 * assigned before or after parsing.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;


namespace Prironor.Api.Ufx.Response.Cmd
{
    /// <summary>
    /// All state lives in the five private fields below, each exposed by one property. The fields
    /// change only through the setters, which Parser calls for four of them.
    /// </summary>
    public class Rsp338510 : IApiRsp
    {
        /// <summary>
        /// 本次请求的标记，整数值
        /// </summary>
        private int _requestId;

        /// <summary>
        /// 本次请求的标记，整数值
        /// </summary>
        public int RequestID
        {
            // NoInlining stops the JIT from inlining this accessor, so every read and write of the
            // property stays a real method call; the same attribute is repeated on each accessor
            // and on Parser.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _requestId; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _requestId = value; }
        }

        /// <summary>
        /// 错误码
        /// </summary>
        private int _errorNo;

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _errorNo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _errorNo = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        private string _errorInfo;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _errorInfo; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _errorInfo = value; }
        }

        /// <summary>
        /// 柜员号
        /// </summary>
        private string _userId;

        /// <summary>
        /// 柜员号
        /// </summary>
        public string UserID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _userId; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _userId = value; }
        }

        /// <summary>
        /// 柜员姓名
        /// </summary>
        private string _userName;

        /// <summary>
        /// 柜员姓名
        /// </summary>
        public string UserName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _userName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _userName = value; }
        }


        /// <summary>
        /// 解包
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            {
                // Each line reads one field by the name that zgnUYztRHj2 returns for the given
                // number and stores the result in a property. GetInt gets 0 as its second argument
                // and GetStr gets an empty string.
                ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
                // Nothing here checks the value GetStr returns, so ErrorInfo, UserID and UserName
                // hold exactly what the unpacker yields.
                ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
                UserID = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22756), "");
                // The four assignments write separate properties and none reads another, so their
                // order does not change what this object holds afterwards.
                UserName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22772), "");
            }
        }
        


    }
}
