/*
 * Joins a T2SubCallback and a native CT2SubscribeInterface into one subscriber object. The
 * constructor attaches private forwarders to the callback's publish and tick events, and these
 * re-raise them as OnPublished and OnTicked. SetSubscribe must supply the native interface before
 * Subscribe or either CancelSubscribe is called, since all three call it directly. IsTicked starts
 * true, becomes false in SetSubscribe, and becomes true again when a tick arrives while OnTicked
 * has a handler.
 */
using System;
using Prironor.Log;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// 在生成独立的订阅回调时使用
    /// </summary>
    public class MC2Subscriber : IMC2Subscriber, IDisposable
    {
        /// <summary>
        /// 订阅信息的事件处理函数，当收到订阅主题的推送信息后，触发此事件
        /// </summary>
        public event OnReceivedPubMsgEventHandler OnPublished;

        /// <summary>
        /// 心跳信息的事件处理函数，当收到订阅主题的心跳信息后，触发此事件
        /// </summary>
        public event OnRecvTickMsgEventHandler OnTicked;

        /// <summary>
        /// 订阅回调类
        /// </summary>
        public T2SubCallback SubCallback;
        /// <summary>
        /// 订阅接口对象
        /// </summary>
        private alnonex.mcapi.CT2SubscribeInterface subCallback1;
        /// <summary>
        /// 订阅回调名称
        /// </summary>
        private string name;
        /// <summary>
        /// 订阅回调名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private bool isTicked;
        /// <summary>
        /// 是否已收到心跳信息，这个判断没有实际约束作用
        /// </summary>
        public bool IsTicked 
        {
            get { return isTicked; }
            set { isTicked = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">订阅回调名称</param>
        /// <param name="cb">订阅回调类</param>
        public MC2Subscriber(string name, T2SubCallback cb)
        {
            this.IsTicked = true;
            this.Name = name;

            SubCallback = cb;
            // Dispose does not detach these handlers, so SubCallback keeps a reference to this
            // object after disposal.
            SubCallback.OnReceivedPubMsgEvent += new OnReceivedPubMsgEventHandler(this.OnReceivedPubMsgEventHandler);
            SubCallback.OnRecvTickMsgEvent += new OnRecvTickMsgEventHandler(this.OnRecvTickMsgEventHandler);

        }

        /// <summary>
        /// 设置订阅回调类
        /// </summary>
        /// <param name="lpsub">订阅回调类对象</param>
        public void SetSubscribe(alnonex.mcapi.CT2SubscribeInterface lpsub)
        {
            subCallback1 = lpsub;
            this.IsTicked = false;
        }



        /// <summary>
        /// 取消订阅，不接受指定主题的推送
        /// </summary>
        /// <param name="topicName">主题名称</param>
        public void CancelSubscribe(string topicName)
        {
            // Cancels by topic name, passing a newly constructed filter object with no filter
            // values set on it.
            subCallback1.CancelSubscribeTopicEx(topicName, new alnonex.mcapi.CT2FilterInterface());

        }
        /// <summary>
        /// 取消订阅
        /// </summary>
        /// <param name="subscribeID">订阅过滤器ID号</param>
        /// <returns>取消订阅是否成功</returns>
        public int CancelSubscribe(int subscribeID)
        {
            // Returns the native result code unchanged.
            return subCallback1.CancelSubscribeTopic(subscribeID);
        }
        /// <summary>
        /// 订阅主题
        /// </summary>
        /// <param name="subscribeParam">订阅参数</param>
        /// <param name="timeout">超时时间</param>
        /// <returns>主题订阅ID</returns>
        public int Subscribe(IMC2SubscribeParameter subscribeParam, UInt32 timeout = 10000)
        {
            alnonex.mcapi.CT2SubscribeParamInterface subParam = subscribeParam.Suber;

            alnonex.t2sdk.CT2UnPacker lpIBizUnPacker = null;
            // The response unpacker is never read; only the return code is used, and the unpacker
            // is disposed right after the call.
            int mRet = subCallback1.SubscribeTopicEx(subParam, (int)timeout, out lpIBizUnPacker, null);
            if (lpIBizUnPacker != null)
            {
                lpIBizUnPacker.Dispose();
            }
            // A positive result is the subscription ID that CancelSubscribe(int) takes. Zero or a
            // negative value is an error code, which is logged and returned to the caller
            // unchanged.
            if (mRet > 0)
            {
                NLogger.LogSysDebug(subscribeParam.TopicName + "订阅成功 ", "");
                return mRet;
            }
            else
            {
                NLogger.LogSysError(subscribeParam.TopicName + "订阅失败", "");
                return mRet;
            }
        }

        /// <summary>
        /// 通讯成功的回调函数
        /// </summary>
        /// <param name="sender">调用该回调函数的实例</param>
        /// <param name="e">EventArgs类型的参数对象</param>
        public void OnT2RegisterEventHandler(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 通讯超时的回调函数
        /// </summary>
        /// <param name="sender">调用该回调函数的实例</param>
        public void OnT2HeartCallEventHandler(object sender)
        {
        }

        /// <summary>
        /// Re-raises a push from SubCallback to the OnPublished subscribers; if none are attached,
        /// the message is dropped.
        /// </summary>
        private void OnReceivedPubMsgEventHandler(int subscribeID, byte[] contName, SubscribeRecvData recvResult)
        {
            if (this.OnPublished != null)
            {
                this.OnPublished(subscribeID, contName, recvResult);
            }
        }

        private void OnRecvTickMsgEventHandler(int subscribeID, String sMsg)
        {
            // IsTicked is set only when OnTicked has a handler, so without one it stays false
            // after SetSubscribe.
            if (this.OnTicked != null)
            {
                IsTicked = true;//是TICK信息后，标识为通信正常
                this.OnTicked(subscribeID, sMsg);
            }
        }

        /// <summary>
        /// 销毁对象
        /// </summary>
        public void Dispose()
        {
            if (subCallback1 != null)
            {
                // Only the native subscribe interface is released; SubCallback is not disposed
                // here.
                subCallback1.Dispose();
                subCallback1 = null;
            }
        }

    }
}
