using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 查询组合持仓明细 </summary> 
    public class SpeedReqQryPositionCombineDetailField : IRequest
    {
        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
