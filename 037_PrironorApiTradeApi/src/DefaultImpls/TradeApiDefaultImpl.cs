using System;
using System.Diagnostics;
using System.Reflection;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.TradeApi.FutuImpl;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.VELMENIA.Request;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;

namespace DefaultImpls
{
    /// <summary>
    /// Heli connector for server versions that have no adapter of their own: the VELMENIA
    /// implementation as it stands, without the version-specific overrides, and with the counter's
    /// contract query, which the login sends to load the account's contracts.
    /// </summary>
    internal class TradeApiDefaultImpl : ClientTradeApiUfxVELMENIAImpl
    {
        public TradeApiDefaultImpl(UserBase user, ServerConfig server)
            : base(user, server)
        {
        }

        /// <summary>
        /// 查询合约代码: the counter's contract table (8106011), asked page after page while a reply
        /// names where the next page starts, as the version-0 connector asks it.
        /// </summary>
        public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            MethodBase method = new StackFrame(0).GetMethod();
            return new RequestHelper<Req8106011, Rsp8106011>(new Req8106011
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,
                ExchangeType = req.ExchangeType,
                FutuCode = req.Code,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr
            }, (obj, isEnd) =>
            {
                var rsp = obj as Rsp8106011;
                bool end = isEnd && string.IsNullOrEmpty(rsp.PositionStr);
                if (isEnd && !end)
                {
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                callback?.Invoke(TransformData.FutuCodeInfoToHQCode(rsp), end);
            }).Execute(T2Comm);
        }
    }
}
