/*
 * Holds one response's error number and text, plus a company id, a numbered key and key text;
 * Parser copies these in from an unpacker in that order.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp330855 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string CompanyId { get; set; }

        public int CfmmcKeyNo { get; set; }

        public string CfmmcKey { get; set; }

        /// <summary>
        /// Each value is read by the key that zgnUYztRHj2 returns for its number, with 0 or an
        /// empty string passed as the second argument.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
            this.ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
            this.CompanyId = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8018), "");
            this.CfmmcKeyNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8042), 0);
            this.CfmmcKey = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8070), "");
        }
    }
}
