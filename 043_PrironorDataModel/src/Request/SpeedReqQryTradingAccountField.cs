using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 查询资金账户 </summary> 
    public class SpeedReqQryTradingAccountField : IRequest
    {
        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
