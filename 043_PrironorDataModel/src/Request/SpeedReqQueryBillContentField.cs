using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary> 极速UI下V3版本 请求 查询客户账单 </summary> 
    public class SpeedReqQueryBillContentField : IRequest
    {
        /* 起始日期      */
        public int BeginDate
        { get; set; }

        /* 终止日期      */
        public int EndDate
        { get; set; }

        /* RequestID  */
        public int RequestID
        { get; set; }


    }
}
