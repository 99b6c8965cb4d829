/*
 * Implements the account, bank and system query calls of the trade API for a UFX futures back end.
 * Every method follows the same path: build a numbered UFX request, wrap it in a RequestHelper
 * together with a local adapter and the same pair of -1 arguments, then return the result of
 * Execute on the shared communicationHelper. Session fields such as branch, fund account, password
 * and token mostly come from the shared User, and the query-specific fields come from the caller's
 * req. The adapter casts the untyped reply to the API's response type and passes it to the
 * caller's callback along with the last-record flag. The login-log call also gathers details about
 * the local machine, and the journal query uses a second helper type that has a four-argument
 * callback.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// 基于ufx实现的客户端交易api。
    /// </summary>
    public partial class ClientTradeApiUfxFutuImpl : ClientTradeApi
    {

        /// <summary>
        /// 银证可转账户信息查询。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="cb">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqBankInfoQry(ReqBankinfoQry req, Action<RspBankinfoQry, bool> cb)
        {
            // The fund account, password, token and branch fields all come from User, and only
            // MoneyType and RequestID come from req, so this query always runs for the logged-in
            // account. Because the values are read from User at call time, a call made before User
            // is filled sends whatever those properties hold at that moment. HandleBankInfoQuery
            // is passed as a method group before its declaration below; C# allows this for local
            // functions.
            var reqHelper = new RequestHelper<Req332213, Rsp332213>(
                 new Req332213()
                 {
                     BranchNo = User.BranchNo, FundAccount = User.AccountID, MoneyType = req.MoneyType,
                    OpBranchNo = User.OpBranchNo, OpEntrustWay = User.OpEntrustWay, Password = User.Password,
                     RequestID = req.RequestID,
                     UserToken = User.UserToken
                 },
                 HandleBankInfoQuery,-1,-1);
            // The returned int is what Execute produces; by the contract above, 0 means success.
            // The reply data itself reaches the caller only through cb.
            return reqHelper.Execute(communicationHelper);
            // Adapts the helper's untyped (object, bool) callback to the typed cb. The cast throws
            // InvalidCastException if the delivered object is not an RspBankinfoQry, and a null
            // rsp passes through as null. islast is forwarded unchanged.
            void HandleBankInfoQuery(object rsp, bool islast) => cb((RspBankinfoQry)rsp, islast);
        }

        /// <summary>
        /// 查询当前客户的客户号和组合交易密钥。注: 利用a501提供的服务配置该服务成功后，客户端使用该交易码返回的备注信息，
        /// 执行开发商提供的方法得到登录的令牌，发送给开发商进行认证。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqCFMMCTradingAccountKeyQry(ReqCFMMCTradingAccountKeyQry req,
             Action<RspCFMMCTradingAccountKeyQry, bool> callback)
        {
            // DealFlag is the only business field the caller controls. Everything that identifies
            // the account comes from User, so the key lookup always targets the session's fund
            // account.
            var reqHelper = new RequestHelper<Req330855, Rsp330855>(
                new Req330855()
                {
                    RequestID = req.RequestID,
                    UserToken = User.UserToken,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    Password = User.Password,
                    DealFlag = req.DealFlag
                },
                ConvertCfmmcKeyResponse,-1,-1);
            // Execute's status is returned directly, and replies flow through
            // ConvertCfmmcKeyResponse.
            return reqHelper.Execute(communicationHelper);
            // The local function captures callback, so each call gets its own adapter bound to
            // that caller's delegate.
            void ConvertCfmmcKeyResponse(object rsp, bool islast) => callback((RspCFMMCTradingAccountKeyQry)rsp, islast);
        }



        /// <summary>
        /// 取得组合可开仓的最大数量。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqCheckCombineCode(ReqCheckCombineCode req, Action<RspCheckCombineCode, bool> callback)
        {
            // Caller fields are renamed on the way into the request: req.Code becomes FutuCode,
            // req.ExchangeType becomes FutuExchType, and req.EntrustKp becomes FuturesDirection.
            // ArbitCode, SecondCode, EntrustBs and FuturesAccount keep their names. Account
            // identity still comes from User.
            var reqHelper = new RequestHelper<Req338203, Rsp338203>(
                new Req338203()
                {
                    //入参数据字典
                    ArbitCode = req.ArbitCode,
                    BranchNo = User.BranchNo,
                    EntrustBs = req.EntrustBs,
                    FundAccount = User.AccountID,
                    FutuCode = req.Code,
                    FutuExchType = req.ExchangeType,
                    FuturesAccount = req.FuturesAccount,
                    FuturesDirection = req.EntrustKp,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    Password = User.Password,
                    RequestID = req.RequestID,
                    SecondCode = req.SecondCode,
                    UserToken = User.UserToken
                },
                ConvertCombineCodeResponse,-1,-1);
            // Returns Execute's status. The combination limit arrives later as RspCheckCombineCode
            // through the adapter.
            return reqHelper.Execute(communicationHelper);
            // The cast requires the helper to deliver an RspCheckCombineCode. Any other runtime
            // type throws when the adapter runs.
            void ConvertCombineCodeResponse(object rsp, bool islast) => callback((RspCheckCombineCode)rsp, islast);
        }



        /// <summary>
        /// 核查资金密码、期货密码、交易密码是否正确。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqCheckPassword(ReqCheckPassword req, Action<RspCheckPassword, bool> callback)
        {
            // Unlike most methods here, FundAccount and Password come from req, so the check runs
            // against whichever account and password the caller supplies, and PasswordType is also
            // taken from req. Only the branch, entrust-way and token fields come from User.
            var reqHelper = new RequestHelper<Req331124, Rsp331124>(
                new Req331124()
                {
                    BranchNo = User.BranchNo, FundAccount = req.FundAccount, OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay, Password = req.Password, PasswordType = req.PasswordType,
                    RequestID = req.RequestID, UserToken = User.UserToken
                },
                 ConvertPasswordResponse,-1,-1);
            // A 0 here only reports the outcome of Execute. Whether the password matched is
            // carried in the RspCheckPassword delivered to callback.
            return reqHelper.Execute(communicationHelper);
            // Forwards each reply and its last flag to callback after casting to RspCheckPassword.
            void ConvertPasswordResponse(object rsp, bool islast) => callback((RspCheckPassword)rsp, islast);
        }



        /// <summary>
        /// 取得客户号对应的客户信息。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqClientInfoQry(ReqClientInfoQry req, Action<RspFutuClientAllQry,bool> callback)
        {
            // QueryMode is the only caller input besides RequestID; the rest is session data from
            // User.
            var reqHelper = new RequestHelper<Req331150, Rsp331150>(
                new Req331150()
                {
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    Password = User.Password,
                    QueryMode = req.QueryMode,
                    RequestID = req.RequestID,
                    UserToken = User.UserToken
                },
                 ConvertClientAllResponse,-1,-1);
            // The status from Execute is returned without inspection.
            return reqHelper.Execute(communicationHelper);
            // The helper is typed with Rsp331150, but the adapter casts to RspFutuClientAllQry, so
            // the delivered object must be of that type or derived from it.
            void ConvertClientAllResponse(object rsp, bool islast) => callback((RspFutuClientAllQry)rsp, islast);
        }



        /// <summary>
        /// 查询客户能够使用的委托方式。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ClientEntrustwayQry(ReqClientEntrustwayQry req, Action<RspFutuClientEntrustwayQry, bool> callback)
        {
            // No caller field apart from RequestID reaches this request. For example, two calls in
            // one session with the same RequestID produce identical requests.
            var reqHelper = new RequestHelper<Req331153, Rsp331153>(
                 new Req331153()
                 {

                     //入参数据字典
                     RequestID = req.RequestID,
                     OpBranchNo = User.OpBranchNo,
                     OpEntrustWay = User.OpEntrustWay,
                     BranchNo = User.BranchNo,
                     FundAccount = User.AccountID,
                     Password = User.Password,
                     UserToken = User.UserToken
                 },
                 ConvertEntrustwayResponse,-1,-1);
            // Returns Execute's status for the entrust-way query.
            return reqHelper.Execute(communicationHelper);
            // Casts to RspFutuClientEntrustwayQry and forwards islast.
            void ConvertEntrustwayResponse(object rsp, bool islast) => callback((RspFutuClientEntrustwayQry)rsp, islast);
        }


        /// <summary>
        /// 组合的委托数量限制。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqCombMaxOrderVolumeGet(ReqCombMaxOrderVolumeGet req, Action<RspFutuCombMaxOrderVolumeGet,bool> callback)
        {
            // This is the widest mapping in the file. req.EntrustPrice becomes FutuEntrustPrice,
            // req.Code becomes FutuCode, and req.ExchangeType becomes FutuExchType. Here the
            // direction comes from req.FuturesDirection, whereas ReqCheckCombineCode reads
            // req.EntrustKp for the same request field.
            var reqHelper = new RequestHelper<Req338210, Rsp338210>(
               new Req338210()
               {
                   RequestID = req.RequestID,
                   OpBranchNo = User.OpBranchNo,
                   OpEntrustWay = User.OpEntrustWay,
                   BranchNo = User.BranchNo,
                   FundAccount = User.AccountID,
                   Password = User.Password,
                   UserToken = User.UserToken,
                   FutuExchType = req.ExchangeType,
                   FuturesAccount = req.FuturesAccount,
                   ArbitCode = req.ArbitCode,
                   FutuCode = req.Code,
                   SecondCode = req.SecondCode,
                   EntrustBs = req.EntrustBs,
                   FuturesDirection = req.FuturesDirection,
                   HedgeType = req.HedgeType,
                   FutuEntrustPrice = req.EntrustPrice,
                   WeaveType = req.WeaveType
               },
                ConvertMaxOrderVolumeResponse,-1,-1);
            // Execute's result is returned, and the volume limit comes back through the adapter.
            return reqHelper.Execute(communicationHelper);
            // Casts each reply to RspFutuCombMaxOrderVolumeGet before invoking callback.
            void ConvertMaxOrderVolumeResponse(object rsp, bool islast) => callback((RspFutuCombMaxOrderVolumeGet)rsp, islast);
        }


        /// <summary>
        /// 用于第三方登录接口如：手机端，网页端，登录信息插入，记录用户登录设备状态。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqLoginLogInsert(ReqLoginLogInsert req, Action<RspFutuLoginLogInsert,bool> callback)
        {

            // The request is built in two stages. The initializer sets caller and session fields,
            // and the lines below add machine and connection details, all before the object goes
            // to RequestHelper. LoginStation takes User.ServiceConfigIP instead of any value from
            // req.
            var request = new Req338401()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,
                LoginStation = User.ServiceConfigIP,
                ClientType = req.ClientType,
                TerminalVersion = req.TerminalVersion
            };
            // Reads the local machine's ProductOptions key. OpenSubKey returns null when the key
            // is absent, and in that case ClientOsType is simply left unset.
            RegistryKey productOptions = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\ProductOptions");
            if (productOptions != null)
            {
                // The raw string form of the ProductType value becomes ClientOsType without any
                // translation.
                request.ClientOsType = productOptions.GetValue("ProductType").ToString();
            }
            // Dns.GetHostName returns the local host name, which is sent as the client computer
            // name.
            request.ClientCompName = System.Net.Dns.GetHostName();
            // The user name sent is the account name held in User, not the operating-system logon
            // name.
            request.ClientUserName = User.AccountName;
            // The client IP is taken from the connection helper's RealAddress.
            request.ClientIp = communicationHelper.RealAddress;
            // The MAC address also comes from communicationHelper, so both network fields describe
            // the active connection.
            request.ClientMac = communicationHelper.SelfMac;
            // LoginType is fixed to 'I' on every call; req cannot override it.
            request.LoginType = 'I';
            // Remark is the last caller field copied, just before the helper is built.
            request.Remark = req.Remark;
            // The request object built above is handed to the helper together with the adapter
            // below.
            var reqHelper = new RequestHelper<Req338401, Rsp338401>(
                request,
                 ConvertLoginLogResponse,-1,-1);
            // Returns Execute's status for the login-log insert.
            return reqHelper.Execute(communicationHelper);
            // Casts the reply to RspFutuLoginLogInsert and forwards the last flag.
            void ConvertLoginLogResponse(object rsp, bool islast) => callback((RspFutuLoginLogInsert)rsp, islast);
        }


        /// <summary>
        /// 币种期货折算比例查询。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqExchangeRateQry(ReqExchangeRateQry req, Action<RspFutuExchangeRateQry,bool> callback)
        {
            //发起ufx请求
            var reqHelper = new RequestHelper<Req338327, Rsp338327>(
                 new Req338327()
                 {

                     //入参数据字典
                     RequestID = req.RequestID,
                     OpBranchNo = User.OpBranchNo,
                     OpEntrustWay = User.OpEntrustWay,
                     BranchNo = User.BranchNo,
                     FundAccount = User.AccountID,
                     UserToken = User.UserToken,
                     Password = User.Password,
                     MoneyTypeSrc = req.MoneyTypeSrc,
                     MoneyTypeDest = req.MoneyTypeDest,
                     ExchrateType = req.ExchrateType,
                     RequestNum = req.RequestNum,
                     PositionStr = req.PositionStr
                 },
                 ConvertExchangeRateResponse,-1,-1);
            // MoneyTypeSrc, MoneyTypeDest and ExchrateType select the rate, and RequestNum and
            // PositionStr, both taken from req, control paging. Execute's status is returned as
            // is.
            return reqHelper.Execute(communicationHelper);
            // Forwards each rate record cast to RspFutuExchangeRateQry together with islast.
            void ConvertExchangeRateResponse(object rsp, bool islast) => callback((RspFutuExchangeRateQry)rsp, islast);
        }


        /// <summary>
        /// 查询出所有交易所的开市时间。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqExchangeTimeQry(ReqExchangeTimeQry req, Action<RspFutuExchangeTimeQry,bool> callback)
        {
            // Carries only RequestID and session fields, so the opening times returned do not
            // depend on any caller filter.
            var reqHelper = new RequestHelper<Req330852, Rsp330852>(
                new Req330852()
                {
                    RequestID = req.RequestID,
                    UserToken = User.UserToken,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    Password = User.Password
                },
                 ConvertExchangeTimeResponse,-1,-1);
            // Returns the status of Execute.
            return reqHelper.Execute(communicationHelper);
            // Casts replies to RspFutuExchangeTimeQry for callback.
            void ConvertExchangeTimeResponse(object rsp, bool islast) => callback((RspFutuExchangeTimeQry)rsp, islast);
        }


        /// <summary>
        /// 系统参数查询。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqSysConfigQry(ReqSysConfigQry req, Action<RspFutuSysConfigQry,bool> callback)
        {
            // Sends the same session-only field set as the entrust-way query; no filter from req
            // reaches the gateway.
            var reqHelper = new RequestHelper<Req338332, Rsp338332>(
                 new Req338332()
                 {
                     BranchNo = User.BranchNo,
                     FundAccount = User.AccountID,
                     OpBranchNo = User.OpBranchNo,
                     OpEntrustWay = User.OpEntrustWay,
                     Password = User.Password,
                     RequestID = req.RequestID,
                     UserToken = User.UserToken
                 },
                 ConvertSysConfigResponse,-1,-1);
            // Execute's return value goes straight back to the caller.
            return reqHelper.Execute(communicationHelper);
            // Each system-parameter reply is cast to RspFutuSysConfigQry.
            void ConvertSysConfigResponse(object rsp, bool islast) => callback((RspFutuSysConfigQry)rsp, islast);
        }


        /// <summary>
        /// 查询交易所开市状态。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry,bool> callback)
        {
            // BranchNo is not set here, unlike most of these requests. RequestNum is fixed at 1000
            // whatever the caller wants, while PositionStr still comes from req. req.FutuCodeType
            // is mapped to the request field FutucodeType.
            var reqHelper = new RequestHelper<Req338341, Rsp338341>(
                 new Req338341()
                 {
                     RequestID = req.RequestID,
                     OpBranchNo = User.OpBranchNo,
                     OpEntrustWay = User.OpEntrustWay,
                     FundAccount = User.AccountID,
                     Password = User.Password,
                     UserToken = User.UserToken,
                     FutuExchType = req.ExchangeType,
                     FutucodeType = req.FutuCodeType,
                     RequestNum = 1000,
                     PositionStr = req.PositionStr
                 },

                 ConvertExchangeStatusResponse,-1,-1);
            // Returns Execute's status for the exchange-status query.
            return reqHelper.Execute(communicationHelper);
            // Casts each reply to RspFutuExchangeStatusQry and forwards islast.
            void ConvertExchangeStatusResponse(object rsp, bool islast) => callback((RspFutuExchangeStatusQry)rsp, islast);
        }


        /// <summary>
        ///  查询期货交易各个品种每分钟成交量统计。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqFensMinloadsQry(ReqFensMinloadsQry req, Action<RspFutuFensMinloadsQry,bool> callback)
        {
            // Only four fields are set: RequestID, OpEntrustWay, FundAccount and req.ArType. No
            // password, token or branch is sent with this request.
            var reqHelper = new RequestHelper<Req338415, Rsp338415>(
                 new Req338415()
                 {
                     RequestID = req.RequestID,
                     OpEntrustWay = User.OpEntrustWay,
                     FundAccount = User.AccountID,
                     ArType = req.ArType
                 },
                 ConvertMinloadsResponse,-1,-1);
            // Returns Execute's status.
            return reqHelper.Execute(communicationHelper);
            // Forwards per-minute statistics cast to RspFutuFensMinloadsQry.
            void ConvertMinloadsResponse(object rsp, bool islast) => callback((RspFutuFensMinloadsQry)rsp, islast);
        }


        /// <summary>
        /// 历史流水查询。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqHisjourQry(ReqHisjourQry req,
            Action<RspFutuHisjourQry,bool> callback)
        {
          var methodBase = new System.Diagnostics.StackFrame(0).GetMethod();
            // BeginDate and EndDate bound the history, MoneyType and QueryMode filter it, and
            // RequestNum and PositionStr page it, all taken from req.
            var reqHelper = new RequestHelper<Req339200, Rsp339200>(
                new Req339200()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    Password = User.Password,
                    UserToken = User.UserToken,
                    MoneyType = req.MoneyType,
                    BeginDate = req.BeginDate,
                    EndDate = req.EndDate,
                    PositionStr = req.PositionStr,
                    QueryMode = req.QueryMode,
                    RequestNum = req.RequestNum
                },
                 HandleHisjourResponse,-1,-1);
            // Execute's status is returned; the journal rows arrive through HandleHisjourResponse.
            return reqHelper.Execute(communicationHelper);
            // Casts each row to RspFutuHisjourQry and forwards islast.
            void HandleHisjourResponse(object rsp, bool islast) => callback((RspFutuHisjourQry)rsp, islast);
        }


        /// <summary>
        /// 历史成交表查询。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqHisRealjourQry(ReqHisRealjourQry req, Action<RspFutuHisRealjourQry,bool> callback)
        {
            // Besides the date range and contract filters, SortDirection and the paging pair come
            // from req, so the caller controls both the ordering and the resume point.
            var reqHelper = new RequestHelper<Req339856, Rsp339856>(
                new Req339856()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    Password = User.Password,
                    UserToken = User.UserToken,
                    BeginDate = req.BeginDate,
                    EndDate = req.EndDate,
                    FutuExchType = req.ExchangeType,
                    FuturesAccount = req.FuturesAccount,
                    FutuCode = req.Code,
                    SortDirection = req.SortDirection,
                    RequestNum = req.RequestNum,
                    PositionStr = req.PositionStr
                },
                 ConvertRealjourResponse,-1,-1);
            // Returns the status from Execute.
            return reqHelper.Execute(communicationHelper);
            // Casts each historical trade to RspFutuHisRealjourQry for callback.
            void ConvertRealjourResponse(object rsp, bool islast) => callback((RspFutuHisRealjourQry)rsp, islast);
        }


        /// <summary>
        /// 非股指，股指，国债，黄金，组合期初数据 。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqInvestorpositioninitQry(ReqBeginningHoldQry req,
            Action<RspFutuInvestorpositioninitQry,bool> callback)
        {
            // The fund account comes from User, like the password and token, so the logged-in
            // account's opening positions are queried.
            var reqHelper = new RequestHelper<Req338326, Rsp338326>(
                new Req338326()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    Password = User.Password,
                    UserToken = User.UserToken,
                    FundAccount = User.AccountID,
                    FutuExchType = req.ExchangeType,
                    FuturesAccount = req.FuturesAccount,
                    FutuCode = req.Code,
                    EntrustBs = req.EntrustBs,
                    RequestNum = req.RequestNum,
                    PositionStr = req.PositionStr
                },
                 ConvertPositionInitResponse,-1,-1);
            // EntrustBs, the contract filters and paging come from req. Execute's status is
            // returned.
            return reqHelper.Execute(communicationHelper);
            // Forwards opening-position records cast to RspFutuInvestorpositioninitQry.
            void ConvertPositionInitResponse(object rsp, bool islast) => callback((RspFutuInvestorpositioninitQry)rsp, islast);
        }


        /// <summary>
        /// 操作组合合约信息。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqCombActionInstrument(ReqCombActionInstrumentField req,
             Action<RspQryCombActionInstrumentField,bool> callback)
        {
            // Only four fields are set. ExchangeID becomes FutuExchType and InstrumentID becomes
            // ArbitCode, while no RequestID, account, password or token is assigned, so those
            // fields keep Req338329's defaults.
            var reqHelper = new RequestHelper<Req338329, Rsp338329>(
                 new Req338329()
                 {
                     OpBranchNo = User.OpBranchNo,
                     OpEntrustWay = User.OpEntrustWay,
                     FutuExchType = req.ExchangeID,
                     ArbitCode = req.InstrumentID
                 },
                 ConvertCombActionResponse,-1,-1);
            // Returns Execute's status for the combination-instrument operation.
            return reqHelper.Execute(communicationHelper);
            // Casts replies to RspQryCombActionInstrumentField.
            void ConvertCombActionResponse(object rsp, bool islast) => callback((RspQryCombActionInstrumentField)rsp, islast);
        }


        /// <summary>
        /// 系统信息查询。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqSysInfoQry(ReqSysinfoQry req, Action<RspFutuSysinfoQry,bool> callback)
        {
            // Sends just RequestID and the three branch and entrust fields from User; no account
            // credentials are included.
            var reqHelper = new RequestHelper<Req338308, Rsp338308>(
                 new Req338308()
                 {
                     RequestID = req.RequestID,
                     OpBranchNo = User.OpBranchNo,
                     OpEntrustWay = User.OpEntrustWay,
                     BranchNo = User.BranchNo
                 },
                 ConvertSysInfoResponse,-1,-1);
            // Returns Execute's status.
            return reqHelper.Execute(communicationHelper);
            // Casts each system-info reply to RspFutuSysinfoQry.
            void ConvertSysInfoResponse(object rsp, bool islast) => callback((RspFutuSysinfoQry)rsp, islast);
        }


        /// <summary>
        /// 转账查询。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqBanktransferQry(ReqBanktransferQry req,
            Action<RspBanktransferQry,bool> callback)
        {
                // BankNo, EntrustNo, QueryType and ActionIn filter the transfers, and RequestNum,
                // PositionStr and SortDirection page and order them, all from req.
                var reqHelper = new RequestHelper<Req332250, Rsp332250>(
                new Req332250()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    Password = User.Password,
                    UserToken = User.UserToken,
                    BankNo = req.BankNo,
                    EntrustNo = req.EntrustNo,
                    QueryType = req.QueryType,
                    ActionIn = req.ActionIn,
                    PositionStr = req.PositionStr,
                    RequestNum = req.RequestNum,
                    SortDirection = req.SortDirection
                },
                 ConvertBankTransferResponse,-1,-1);
            // Execute's status is returned to the caller.
            return reqHelper.Execute(communicationHelper);
            // Forwards transfer records cast to RspBanktransferQry.
            void ConvertBankTransferResponse(object rsp, bool islast) => callback((RspBanktransferQry)rsp, islast);
        }


        /// <summary>
        /// 银证通存取业务，银行余额查询，银期互转资金查询，资金密码不填。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqAmtQry(ReqamtQry req, Action<RspamtQry,bool> callback)
        {
            // FundAccount, FundPassword and BankPassword come from req, while Password and
            // UserToken still come from User. That means the request can name another fund account
            // while carrying the session's credentials.
            var reqHelper = new RequestHelper<Req332253, FundAmountResponse>(
                new Req332253()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = req.FundAccount,
                    Password = User.Password,
                    UserToken = User.UserToken,
                    FundPassword = req.FundPassword,
                    BankPassword = req.BankPassword,
                    BankNo = req.BankNo,
                    MoneyType = req.MoneyType
                },
                 OnFundAmountResponse,-1,-1);
            // Returns Execute's status for the balance query.
            return reqHelper.Execute(communicationHelper);
            // The helper is typed with FundAmountResponse, but the cast is to RspamtQry, so the
            // delivered object must be an RspamtQry for the cast to succeed.
            void OnFundAmountResponse(object rsp, bool islast) => callback((RspamtQry)rsp, islast);
        }


        /// <summary>
        /// 取得客户号配置绑定的各币种的银行账号。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry,bool> callback)
        {
            // MoneyType and BankNo from req narrow the bound bank accounts, and the account
            // identity comes from User.
            var reqHelper = new RequestHelper<Req331157, BankAccountResponse>(
                 new Req331157()
                 {
                     RequestID = req.RequestID,
                     OpBranchNo = User.OpBranchNo,
                     OpEntrustWay = User.OpEntrustWay,
                     BranchNo = User.BranchNo,
                     FundAccount = User.AccountID,
                     Password = User.Password,
                     UserToken = User.UserToken,
                     MoneyType = req.MoneyType,
                     BankNo = req.BankNo
                 },
                 OnBankAccountResponse,-1,-1);
            // Returns Execute's status.
            return reqHelper.Execute(communicationHelper);
            // Casts each account record to RspClientBankacctQry, the same pattern as the balance
            // query above.
            void OnBankAccountResponse(object rsp, bool islast) => callback((RspClientBankacctQry)rsp, islast);
        }


        /// <summary>
        /// 查询历史流水表。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqJourQry(ReqjourQry req, Action<RspjourQry,bool> callback)
        {
            var methodBase = new System.Diagnostics.StackFrame(0).GetMethod();
            // Uses RequestHelper2, whose callback has four parameters (RspInfo, object, int, bool)
            // instead of the (object, bool) pair used everywhere else in this file.
            var reqHelper = new RequestHelper2<Req332252, JournalQueryResponse>(
                new Req332252()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    Password = User.Password,
                    UserToken = User.UserToken,
                    MoneyType = req.MoneyType,
                    QueryDirection = req.QueryDirection,
                    PositionStr = req.PositionStr,
                    RequestNum = req.RequestNum
                },
                 OnJournalResponse,-1,-1);
            // The explicit cast makes this call use the Execute of RequestHelper<Req332252,
            // JournalQueryResponse>, and its status is returned.
            return ((RequestHelper<Req332252, JournalQueryResponse>)reqHelper).Execute(communicationHelper);
            // Converts the integer last flag to bool: 0 gives false, and any nonzero value such as
            // 1 or 2 gives true. The info and outofsequence arguments are dropped and never reach
            // callback.
            void OnJournalResponse(RspInfo info, object rsp, int islast, bool outofsequence) => callback((RspjourQry)rsp, islast != 0);
        }


        /// <summary>
        /// 客户期权资金查询。
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <param name="callback">回调函数，当交易网关返回数据后调用该回调</param>
        /// <returns>0表示函数执行成功，其他表示函数执行失败</returns>
        public override int ReqOptFundQry(ReqOptFundQry req, Action<RspOptFundQry,bool> callback)
        {
            // MoneyType is the only caller filter; the account and credentials come from User.
            var reqHelper = new RequestHelper<Req338419, OptionFundResponse>(
                 new Req338419()
                 {
                     RequestID = req.RequestID,
                     OpBranchNo = User.OpBranchNo,
                     OpEntrustWay = User.OpEntrustWay,
                     BranchNo = User.BranchNo,
                     FundAccount = User.AccountID,
                     Password = User.Password,
                     UserToken = User.UserToken,
                     MoneyType = req.MoneyType
                 },
                 OnOptionFundResponse,-1,-1);
            // Returns Execute's status for the option-fund query.
            return reqHelper.Execute(communicationHelper);
            // The helper is typed with OptionFundResponse, but the adapter casts to RspOptFundQry
            // before calling callback.
            void OnOptionFundResponse(object rsp, bool islast) => callback((RspOptFundQry)rsp, islast);
        }

    }
}
