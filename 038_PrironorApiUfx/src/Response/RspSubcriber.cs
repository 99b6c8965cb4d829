/*
 * Holds the reply to a subscription request: the error pair, an issue type, and a subscribe result
 * with its text. Parser reads these five values by field name from an IT2UnPacker, passing 0 or an
 * empty string as fallbacks, and leaves RequestID to the caller.
 */
using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    public class RspSubcriber:IApiRsp
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RspSubcriber()
        { 
            
        }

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

        public int IssueType 
        {
            get;set;
        }

        public string SubscribeResult
        {
            get; set;
        }

        public string ResultInfo 
        {
            get;set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorInfo = unPacker.GetStr("error_info", String.Empty);
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            // IssueType is kept as a plain int; its values are not interpreted here.
            this.IssueType = unPacker.GetInt("issue_type", 0);
            this.SubscribeResult = unPacker.GetStr("subscribe_result", String.Empty);
            this.ResultInfo = unPacker.GetStr("result_info", string.Empty);


        }

    }
}
