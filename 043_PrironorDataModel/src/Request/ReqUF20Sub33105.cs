using System.Collections.Generic;
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 撤单消息。
    /// </summary>
    public class ReqUF20Sub33105 
    {        
        /// <summary>
        /// 请求端号。
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 操作主站代码
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 委托主站代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 消息类型
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 合同序号集合
        /// </summary>
        public List<string> list { get; set; }

        /// <summary>
        /// 构造函数。
        /// </summary>
        public ReqUF20Sub33105()
        {
            // This class does not derive from ReqUF20Subscribe, so it sets its own IssueType. It
            // also carries its own copies of the branch, station, password and token fields that
            // the other subscriptions get from the shared base.
            this.IssueType = 33105;
            // Created up front so callers can add contract numbers without a null check. An empty
            // list is a valid state, and several numbers may be added for one request.
            this.list = new List<string>();
        }
    }
}
