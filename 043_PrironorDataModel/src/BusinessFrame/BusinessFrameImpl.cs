/*
 * Runs one process-wide message hub. Callers enqueue MsgUnit work items with AddMsgUnit, and a
 * single background thread, started by the private constructor, drains MsgQueue, gives each unit a
 * WorkID, stores it in MsgUnitDict and calls its work's Init. Sub-requests are linked to their
 * owning unit through ReqMsgUnitDict, which maps a request id to a WorkID and is filled by
 * SetReqMsgUnit. Replies come back through AddMsgRspData, which uses that map to find the unit and
 * hands the data either to the matching sub-request or to the unit's own result. Both id counters
 * and all three containers live on the single instance returned by GetInstance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

using System.Windows;
using System.Threading;

using HSUCF.WPF.Core;


namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// 框架-消息结构队列
    /// </summary>
    public class BusinessFrameImpl
    {
        /// <summary>
        /// 作业标识同步对象
        /// </summary>
        private Object m_objLoopLock;

        /// <summary>
        /// 请求标识同步对象
        /// </summary>
        private Object m_objJobIDLock;

        /// <summary>
        /// 备用同步对象
        /// </summary>
        private Object m_objReqIDLock;

        /// <summary>
        /// 消息通知事件
        /// </summary>
        public AutoResetEvent ConEvent;

        /// <summary>
        /// 消息队列
        /// </summary>
        public ConcurrentQueue<MsgUnit> MsgQueue;

        /// <summary>
        /// 消息对象容器
        /// </summary>
        public ConcurrentDictionary<string, MsgUnit> MsgUnitDict;

        /// <summary>
        /// 消息请求字典
        /// </summary>
        public ConcurrentDictionary<Int32, String> ReqMsgUnitDict;

        /// <summary>
        /// 单件对象
        /// </summary>
        private static BusinessFrameImpl m_theBusinessFrameImpl = null;

        /// <summary>
        /// 单件创建同步对象
        /// </summary>
        private static readonly Object m_objInstanceLock = new Object();

        /// <summary>
        /// 工作项逻辑调度线程循环标志
        /// </summary>
        private bool m_bTaskLoop;

        /// <summary>
        /// 当前作业唯一变量
        /// </summary>
        private int m_nCurJobId;

        /// <summary>
        /// 当前请求数据交互唯一变量
        /// </summary>
        private int m_nCurReqId;

        /// <summary>
        /// 初始化 <see cref="BusinessFrameImpl"/> 类的新实例。
        /// </summary>
        private BusinessFrameImpl()
        {
            // Cleared by the finalizer, but TaskLoop checks it only after waking from ConEvent.
            m_bTaskLoop = true;

            // Starts unsignalled, so the loop thread blocks until the first AddMsgUnit calls Set.
            ConEvent = new AutoResetEvent(false);
            m_objLoopLock = new Object();
            m_objJobIDLock = new Object();
            m_objReqIDLock = new Object();
            m_nCurJobId = 0;
            m_nCurReqId = 0;

            MsgQueue = new ConcurrentQueue<MsgUnit>();
            MsgUnitDict = new ConcurrentDictionary<string, MsgUnit>();
            ReqMsgUnitDict = new ConcurrentDictionary<int, String>();

            // Background thread, so it does not keep the process alive; only one is created
            // because the constructor runs only inside GetInstance.
            Thread yth = new Thread(TaskLoop);
            yth.IsBackground = true;
            yth.Start();
        }

        /// <summary>
        /// 释放 BusinessFrameImpl 类的实例
        /// </summary>
        ~BusinessFrameImpl()
        {
            ConEvent.Close();
            m_bTaskLoop = false;
        }

        /// <summary>
        /// 当前作业唯一ID
        /// </summary>
        public string WorkId
        {
            get
            {
                lock (m_objLoopLock)
                {
                    m_nCurJobId += 1;
                    // Each read of the property bumps the counter, so two reads give different
                    // ids, e.g. work_1 then work_2.
                    return("work_" + m_nCurJobId);
                }
            }
        }

        /// <summary>
        /// 当前请求交互唯一ID
        /// </summary>
        public int RequestID
        {
            get
            {
                lock (m_objJobIDLock)
                {
                    // Each read returns a new id starting at 1; 0 stays free to mean "not assigned
                    // yet", which StartNewMsgRequest and the MsgUnit constructor test for.
                    m_nCurReqId = m_nCurReqId + 1;
                    return m_nCurReqId;
                }
            }
        }

        /// <summary>
        /// 获取只有一个<see cref="BusinessFrameImpl"/>类
        /// </summary>
        /// <returns>BusinessFrameImpl类的成员</returns>
        public static BusinessFrameImpl GetInstance()
        {
            // The whole check-and-create runs under the lock, so concurrent first calls still
            // build one instance and start one loop thread.
            lock (m_objInstanceLock)
            {
                if (m_theBusinessFrameImpl == null)
                {
                    m_theBusinessFrameImpl = new BusinessFrameImpl();
                }
                return m_theBusinessFrameImpl;
            }
        }

        /// <summary>
        /// 发起一个新请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="req"></param>
        /// <param name="subId"></param>
        /// <returns></returns>
        public T StartNewMsgRequest<T>(T req, string subId)
            where T : IRequest
        {
            // A non-zero id is kept as is; only 0 draws a fresh one, e.g. a new request with id 0
            // gets the next counter value.
            int reqId = (req.RequestID == 0) ? this.RequestID : req.RequestID;
            req.RequestID = reqId;

            //发布事件
            UcfContext.EventAggregator.Publish<T>(req, true, subId);

            // The same object is returned, now carrying the id that replies will be matched on.
            return req;
        }

        /// <summary>
        /// 获取进程交互消息对象
        /// </summary>
        /// <param name="szWorkID"></param>
        /// <returns></returns>
        public MsgUnit GetMsgUnit(string szWorkID)
        {
            MsgUnit mgUnit = null;

            // Returns null when the WorkID is unknown, including after the unit was removed by
            // DelMsgUnit.
            MsgUnitDict.TryGetValue(szWorkID, out mgUnit);

            return mgUnit;
        }

        /// <summary>
        /// 添加进程交互消息
        /// </summary>
        /// <param name="value"></param>
        public void AddMsgUnit(MsgUnit value)
        {
            if (MsgQueue != null)
            {
                // Set comes after Enqueue so the woken loop sees the item; an AutoResetEvent stays
                // signalled while the loop is busy draining, so the wake-up is not lost.
                MsgQueue.Enqueue(value);
                ConEvent.Set();
            }
        }

        /// <summary>
        /// 添加返回结果数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rsps"></param>
        /// <returns></returns>
        public bool AddMsgRspData<T>(List<T> rsps)
            where T : IRequest
        {
            // An empty list returns false; the whole list is routed by the first item's RequestID.
            if (rsps.Count > 0)
            {
                int reqId = rsps.ElementAt(0).RequestID;

                string szWorkId = string.Empty;
                if (ReqMsgUnitDict.TryGetValue(reqId, out szWorkId))
                {
                    string tpWorkId = string.Empty;
                    // The mapping is removed on first use, so a second reply with the same id
                    // finds nothing and returns false.
                    ReqMsgUnitDict.TryRemove(reqId, out tpWorkId);

                    MsgUnit msgUnit = null;
                    if (MsgUnitDict.TryGetValue(szWorkId, out msgUnit))
                    {
                        // If the id is one of the unit's sub-requests, the data goes to that sub
                        // entry; otherwise it is treated as the unit's own final result and
                        // published.
                        if (msgUnit.SubDict.ContainsKey(reqId))
                        {
                            msgUnit.AddSubRspBase<T>(rsps);
                        }
                        else
                        {
                            msgUnit.SetRsponse<T>(rsps);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 添加返回结果数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rsps"></param>
        /// <returns></returns>
        public bool AddMsgRspData<T>(MsgInfo<T> rsps)
        {
            // Same routing as the list overload, for a single wrapped reply; the sub-request path
            // passes only DataObj, while the other path passes the whole MsgInfo.
            int reqId = rsps.RequestID;

            string szWorkId = string.Empty;
            if (ReqMsgUnitDict.TryGetValue(reqId, out szWorkId))
            {
                string tpWorkId = string.Empty;
                ReqMsgUnitDict.TryRemove(reqId, out tpWorkId);

                MsgUnit msgUnit = null;
                if (MsgUnitDict.TryGetValue(szWorkId, out msgUnit))
                {
                    

                    if (msgUnit.SubDict.ContainsKey(reqId))
                    {
                        msgUnit.AddSubRspBase<T>(reqId,rsps.DataObj);
                    }else
                    {
                        msgUnit.SetRsponse<MsgInfo<T>>(rsps);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置请求消息对象
        /// </summary>
        /// <param name="reqId"></param>
        /// <param name="workId"></param>
        public void SetReqMsgUnit(int reqId, string workId)
        {
            // TryAdd keeps the first WorkID if the id is already mapped.
            ReqMsgUnitDict.TryAdd(reqId, workId);
        }

        /// <summary>
        /// 删除消息工作
        /// </summary>
        /// <param name="szWorkID"></param>
        public void DelMsgUnit(string szWorkID)
        {
            // Null or empty ids are ignored, and removing an unknown id does nothing.
            if (szWorkID == null || szWorkID == string.Empty)
            {
                return;
            }

            if (MsgUnitDict.ContainsKey(szWorkID))
            {
                MsgUnit mgUnit;
                MsgUnitDict.TryRemove(szWorkID, out mgUnit);
            }
        }

        /// <summary>
        /// 监控消息循环入口
        /// </summary>
        private void TaskLoop()
        {
            MsgUnit msgUnit = null;

            // Drains the whole queue, then sleeps on ConEvent until the next AddMsgUnit.
            while (m_bTaskLoop)
            {
                while (MsgQueue.Count > 0)
                {
                    if (MsgQueue.TryDequeue(out msgUnit))
                    {
                        // Units queued without a WorkID get a new work_N id here, so WorkID can be
                        // relied on only from Init onward.
                        if (msgUnit.WorkID == null || msgUnit.WorkID == string.Empty)
                        {
                            msgUnit.WorkID = this.WorkId;
                        }

                        // A unit with no msgWork is dequeued but neither stored nor initialised,
                        // so it is dropped.
                        if (msgUnit.msgWork != null)
                        {
                            // Stored before Init, so replies to sub-requests issued during Init find it.
                            MsgUnitDict.TryAdd(msgUnit.WorkID, msgUnit);
                            msgUnit.msgWork.Init(msgUnit);
                        }
                    }
                }

                ConEvent.WaitOne();
            }
        }
    }
}
