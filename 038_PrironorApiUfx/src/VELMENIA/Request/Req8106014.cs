/*
 * Request 8106014 exposes only RequestID, OpStation and its fixed FunctionID. Its InitParams body
 * is empty, so calling it leaves the packer unchanged and OpStation is not written into it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
/*
 * 全市场合约查询
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    public class Req8106014 : IApiReq
    {
        private int _requestId;
        private string _opStation;

        /// <summary>
        /// 请求编号，用于异步请求的应答匹配，由接口在10亿范围内自动生成
        /// </summary>
        public int RequestID
        {
            get { return _requestId; }
            set { _requestId = value; }
		}
		
        /// <summary>
        /// 操作站点
/// </summary>
        public string OpStation
        {
            get { return _opStation; }
            set { _opStation = value; }
        }
		
        public int FunctionID
        {
            get { return 8106014; }
        }
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
        }
    }
}
