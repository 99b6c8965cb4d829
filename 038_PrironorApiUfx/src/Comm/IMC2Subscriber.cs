using System;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 主推订阅参数
    /// </summary>
    public interface IMC2SubscribeParameter
    {
        alnonex.mcapi.CT2SubscribeParamInterface Suber { get; }
        string TopicName { get; set; }
        bool FromNow { get; set; }
        bool Replace { get; set; }
        void SetFilter(string filterName, string filterValue);
    }

    /// <summary>
    /// 订阅者
    /// </summary>
    public interface IMC2Subscriber
    {
        event OnReceivedPubMsgEventHandler OnPublished;
        int Subscribe(IMC2SubscribeParameter subscribeParam, UInt32 timeout = 10000);
        void CancelSubscribe(string topicName);
        int CancelSubscribe(int subscribeID);
    }
}
