/*
 * Holds the reply to an unsubscribe request, which carries only an error number and its text.
 * Parser reads those two fields from an IT2UnPacker, with 0 and an empty string as fallbacks.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    public class RspUnSubcriber:IApiRsp
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RspUnSubcriber()
        { 
            
        }

        /// <summary>
        /// RequestID is not touched by Parser.
        /// </summary>
        public int RequestID
        {
            get; set;
        }

        public int ErrorNo
        {
            get; set;
        }
        public string ErrorInfo
        {
            get; set;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorInfo = unPacker.GetStr("error_info", String.Empty);
            this.ErrorNo = unPacker.GetInt("error_no", 0);
        }      
    }
}
