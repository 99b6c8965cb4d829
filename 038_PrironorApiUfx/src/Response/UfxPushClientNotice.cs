/*
 * Plain holder for a client notice: date and time stamps, fund account, message title, content,
 * message type and a request ID. Unlike the IApiRsp classes it has no Parser, so whatever builds
 * it must assign every property itself.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    public class UfxPushClientNotice 
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UfxPushClientNotice()
        {
           
        }

        public int InitDate
        {
            get;set;
        }

        public int UpdateTime
        {
            get; set;
        }

        public string FundAccount
        {
            get; set;
        }
        public string MessageTitle
        {
            get; set;  
        }
        public string Content
        {
            get; set;  
        }

        public int RequestID
        {
            get;set;
        }

        public int MessageType
        {
            get; set;
        }
    }
}
