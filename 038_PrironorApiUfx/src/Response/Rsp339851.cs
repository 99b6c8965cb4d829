/*
 * Holds a response made of an error number, error text and two string values, and Parser fills all
 * four from a T2 unpacker. RequestID is not read by Parser and is left for other code to set.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp339851 : IApiRsp 
    {
        private int requestId;
        public int RequestID
        {
            get{return requestId;}
            set{requestId = value;}
        }
        private int errorNo;
        public int ErrorNo
        {
            get{return errorNo;}
            set{errorNo = value;}
        }
        private string errorInfo;
        public string ErrorInfo
        {
            get{return errorInfo;}
            set{errorInfo = value;}
        }
        /// <summary>
        /// Content and CheckTabData are null until Parser runs. After that, each holds what GetStr
        /// returns for its name, with an empty string passed as the second argument.
        /// </summary>
        private string content;
        public string Content
        {
            get{return content;}
            set{content = value;}
        }
        private string checkTabData;
        public string CheckTabData
        {
            get{return checkTabData;}
            set{checkTabData = value;}
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Unlike Rsp339306, this Parser reads ErrorNo and ErrorInfo from the unpacker itself.
            // These assignments overwrite any values set on the object before parsing.
            ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
            ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
            Content = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(17808), "");
            CheckTabData = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18554), "");
        }
    }
}
