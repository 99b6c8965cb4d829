/*
 * Holds one unit of work for BusinessFrameImpl: the original request, its sub-requests and their
 * replies, and it publishes the final result. After BusinessFrameImpl calls msgWork.Init, the work
 * may send sub-requests with AddSubReq, which records each one under a fresh id in SubDict and
 * maps that id to this unit's WorkID. Replies are routed back into the AddSubRspBase overloads,
 * which mark sub entries done and call msgWork.Ready once no entry is pending. A result given to
 * SetRsponse goes through a Push overload, which removes this unit from BusinessFrameImpl and
 * publishes the result through the event aggregator. reqLock serialises sub-request and reply
 * bookkeeping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;


using System.Collections.Concurrent;

namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// 消息处理框架-消息结果
    /// </summary>
    public class MsgUnit : MsgUnitBase
    {
        /// <summary>
        /// 当前消息唯一作业标识
        /// </summary>
        public string WorkID;

        /// <summary>
        /// 父消息处理标识
        /// </summary>
        public string PreSubID;

        /// <summary>
        /// 请求与结果同步对象
        /// </summary>
        private Object reqLock;

        /// <summary>
        /// The msg work
        /// </summary>
        public IMsgWork msgWork;

        /// <summary>
        /// 子消息请求字典
        /// </summary>
        public Dictionary<int, MsgUnitBase> SubDict;

        /// <summary>
        /// 初始化 <see cref="MsgUnit"/> 类的新实例
        /// </summary>
        public MsgUnit(IRequest r, string subId, IMsgWork work)
        {
            this.reqLock = new Object();

            // Uses the singleton's counter, which sub-requests also use, so the unit's own id
            // never clashes with an id handed out by AddSubReq.
            if (r.RequestID == 0)
                r.RequestID = BusinessFrameImpl.GetInstance().RequestID;

            IsOk = false;
            // A null PreSubID makes Push publish with the work's SubID only; a non-null one is
            // passed as an extra argument.
            PreSubID = subId;

            Req = r;
            msgWork = work;

            // Keyed by sub-request id and filled only by AddSubReq.
            SubDict = new Dictionary<int, MsgUnitBase>();
        }

        /// <summary>
        /// 添加子请求消息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rd"></param>
        public void AddSubReq<T>(T rd) where T : IRequest
        {
            lock (reqLock)
            {
                // Any id the caller set is overwritten with a fresh one.
                rd.RequestID = BusinessFrameImpl.GetInstance().RequestID;
                var unit = new MsgUnitBase
                {
                    Req = rd,
                    IsOk = false
                };
                // The entry is in SubDict and the id is mapped to WorkID before Publish, so a
                // reply can be routed; WorkID must already be set, which holds from Init onward.
                SubDict[rd.RequestID] = unit;

                BusinessFrameImpl.GetInstance().SetReqMsgUnit(rd.RequestID, WorkID);

                // The lock is still held here, so a reply handled on another thread waits in
                // AddSubRspBase until this method returns.
                UcfContext.EventAggregator.Publish(rd, true, this.msgWork.SubID);
            }
        }

        /// <summary>
        /// 设置消息返回结果
        /// </summary>
        /// <typeparam name="B"></typeparam>
        /// <param name="rb"></param>
        /// <param name="isEnd"></param>
        public void SetRsponse<B>(B rb, bool isEnd) where B : IRequest
        {
            // Shares reqLock with AddSubReq and AddSubRspBase, so results, sub-requests and
            // sub-replies are never recorded at the same time.
            lock (reqLock)
            {
                Rsps.Add(rb);
                // Results accumulate across calls; only the call with isEnd true marks the unit
                // done and publishes everything collected.
                if (isEnd)
                {
                    IsOk = true;

                    Push<B>();
                }
            }
        }

        /// <summary>
        /// 设置消息返回结果
        /// </summary>
        /// <typeparam name="B"></typeparam>
        /// <param name="rb"></param>
        public void SetRsponse<B>(B rb)
        {
            // Publishes at once without setting IsOk, unlike the list and dictionary overloads.
            Push<B>(rb);
        }

        /// <summary>
        /// 设置消息返回结果
        /// </summary>
        /// <typeparam name="B"></typeparam>
        /// <param name="rbs"></param>
        public void SetRsponse<B>(List<B> rbs)
        {
            IsOk = true;

            Push<B>(rbs);
        }

        /// <summary>
        /// Marks the unit done and publishes the dictionary itself.
        /// </summary>
        public void SetRsponse<M,N>(Dictionary<M,N> rbs)
        {
            IsOk = true;

            Push<M,N>(rbs);
        }
        /// <summary>
        /// 设置消息返回结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rbs"></param>
        public void SetRsponse<T>(ObservableCollection<T> rbs) where T : IRequest
        {
            IsOk = true;
            Push<T>(rbs);
        }

        /// <summary>
        /// 添加子消息请求结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rb"></param>
        /// <param name="isEnd"></param>
        public void AddSubRspBase<T>(T rb, bool isEnd) where T : IRequest
        {

            lock (reqLock)
            {
                // A reply for an unknown id is not stored, but the readiness check below still
                // runs.
                if (SubDict.Keys.Contains(rb.RequestID))
                {
                    SubDict[rb.RequestID].Rsps.Add(rb);
                    if (isEnd)
                    {
                        SubDict[rb.RequestID].IsOk = true;
                    }
                }

                // True when every sub entry is done, and also when SubDict is empty; e.g. with
                // sub-requests 5 and 6, a reply for 5 alone does not call Ready, and the later
                // reply for 6 does.
                if (!SubDict.Values.Any(r => !r.IsOk))
                {
                    msgWork.Ready(this);
                }
            }
        }

        /// <summary>
        /// 添加子消息请求结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="reqid"></param>
        /// <param name="rb"></param>
        public void AddSubRspBase<T>(int reqid, T rb)
        {

            lock (reqLock)
            {
                // A single reply always completes its sub entry, unlike the isEnd overload.
                if (SubDict.Keys.Contains(reqid))
                {
                    SubDict[reqid].Rsps.Add(rb);
                    SubDict[reqid].IsOk = true;
                }

                if (!SubDict.Values.Any(r => !r.IsOk))
                {
                    msgWork.Ready(this);
                }
            }
        }

        /// <summary>
        /// 添加子消息请求结果集
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rbs"></param>
        public void AddSubRspBase<T>(List<T> rbs) where T : IRequest
        {
            lock (reqLock)
            {
                // An empty list changes nothing and skips the readiness check.
                if (rbs.Count > 0)
                {
                    if (SubDict.Keys.Contains(rbs[0].RequestID))
                    {
                        foreach (var rb in rbs)
                        {
                            // Each item is stored under its own RequestID, but only the first
                            // item's entry is marked done.
                            SubDict[rb.RequestID].Rsps.Add(rb);
                        }
                        SubDict[rbs[0].RequestID].IsOk = true;
                    }

                    if (!SubDict.Values.Any(r => !r.IsOk))
                    {
                        msgWork.Ready(this);
                    }
                }

            }
        }

        /// <summary>
        /// 添加子消息请求结果集
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="reqId"></param>
        /// <param name="rbs"></param>
        public void AddSubRspBase<T>(int reqId, List<T> rbs) where T : IRequest
        {
            lock (reqLock)
            {
                // All items go to the entry for reqId, whatever their own RequestID.
                if (SubDict.Keys.Contains(reqId))
                {
                    foreach (var rb in rbs)
                    {
                        SubDict[reqId].Rsps.Add(rb);
                    }
                    SubDict[reqId].IsOk = true;
                }

                if (!SubDict.Values.Any(r => !r.IsOk))
                {
                    msgWork.Ready(this);
                }
            }
        }

        public void Push<T>()
        {
            // With several results they are cast to T and sent as one ObservableCollection; with
            // exactly one, that item is sent alone. SetRsponse adds a result before calling this,
            // so Rsps holds at least one item there.
            if (Rsps.Count > 1)
            {
                ObservableCollection<T> coll = new ObservableCollection<T>();
                foreach (var r in Rsps)
                {
                    coll.Add((T)r);
                }
                Push<T>(coll);
            }
            else
            {
                Push<T>((T)Rsps.ElementAt(0));
            }
        }

        /// <summary>
        /// 消息返回请求
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        public void Push<T>(T obj)
        {
            MsgInfo<T> msg = new MsgInfo<T>(obj);
            // Stamped with this unit's own request id, so the receiver's AddMsgRspData can route
            // it back to the waiting unit.
            msg.RequestID = Req.RequestID;

            //删除操作
            BusinessFrameImpl.GetInstance().DelMsgUnit(WorkID);

            //发布事件
            if (PreSubID != null)
            {
                // The unit was already removed from BusinessFrameImpl, so GetMsgUnit with this
                // WorkID returns null from here on.
                UcfContext.EventAggregator.Publish(msg, true, this.msgWork.SubID, this.PreSubID);
            }
            else
            {
                UcfContext.EventAggregator.Publish(msg, true, this.msgWork.SubID);
            }
        }

        public void Push<M>(List<M> list)
        {
            // Same removal-then-publish order as the single-item Push.
            MsgInfo<List<M>> msg = new MsgInfo<List<M>>(list);
            msg.RequestID = Req.RequestID;

            //删除操作
            BusinessFrameImpl.GetInstance().DelMsgUnit(WorkID);

            //发布事件
            if (PreSubID != null)
            {
                UcfContext.EventAggregator.Publish(list, true, this.msgWork.SubID, this.PreSubID);
            }
            else
            {
                UcfContext.EventAggregator.Publish(list, true, this.msgWork.SubID);
            }
        }

        public void Push<M,N>(Dictionary<M,N> dict)
        {
            MsgInfo<Dictionary<M,N>> msg = new MsgInfo<Dictionary<M,N>>(dict);
            msg.RequestID = Req.RequestID;

            //删除操作
            BusinessFrameImpl.GetInstance().DelMsgUnit(WorkID);

            //发布事件
            if (PreSubID != null)
            {
                UcfContext.EventAggregator.Publish(dict, true, this.msgWork.SubID, this.PreSubID);
            }
            else
            {
                UcfContext.EventAggregator.Publish(dict, true, this.msgWork.SubID);
            }
        }
        /// <summary>
        /// Used by Push&lt;T&gt;() for multiple results; like the list and dictionary overloads, it
        /// publishes the collection itself.
        /// </summary>
        public void Push<T>(ObservableCollection<T> coll)
        {
            MsgInfo<ObservableCollection<T>> msg = new MsgInfo<ObservableCollection<T>>(coll );
            msg.RequestID = Req.RequestID;

            //删除操作
            BusinessFrameImpl.GetInstance().DelMsgUnit(WorkID);

            //发布事件
            if (PreSubID != null)
            {
                UcfContext.EventAggregator.Publish(coll , true, this.msgWork.SubID, this.PreSubID);
            }
            else
            {
                UcfContext.EventAggregator.Publish(coll , true, this.msgWork.SubID);
            }
        }
    }
}
