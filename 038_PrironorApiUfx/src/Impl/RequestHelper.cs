/*
 * Sends one API request over a T2 connection and turns the reply message into typed response
 * objects for a caller callback. Execute sends asynchronously with T2CallBack as the reply
 * handler, while ExecuteSync waits in SyncSend and returns its result directly. T2CallBack
 * collects every response object first and then calls the callback once per object, flagging the
 * final one, so callers can detect the end of a multi-row reply. RequestHelper2 keeps the same
 * send path but reports a shared RspInfo error summary and the request ID with each row.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

namespace Prironor.Api.Ufx.Impl
{
    public class RequestHelper<Req, Rsp> : IRequestExec where Req : IApiReq where Rsp : IApiRsp, new()
    {
        /// <summary>
        /// Request sent by both Execute paths; its OpStation may be filled in before sending.
        /// </summary>
        IApiReq ApiReq = null;
        /// <summary>
        /// Set by Execute or ExecuteSync and used by T2CallBack to get and release unpackers, so
        /// one of them must run before a reply arrives.
        /// </summary>
        protected Prironor.Api.Ufx.T2Conn.CommunicationHelper CommHelper;
        /// <summary>
        /// Receives each response object together with whether it is the last one of the reply.
        /// </summary>
        Action<object, bool> OnRspAction = null;
        /// <summary>
        /// Passed straight to AsyncSendEx; -1 unless the caller supplies a value.
        /// </summary>
        int nSystemNo = -1;
        int nSubSystemNo = -1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RequestHelper(IApiReq req, Action<object, bool> rspFunc, int _systemNo = -1, int _subSystemNo = -1)
        {
            ApiReq = req;
            OnRspAction = rspFunc;

            nSystemNo = _systemNo;
            nSubSystemNo = _subSystemNo;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Execute(CommunicationHelper comm)
        {
            // -2 signals a missing or disconnected connection.
            if (comm == null || !comm.IsConnected()) return -2;

            CommHelper = comm;
            if (CommHelper != null)
            {
                string strIp = string.Empty;
                string[] ipstrs = CommHelper.RealAddress.Split(':');
                if (ipstrs.Length > 0)
                    strIp = ipstrs[0];
                else
                    strIp = CommHelper.RealAddress;

                // A caller-supplied OpStation is kept; otherwise it becomes host||SelfMac, where
                // host is the part of RealAddress before the first colon.
                if (string.IsNullOrEmpty(ApiReq.OpStation))
                {
                    ApiReq.OpStation = strIp + "||" + CommHelper.SelfMac;
                }
                // Returns AsyncSendEx's result; the reply is delivered later through T2CallBack.
                return CommHelper.AsyncSendEx(ApiReq, T2CallBack, nSystemNo, nSubSystemNo,-1,-1);
            }
            NLogger.LogBusiError("AsyncSend事务" + ApiReq.FunctionID + "失败T2Comm Is Null", "");
            return -1;
        }

        /// <summary>
        /// 同步发送
        /// </summary>
        /// <param name="comm"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteSync(CommunicationHelper comm)
        {
            // Unlike Execute, this does not check IsConnected and always overwrites OpStation.
            CommHelper = comm;
            if (CommHelper != null)
            {
                string strIp = string.Empty;
                string[] ipstrs = CommHelper.RealAddress.Split(':');
                if (ipstrs.Length > 0)
                    strIp = ipstrs[0];
                else
                    strIp = CommHelper.RealAddress;

                ApiReq.OpStation = strIp + "||" + CommHelper.SelfMac;
                // Waits with a timeout argument of 3000 and returns SyncSend's result; a null
                // helper yields null.
                return CommHelper.SyncSend<Rsp>(ApiReq, (uint)3000, -1, -1, -1, -1);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void T2CallBack(object sender, IT2ESBMessage esbmsg)
        {
            // Parsing takes GetT2 from the sender, while unpackers come from CommHelper.
            CommunicationHelper comm = sender as CommunicationHelper;
            // Responses are collected first so the last one can be flagged before any callback
            // runs.
            List<Rsp> rspObjs = new List<Rsp>();
            int functionId = esbmsg.FunctionID;
            //用错误码来判断，对于缺少行情可能会有限制，直接返回T2Exception需改造xfconn，先以T2callback最后一个占位空的rspObj形式返回
            if (esbmsg.ReturnCode == 0)
            {
                //默认为自定义包
                IT2UnPacker unpacker = CommHelper.GetT2UnPacker(esbmsg.GetContent());
                // With no unpacker, exactly one object is produced: an error object when ErrorNo
                // is set, otherwise a placeholder carrying only RequestID.
                if (unpacker == null)
                {
                    string strMsg = string.Format("事务{0}响应收到但是调用GetT2UnPacker为空", esbmsg.FunctionID);
                    NLogger.LogBusiError(strMsg, "");
                    // When there is no unpacker and ErrorNo is 0, a placeholder object is added so
                    // OnRspAction still gets a final call.
                    if (esbmsg.ErrorNo != 0)
                    {
                        Rsp rspObj = new Rsp();
                        int nError = esbmsg.ErrorNo != 0 ? esbmsg.ErrorNo : esbmsg.ReturnCode;

                        rspObj.ErrorNo = nError;
                        rspObj.ErrorInfo = esbmsg.ErrorInfo;
                        rspObj.RequestID = esbmsg.SenderID;
                        rspObjs.Add(rspObj);
                    }
                    else
                    {
                        Rsp emptyObj = new Rsp();
                        emptyObj.RequestID = esbmsg.SenderID;
                        rspObjs.Add(emptyObj);
                    }
                }
                else
                {
                    // An empty or finished unpacker still yields one placeholder, so the callback
                    // fires once with bLast true.
                    if (unpacker.IsEOF || unpacker.IsEmpty)
                    {
                        Rsp emptyObj = new Rsp();
                        emptyObj.RequestID = esbmsg.SenderID;
                        rspObjs.Add(emptyObj);
                    }

                    // Each remaining row becomes one object stamped with the sender ID as its
                    // RequestID.
                    while (!unpacker.IsEOF)
                    {
                        Rsp rspObj = new Rsp();
                        rspObj.RequestID = esbmsg.SenderID;
                        rspObj.Parser(unpacker, comm.GetT2());
                        rspObjs.Add(rspObj);
                        unpacker.Next();
                    }
                }
                //释放
                CommHelper.ReleaseT2UnPacker(unpacker);
            }
            else
            {
                // A failed reply always produces exactly one object.
                Rsp rspObj = new Rsp();
                rspObj.RequestID = esbmsg.SenderID;

                // With ErrorNo 0, the code and text are read from the error_no and error_info
                // fields of the content, defaulting to 0 and empty, before the rest is parsed into
                // the same object.
                if (esbmsg.ErrorNo == 0)
                {
                    IT2UnPacker unpacker = CommHelper.GetT2UnPacker(esbmsg.GetContent());
                    if (unpacker != null)
                    {
                        rspObj.ErrorNo = unpacker.GetInt("error_no", 0);
                        rspObj.ErrorInfo = unpacker.GetStr("error_info", "");
                        rspObj.Parser(unpacker, comm.GetT2());
                    }
                    //释放
                    CommHelper.ReleaseT2UnPacker(unpacker);
                }
                else
                {
                    // Otherwise the message's own error number and text are used.
                    int nError = esbmsg.ErrorNo != 0 ? esbmsg.ErrorNo : esbmsg.ReturnCode;

                    rspObj.ErrorNo = nError;
                    rspObj.ErrorInfo = esbmsg.ErrorInfo;
                }
                rspObjs.Add(rspObj);


            }

            // Example: three rows give calls with bLast false, false, true; a null OnRspAction
            // skips delivery entirely, as happens in RequestHelper2.
            for (int i = 0; i < rspObjs.Count; i++)
            {
                Rsp rspObj = rspObjs[i];
                if (OnRspAction != null)
                {
                    bool bLast = i == rspObjs.Count - 1 ? true : false;
                    OnRspAction(rspObj, bLast);
                }
            }
        }

        

    }

    /// <summary>
    /// Variant whose callback receives an RspInfo error summary, the response row, the request ID
    /// and the last-row flag; the base callback is set to null so only this override delivers.
    /// </summary>
    public class RequestHelper2<Req, Rsp> : RequestHelper<Req, Rsp> where Req : IApiReq where Rsp : IApiRsp, new()
    {
        protected Action<RspInfo, object,int, bool> OnRspAction2 = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RequestHelper2(IApiReq req, Action<RspInfo, object,int, bool> rspFunc, int _systemNo = -1, int _subSystemNo = -1) :
            base(req, null, _systemNo, _subSystemNo)
        {
            OnRspAction2 = rspFunc;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void T2CallBack(object sender, IT2ESBMessage esbmsg)
        {
            CommunicationHelper comm = sender as CommunicationHelper;
            // One RspInfo instance is shared by every callback for this reply.
            RspInfo rspInfo = new RspInfo();
            rspInfo.ErrorNo = 0;
            int nRequestId = esbmsg.SenderID;
            List<Rsp> rspObjs = new List<Rsp>();
            //解释返回包
            IT2UnPacker unpacker = CommHelper.GetT2UnPacker(esbmsg.GetContent());
            // The summary is filled before any Next call, so for a failed reply error_no and
            // error_info are read at the unpacker's starting position.
            SetRspInfo(esbmsg.ReturnCode, esbmsg.ErrorNo, esbmsg.ErrorInfo, unpacker, rspInfo);
            //默认为自定义包
            //如果有数据就解数据
            if (unpacker != null)
            {
                // Rows are parsed regardless of ReturnCode, so a failed reply whose content has
                // rows still delivers them alongside the error summary.
                while (!unpacker.IsEOF)
                {
                    Rsp rspObj = new Rsp();
                    rspObj.RequestID = esbmsg.SenderID;
                    rspObj.Parser(unpacker, comm.GetT2());
                    rspObjs.Add(rspObj);
                    unpacker.Next();
                }
            }

            //释放
            CommHelper.ReleaseT2UnPacker(unpacker);

            //有些空回复的应用，一次回调都不被调用
            if (rspObjs.Count == 0)
            {
                // With no rows the callback still runs once, with null data and bLast true.
                OnRspAction2?.Invoke(rspInfo, null, nRequestId, true);
                return;
            }

            for (int i = 0; i < rspObjs.Count; i++)
            {
                Rsp rspObj = rspObjs[i];
                bool bLast = i == rspObjs.Count - 1 ? true : false;
                // Every row receives the same rspInfo and request ID; only the final row has bLast
                // true.
                OnRspAction2?.Invoke(rspInfo, rspObj, nRequestId, bLast);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetRspInfo(int returnCode, int errorCode, string errorInfo, IT2UnPacker unpacker, RspInfo rspInfo)
        {
            // ReturnCode 0 means success regardless of the error code; otherwise the error comes
            // from the packed error fields when a body was unpacked, else from the message's own
            // values.
            if (returnCode == 0)
            {
                //解析T2返回码
                rspInfo.ErrorNo = 0;
                rspInfo.ErrorInfo = string.Empty;
            }
            else
            {
                //解析T2返回码
                //内层解包
                if (unpacker != null)
                {
                    rspInfo.ErrorNo = unpacker.GetInt("error_no");
                    rspInfo.ErrorInfo = unpacker.GetStr("error_info");
                }
                else//无内层解包
                {
                    rspInfo.ErrorNo = errorCode;
                    rspInfo.ErrorInfo = errorInfo;
                }
            }
        }


    }
}
