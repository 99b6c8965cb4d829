/*
 * Manages topic subscriptions on one connection's subscriber and routes pushed messages to
 * per-topic callbacks. InitSubscriber must run first to create the subscriber and attach
 * OnReceivedPubMsgEventHandler; until then Subscriber returns -1. Subscriber records a topic's
 * push type and callback only after a first successful subscription. The handler then parses every
 * pushed row into that type and hands each one to the callback. Cancelling a subscription leaves
 * the topic's entry in place.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

namespace Prironor.Api.Ufx.Impl
{
    public class SubscriberHelper
    {
        CommunicationHelper CommHelper;
        IMC2Subscriber McSubscriber;
        /// <summary>
        /// Maps a topic name to its push type and callback; an entry is added only when the first
        /// subscription returns a positive ID.
        /// </summary>
        ConcurrentDictionary<string, SubscriberInfo> SubscriberOs;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SubscriberHelper(CommunicationHelper comm)
        {
            SubscriberOs = new ConcurrentDictionary<string, SubscriberInfo>();
            CommHelper = comm;
        }

        //订阅服务
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Subscriber<TPush>(ISubscriber sub, Action<IApiRsp> action, bool bFromNow = true)
        {
            int nRet = -1;
            if (McSubscriber == null) return nRet;
            string strTopic = sub.TopicName();
            SubscriberInfo subInfo;
            // A known topic is subscribed again but keeps its originally stored type and callback;
            // the action and TPush passed in this call are not used.
            if (SubscriberOs.TryGetValue(strTopic, out subInfo))
            {
                nRet = SubscribeAgain(sub, bFromNow);
            }
            else
            {
                SubscriberInfo info = new SubscriberInfo(typeof(TPush), action);
                nRet = SubscribeFirst(sub, bFromNow);
                // Zero or negative results, including 0 from a caught T2Exception, leave no entry,
                // so the next call retries as a first subscription.
                if (nRet > 0)
                {
                    SubscriberOs.TryAdd(strTopic, info);
                }
            }
            if (nRet > 0)
            {
                NLogger.LogSysInfo(string.Format("订阅主题{0}成功,subscribeID={1}", strTopic, nRet), "InternalSubsriber");
            }
            else
            {
                NLogger.LogSysInfo(string.Format("订阅主题{0}失败,subscribeID={1}", strTopic, nRet), "InternalSubsriber1");
            }
            return nRet;

        }


        /// <summary>
        /// 初始化订阅者
        /// </summary>
        /// <param name="sub_name"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitSubscriber(string sub_name)
        {
            // A second call does nothing once a subscriber exists.
            if (McSubscriber != null) return;

            if (CommHelper != null)
            {
                //5000ms订阅通信超时
                McSubscriber = CommHelper.GetSubscriber(sub_name, 5000, 256, 512);
                if (McSubscriber != null)
                {
                    // Removing before adding keeps the handler attached only once, even if the
                    // same subscriber instance is returned again.
                    McSubscriber.OnPublished -= OnReceivedPubMsgEventHandler;
                    McSubscriber.OnPublished += OnReceivedPubMsgEventHandler;
                }
                else
                {
                    NLogger.LogSysError("订阅主题为空", "");
                }
            }

        }

        //订阅事件回调
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnReceivedPubMsgEventHandler(int subscribeID, byte[] data, SubscribeRecvData appendData)
        {
            string topic = appendData.TopicName;
            // Pushes with no topic name, or for a topic without a stored entry, are dropped.
            if (string.IsNullOrEmpty(topic)) return;
            SubscriberInfo subInfo = null;
            if (!SubscriberOs.TryGetValue(topic, out subInfo)) return;
            if (subInfo == null) return;
            List<IApiRsp> rspObjs = new List<IApiRsp>();
            if (data != null && data.Length > 0)
            {
                IT2UnPacker unpacker = CommHelper.GetT2UnPacker(data);

                // All rows are parsed and the unpacker is released before any callback runs.
                while (unpacker != null && !unpacker.IsEOF)
                {
                    IApiRsp rspObj = subInfo.GetNewObj();
                    rspObj.Parser(unpacker, CommHelper.GetT2());
                    rspObjs.Add(rspObj);
                    unpacker.Next();
                }
                CommHelper.ReleaseT2UnPacker(unpacker);
                foreach (IApiRsp o in rspObjs)
                {
                    if (subInfo.OnPushAction != null)
                    {
                        subInfo.OnPushAction(o);
                    }
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInit()
        {
            return this.McSubscriber != null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SubscribeFirst(ISubscriber sub, bool bFromNow = true)
        {
            // Replace is false and the topic filters come from sub.InitFilter; the call waits with
            // a 10000 timeout argument and returns the subscriber's result, or 0 when a
            // T2Exception is caught or no subscriber exists.
            IMC2SubscribeParameter param = new MC2SubscribeParameter();
            param.FromNow = bFromNow;
            param.Replace = false;
            param.TopicName = sub.TopicName();
            sub.InitFilter(param);
            int lRet = 0;
            try
            {
                if (McSubscriber != null)
                {
                    lRet = McSubscriber.Subscribe(param, 10000);
                }
            }
            catch (T2Exception ex)
            {
                NLogger.LogSysError(ex, "订阅异常");
            }
            return lRet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SubscribeAgain(ISubscriber sub, bool bFromNow = true)
        {
            // Builds the same parameters as SubscribeFirst; this is the path taken for topics
            // already in SubscriberOs.
            IMC2SubscribeParameter param = new MC2SubscribeParameter();
            param.FromNow = bFromNow;
            param.Replace = false;
            param.TopicName = sub.TopicName();
            sub.InitFilter(param);
            int lRet = 0;
            try
            {
                if (McSubscriber != null)
                {
                    lRet = McSubscriber.Subscribe(param, 10000);
                }
            }
            catch (T2Exception ex)
            {
                NLogger.LogSysError(ex, "订阅异常");
            }
            return lRet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelSubscriber(ISubscriber SuberObj)
        {
            if (McSubscriber != null)
            {
                // The topic stays in SubscriberOs, so a later Subscriber call for it goes through
                // SubscribeAgain and reuses the stored callback.
                McSubscriber.CancelSubscribe(SuberObj.TopicName());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CancelSubscriber(int SuberIndex)
        {
            if (McSubscriber != null)
            {
                return McSubscriber.CancelSubscribe(SuberIndex);
            }
            // -99999 signals that InitSubscriber has not created a subscriber.
            return -99999;
        }
    }
}
