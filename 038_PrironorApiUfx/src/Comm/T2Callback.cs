using Prironor.Api.Ufx.Runtime;
using Prironor.Log;
using System;
using System.Timers;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// UF20回调类。
    /// </summary>
    public class T2Callback : alnonex.t2sdk.CT2CallbackInterface
    {
        /// <summary>
        /// Function number the server uses for its active heartbeat request.
        /// </summary>
        private const int HeartbeatFunctionNo = 620000;

        /// <summary>
        /// 消息回调事件。
        /// </summary>
        public event OnCloseEventHandler OnCloseEvents;
        public event OnRegisterEventHandler OnRegisterEvents;
        public event OnReceivedEventHandler OnReceivedEvents;
        public event OnHeartCallEventHandler OnHeartCallEvents;

        private T2DataHandler _dataProcess;
        internal T2DataHandler DataProcess
        {
            get { return _dataProcess; }
            set { _dataProcess = value; }
        }
        private System.Timers.Timer heartCallTimer;

        public T2Callback()
        {
            RuntimeInitializer.Initialize();
        }

        /// <summary>
        /// Fires when no heartbeat has arrived for a full timer interval.
        /// </summary>
        void hearCallTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            NLogger.LogSysWarn("未接受到服务器主动心跳消息:" + DateTime.Now.ToLocalTime(), "");
            if (OnHeartCallEvents != null)
            {
                OnHeartCallEvents(this);
            } 
        }
        /// <summary>
        /// 处理连接上回调
        /// </summary>
        /// <param name="lpConnection">连接</param>
        public override void OnConnect(alnonex.t2sdk.CT2Connection lpConnection)
        {
        }
        //安全连接成功
        public override void OnSafeConnect(alnonex.t2sdk.CT2Connection lpConnection)
        {
        }

        /// <summary>
        /// 处理注册成功回调
        /// </summary>
        /// <param name="lpConnection">连接</param>
        public override void OnRegister(alnonex.t2sdk.CT2Connection lpConnection)
        {
            // Register and close events are raised with null sender and arguments.
            if (OnRegisterEvents != null)
                OnRegisterEvents(null, null);
        }

        /// <summary>
        /// 处理连接关闭的回调
        /// </summary>
        /// <param name="lpConnection">连接</param>
        public override void OnClose(alnonex.t2sdk.CT2Connection lpConnection)
        {
            if (OnCloseEvents != null)
                OnCloseEvents(null, null);
        }

        /// <summary>
        /// 处理消息接收的回调
        /// </summary>
        /// <param name="lpConnection">连接</param>
        /// <param name="hSend">发送句柄</param>
        /// <param name="lpData">接收数据指针</param>
        /// <param name="nLength">数据长度</param>
        public unsafe void OnReceived(alnonex.t2sdk.CT2Connection lpConnection, int hSend, void* lpData, int nLength)
        {
        }

        /// <summary>
        /// 处理发送完成的回调
        /// </summary>
        /// <param name="lpConnection">连接</param>
        /// <param name="hSend">发送句柄</param>
        /// <param name="lpData">发送数据指针</param>
        /// <param name="nLength">数据长度</param>
        /// <param name="nQueuingData">队列中待发送的数据包数量</param>
        public unsafe override void OnSent(alnonex.t2sdk.CT2Connection lpConnection, int hSend, void* lpData, int nLength, int nQueuingData)
        {
        }

        public override void OnReceivedBiz(alnonex.t2sdk.CT2Connection lpConnection, int hSend, string lppStr, alnonex.t2sdk.CT2UnPacker lppUnPacker, int nResult)
        {
        }

        public override void OnReceivedBizEx(alnonex.t2sdk.CT2Connection lpConnection, int hSend, alnonex.t2sdk.CT2RespondData lpRetData, string lppStr, alnonex.t2sdk.CT2UnPacker lppUnPacker, int nResult)
        {
        }

        /// <summary>
        /// 处理业务消息的回调，应答服务器心跳，其余消息转交队列或订阅者
        /// </summary>
        /// <param name="lpConnection">连接</param>
        /// <param name="hSend">发送句柄</param>
        /// <param name="lpMsg">业务消息</param>
        public override void OnReceivedBizMsg(alnonex.t2sdk.CT2Connection lpConnection, int hSend, alnonex.t2sdk.CT2BizMessage lpMsg)
        {
            // Heartbeats are answered here and never reach the queue or subscribers.
            if (lpMsg.GetFunction() == HeartbeatFunctionNo)
            {
                // The watchdog is created on the first heartbeat, so nothing is reported if none
                // ever arrives.
                if (heartCallTimer == null)
                {
                    heartCallTimer = new System.Timers.Timer();
                    heartCallTimer.Elapsed += new ElapsedEventHandler(hearCallTimer_Elapsed);
                    // 120000 ms: two minutes without a heartbeat triggers the warning.
                    heartCallTimer.Interval = 120000;
                    heartCallTimer.Enabled = true;
                }
                // Stop then Start restarts the full two-minute countdown on every heartbeat.
                heartCallTimer.Stop();
                heartCallTimer.Start();
                try
                {
                    // The request is turned into its answer in place and sent back on the same
                    // connection.
                    lpMsg.ChangeReq2AnsMessage();
                    lpConnection.SendBizMsg(lpMsg, 0);
                }
                catch (T2Exception ex)
                {
                    // A failed answer is only logged; the watchdog was already restarted.
                    NLogger.LogSysError(ex, StringTable.Get(428452));
                }
                return;
            }

            IT2ESBMessage receivedMsg = new T2ESBMessage(lpMsg);
            // Copying the buffer into a pooled message lets the received one be disposed right
            // after queuing.
            IT2ESBMessage queuedMsg = DataProcess.GetT2Esbmsg(0, -1, -1, -1, -1);
            queuedMsg.SetBuffer(receivedMsg.GetBuffer());
            if (DataProcess.snCallback != null)
            {
                // The queue takes ownership of queuedMsg; OnReceivedEvents is not raised on this
                // path.
                DataProcess.snCallback.PushMessageToQueue(queuedMsg);
                receivedMsg.Dispose();
                return;
            }
            if (OnReceivedEvents != null)
                OnReceivedEvents(null, receivedMsg);
            if (queuedMsg != null)
                DataProcess.ReleaseT2Esbmsg(queuedMsg);
        }
    }

}
