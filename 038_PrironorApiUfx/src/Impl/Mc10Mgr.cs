/*
 * Routes subscription requests and their replies over a T2 connection through one shared instance.
 * Subscribe stamps the request with an operator station and a request ID, and records the request
 * callback and response type under that ID. For function 620001 it also records a push handler per
 * connection and issue type and hooks OnPublish onto the connection. SubCallBack consumes the
 * one-shot reply entry by sender ID and turns each reply row into a response object. OnPublish
 * turns later pushed messages into objects of the push type for the registered handler.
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
    public class Mc10Mgr
    {
        /// <summary>
        /// Created on the first call to Instance and kept for the life of the process.
        /// </summary>
        static Mc10Mgr instance = null;

        /// <summary>
        /// Push handlers keyed first by connection, then by issue type; each entry pairs the type
        /// to instantiate for a pushed row with the callback that receives it.
        /// </summary>
        ConcurrentDictionary<CommunicationHelper,
            ConcurrentDictionary<int, Tuple<Type, Action<object>>>>
            SendKeyRspInfoMap = null;
        /// <summary>
        /// Reply handlers keyed by request ID, which SubCallBack matches against the reply's sender
        /// ID and removes on use.
        /// </summary>
        ConcurrentDictionary<int, Tuple<Action<object>, Type>> SenderIDKeyRspTypeMap = null;
        int nBase = 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Mc10Mgr()
        {
            SendKeyRspInfoMap = new ConcurrentDictionary<CommunicationHelper,
            ConcurrentDictionary<int, Tuple<Type, Action<object>>>>();
            SenderIDKeyRspTypeMap = new ConcurrentDictionary<int, Tuple<Action<object>, Type>>();
            // Postfix increment in Subscribe gives 999000 to the first request that arrives with
            // RequestID 0, then 999001, and so on.
            nBase = 999000;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mc10Mgr Instance()
        {
            if (instance == null)
            {
                instance = new Mc10Mgr();
            }
            return instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Subscribe<RspData, McData>(CommunicationHelper comm, IApiMcReq req, Action<object> reqCb, Action<object> pushCb)
            where RspData : IApiRsp, new() where McData : IApiRsp
        {
            // Returns -1 without registering or sending anything when there is no connected
            // helper.
            if (comm == null || !comm.IsConnected()) return -1;
            string strIp = string.Empty;
            // Only the part of RealAddress before the first colon goes into OpStation, so
            // host:port with SelfMac M becomes host||M.
            string[] ipstrs = comm.RealAddress.Split(':');
            if (ipstrs.Length > 0)
                strIp = ipstrs[0];
            else
                strIp = comm.RealAddress;

            req.OpStation = strIp + "||" + comm.SelfMac;
            if (req.RequestID == 0)
            {
                req.RequestID = nBase++;
            }

            // Only function 620001 registers a push handler and points the connection's
            // OnT2Publish at OnPublish; the assignment replaces whatever delegate was set before.
            if (req.FunctionID == 620001)
            {
                //主题订阅推送数据
                if (!SendKeyRspInfoMap.ContainsKey(comm))
                {
                    SendKeyRspInfoMap[comm] = new ConcurrentDictionary<int, Tuple<Type, Action<object>>>();
                }
                var cc = SendKeyRspInfoMap[comm];
                // Only the first push callback registered for an issue type on a connection is
                // kept; later subscriptions with the same issue type reuse it.
                if (!cc.ContainsKey(req.IssueType))
                {
                    cc[req.IssueType] = new Tuple<Type, Action<object>>(typeof(McData), pushCb);
                }
                //注册接受数据回调
                comm.OnT2Publish = new Action<CommunicationHelper, IT2ESBMessage>(this.OnPublish);
            }

            Tuple<Action<object>, Type> kvpWrapper = new Tuple<Action<object>, Type>(reqCb, typeof(RspData));

            // If the request ID is already registered, the earlier callback stays, the failure is
            // only logged, and the request is still sent.
            if (!SenderIDKeyRspTypeMap.TryAdd(req.RequestID, kvpWrapper))
            {
                NLogger.LogSysDebug("register rsp callback faild", "");
            }

            // Replies come back through SubCallBack; the result of AsyncSendEx is returned
            // unchanged.
            return comm.AsyncSendEx(req, this.SubCallBack, -1, -1,-1,-1);
        }

        //t2 sdk push回调
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPublish(CommunicationHelper comm, IT2ESBMessage esb)
        {
            if (comm == null || esb == null)
            {
                NLogger.LogSysDebug("Publish type is t2flag", "");
                return;
            }
            int issueType = esb.IssueType;
            // Issue type 11 carries a raw body, which is wrapped into a fresh packer as one raw
            // field and unpacked again so the registered type can parse it as a single row, giving
            // one callback per message.
            if (issueType == 11)
            {
                //t2flag
                byte[] bytes = esb.GetContent();
                if (SendKeyRspInfoMap.ContainsKey(comm) && SendKeyRspInfoMap[comm].ContainsKey(issueType))
                {
                    IT2Packer packer = comm.GetT2Packer(2);
                    packer.BeginPack();
                    packer.AddField("FUNCTION_RAW", T2PackerFieldType.TYPE_RAW, 16000000, 4);
                    packer.AddValue(bytes);
                    packer.EndPack();
                    if (packer.PackerBuffer != null && packer.PackerBuffer.Length > 0)
                    {
                        IT2UnPacker unpacker = comm.GetT2UnPacker(packer.PackerBuffer);
                        Type rspType = SendKeyRspInfoMap[comm][issueType].Item1;
                        Action<object> cb = SendKeyRspInfoMap[comm][issueType].Item2;
                        IApiRsp rspObj = (IApiRsp)Activator.CreateInstance(rspType);
                        rspObj.Parser(unpacker, comm.GetT2());
                        cb(rspObj);
                        comm.ReleaseT2UnPacker(unpacker);
                    }
                    // The unpacker and the packer are both handed back to the connection before
                    // returning.
                    comm.ReleaseT2Packer(packer);
                }
                return;
            }

            // Other issue types read the content first and fall back to the key info; each row
            // yields a new object and a separate callback, and nothing is delivered when
            // ReturnCode is nonzero or no handler is registered.
            IT2UnPacker unpacker2 = comm.GetT2UnPacker(esb.GetContent());
            if (unpacker2 == null)
            {
                unpacker2 = comm.GetT2UnPacker(esb.GetKeyInfo());
            }
            if (esb.ReturnCode == 0 && unpacker2 != null &&
                SendKeyRspInfoMap.ContainsKey(comm) &&
                SendKeyRspInfoMap[comm].ContainsKey(issueType)
                )
            {
                Type rspType = SendKeyRspInfoMap[comm][issueType].Item1;
                Action<object> cb = SendKeyRspInfoMap[comm][issueType].Item2;
                while (!unpacker2.IsEmpty && !unpacker2.IsEOF)
                {
                    IApiRsp rspObj = (IApiRsp)Activator.CreateInstance(rspType);
                    rspObj.Parser(unpacker2, comm.GetT2());
                    cb(rspObj);
                    unpacker2.Next();
                }
            }
            // Released even when no handler matched.
            comm.ReleaseT2UnPacker(unpacker2);
        }

        //t2 conn  api require the sigle callback for each request
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubCallBack(CommunicationHelper comm, IT2ESBMessage esb)
        {
            if (esb == null) return;
            // Key info is tried before content here, the reverse of the order in OnPublish.
            IT2UnPacker unpacker = comm.GetT2UnPacker(esb.GetKeyInfo());
            if (unpacker == null)
            {
                unpacker = comm.GetT2UnPacker(esb.GetContent());
            }
            Tuple<Action<object>, Type> kvpWrapper;

            // TryRemove makes each registered callback one-shot: the first reply with a matching
            // sender ID consumes it, and replies with no entry are dropped.
            if (SenderIDKeyRspTypeMap.TryRemove(esb.SenderID, out kvpWrapper))
            {
                try
                {
                    if (esb.ReturnCode == 0 && unpacker != null)
                    {
                        IApiRsp rspObj = null;

                        // Each reply row becomes a new instance of the registered response type
                        // and is delivered separately.
                        while (!unpacker.IsEmpty && !unpacker.IsEOF)
                        {
                            rspObj = (IApiRsp)Activator.CreateInstance(kvpWrapper.Item2);
                            rspObj.Parser(unpacker, comm.GetT2());
                            //回调函数两个用途。一是直接给一些订阅请求应答使用，一个是给一些类标识已获取行情使用
                            kvpWrapper?.Item1?.Invoke(rspObj);
                            unpacker.Next();
                        }
                    }
                    else if (esb.ErrorNo != 0)
                    {
                        // On error a single object carrying only ErrorNo and ErrorInfo is
                        // delivered; a nonzero ReturnCode with ErrorNo 0 delivers nothing, though
                        // the entry is already removed.
                        IApiRsp rspObj = (IApiRsp)Activator.CreateInstance(kvpWrapper.Item2);
                        rspObj.ErrorInfo = esb.ErrorInfo;
                        rspObj.ErrorNo = esb.ErrorNo;
                        kvpWrapper?.Item1?.Invoke(rspObj);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from parsing or from the callback are logged, so the unpacker
                    // below is still released.
                    NLogger.LogSysError(ex, "sub callback exception");
                }
            }

            comm.ReleaseT2UnPacker(unpacker);
        }
    }
}
