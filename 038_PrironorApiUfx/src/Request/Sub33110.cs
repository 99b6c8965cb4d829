using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Shares topic "tpc_20208" with Sub40008 but filters by branch and fund account rather than
    /// operator and trade unit.
    /// </summary>
    public class Sub33110 : ISubscriber
    {
        /// <summary>
        /// 请求标识，用于流程匹配
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 指定服务营业部
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 操作员密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 操作员登录上下文标识
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 多个持仓对象，每个持仓对象以竖杠分隔，每个对象包括4个字段，分别是市场、交易代码、对象方向、对象数量
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 是否需要报盘返盘,0：返盘，1：不返盘
        /// </summary>
        public char NoReportFlag { get; set; }
        public List<string> list { get; set; }
        /// <summary>
        /// 订阅主题名
        /// </summary>
        /// <returns>订阅的主题名</returns>
        public string TopicName()
        {
            // Same topic string as Sub40008; the two classes differ only in the filters they set.
            return "tpc_20208";
        }
        /// <summary>
        /// 订阅初始化Filter
        /// </summary>
        /// <param name="param">订阅参数</param>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            // BranchNo is an int and goes in as its decimal text, so an unset value is sent as "0"
            // rather than being left out.
            param.SetFilter(MyKey.BranchNo, BranchNo.ToString());
            // FundAccount is passed as it stands, so it should be set before subscribing.
            param.SetFilter(MyKey.FundAccount, FundAccount);
        }
    }
}
