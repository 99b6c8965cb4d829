using System.Collections.Generic;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 20接口撤单请求
    /// </summary>
    public class ReqUF20Cancel
    {
        /// <summary>
        /// 转发端号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 消息类型
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 委托主站代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 需要委托撤单的序列号，允许多次撤单
        /// </summary>
        public List<string> list { get; set; }

        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Cancel()
        {
            // Created up front so callers can add serial numbers straight away without a null
            // check. An empty list is still a valid object, and more than one serial may be added
            // for a multi-order cancel.
            list = new List<string>();
        }
    }
}
