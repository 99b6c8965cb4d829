/*
 * Describes the subscription for issue type 10006 with the fixed topic name RspReport. InitFilter
 * writes InitDate as a decimal string filter, so the caller sets InitDate first; if it is left
 * unset, it is sent as "0".
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Sub10006 : ISubscriber
    {
        #region ISubscriber 成员

        public int IssueType { get { return 10006; } }
        public int InitDate { get; set; }
        //
        // 摘要:
        //     Topic名称
        //
        // 返回结果:
        //     主题名称
        public string TopicName()
        {
            return "RspReport";
        }
        //
        // 摘要:
        //     初始化订阅过滤条件
        //
        // 参数:
        //   param:
        //     参数对象
        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("InitDate", InitDate.ToString());
        }
        #endregion
    }
}
