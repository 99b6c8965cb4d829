/*
 * Copies one unpacked T2 reply into a response object. Parser reads the error number, error text,
 * branch number, entrust-way code and entrust-way name from the unpacker, using a constant from
 * F331153_t2sdk as the key for each read, and stores them in the properties. Parser does not set
 * RequestID, so its value depends on whatever code assigns it.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 功能：客户端开户申请
    /// </summary>
    public class Rsp331153 : IApiRsp
    {
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误原因
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 营业部
        /// </summary>
        public int BranchNo { get; set; }
        
        /// <summary>
        /// 委托方式
        /// </summary>
        public string EnEntrustWay { get; set; }
        
        /// <summary>
        /// 委托方式名称
        /// </summary>
        public string EnEntrustWayName { get; set; }
        
        /// <summary>
        /// 数据包解析函数
        /// </summary>
        /// <param name="unPacker"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Parser does not test ErrorNo, so every later field is read whatever value it holds.
            this.ErrorNo = unPacker.GetInt(F331153_t2sdk.ERROR_NO,0);
            this.ErrorInfo = unPacker.GetStr(F331153_t2sdk.ERROR_INFO,"");
            this.BranchNo = unPacker.GetInt(F331153_t2sdk.BRANCH_NO,0);
            this.EnEntrustWay = unPacker.GetStr(F331153_t2sdk.EN_ENTRUST_WAY,"");
            this.EnEntrustWayName = unPacker.GetStr(F331153_t2sdk.EN_ENTRUST_WAY_NAME,"");
        }
    }
}
