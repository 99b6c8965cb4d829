/*
 * Subscribes to settlement parameter change pushes under issue type 10005. The only filter is
 * UPDATE_DATE, taken from InitDate.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 清算参数订阅请求: 10005
    /// </summary>
    public class Sub10005 : ISubscriber
    {
        /// <summary>
        /// 业务功能代码
        /// </summary>
        public int IssueType
        {
            get { return 10005; }
        }

        /// <summary>
        /// 日期查询条件
        /// </summary>
        public int InitDate { get; set; }
    
        ///<inheritdoc cref="ISubscriber.TopicName"/>
        public string TopicName()
        {
            return "InitInfo"; // 清算参数变更推送话题名
        }
    
        ///<inheritdoc cref="ISubscriber.InitFilter"/>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            // The int is sent as its decimal text, so an unset InitDate sends "0".
            param.SetFilter("UPDATE_DATE", InitDate.ToString());
        }
    }
}
