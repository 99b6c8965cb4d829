/*
 * Holds the request ID and the error code and text for a trading-system login reply. Its Parser
 * reads nothing from the unpacker and leaves every property unchanged.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp331506 : IApiRsp
    {
        // 1-1 交易系统登录
        // 菜单名称：交易管理|登录管理|交易系统登录
        
        public int RequestID { get; set; }//(4)请求ID
        public int ErrorNo { get; set; }//(0)错误代码
        public string ErrorInfo { get; set; }//(256)错误提示
        
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
                       
        }
    }
}
