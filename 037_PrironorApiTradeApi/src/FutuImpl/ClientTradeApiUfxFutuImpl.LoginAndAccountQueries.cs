/*
 * Implements login, authentication and the account queries of the trade client. Each public
 * request becomes a numbered UFX request sent through communicationHelper, and each reply is
 * translated into the public response handed to the caller's callback. Authenticate and Login run
 * on a background task and first wait on connectedSignal; Authenticate chains three requests, each
 * sent from inside the previous reply's callback. A successful Login copies the server's session,
 * token and account fields into the shared User object, which the later requests read for account,
 * branch, entrust way and session. The hold, order and trade queries page through results by
 * queueing the same method with PagingData while the server still returns a position string.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Prironor.Api;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class ClientTradeApiUfxFutuImpl : ClientTradeApi
    {
        /// <summary>
        /// 认证登入统信 
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void Authenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            // The handshake runs on a thread-pool task, so the caller returns at once. Every
            // result, including a connection failure, arrives only through callback.
            Task.Factory.StartNew(() =>
            {
                // Blocks up to 15 seconds for the connection signal. The wait's result is ignored;
                // the IsConnected check below alone decides whether to go on.
                connectedSignal.WaitOne(15000);
                RspAuthenticateField rsp = new RspAuthenticateField();
                rsp.RequestID = req.RequestID;
                // The reply echoes User.AccountID and the configured AppID and AuthCode
                // properties. The requests below instead use the TWOFA_APPID and TWOFA_AUTHCODE
                // parameters, so the two sets of values can differ.
                rsp.AccountID = User.AccountID;
                rsp.AppID = connectionConfig.AppID;
                rsp.AuthCode = connectionConfig.AuthCode;
                // Not connected: the callback is invoked once with isEnd true, and no request is
                // sent.
                if (communicationHelper == null || !communicationHelper.IsConnected())
                {
                    if (communicationHelper != null)
                    {
                        rsp.ErrorNo = communicationHelper.LastErrorNo;
                        rsp.ErrorInfo = communicationHelper.LastErrorInfo;
                        NLogger.LogSysError(string.Format("修改身份认证失败，原因?{0}:{1}",rsp.ErrorNo, rsp.ErrorInfo), MethodBase.GetCurrentMethod());                        
                    }
                    else
                    {
                        rsp.ErrorNo = -2;
                        rsp.ErrorInfo = ResourceUtility.LoadString("Client_UnConnectSvr");
                    }
                    // The error number is set to -2 after either branch, so the helper's
                    // LastErrorNo reaches only the log. The text falls back to a fixed message
                    // when neither source supplied one.
                    rsp.ErrorNo = -2;
                    rsp.ErrorInfo = rsp.ErrorInfo ?? "服务器未连接";
                    if (callback != null) callback(rsp, true);
                    return;
                }

                // AuthCode is the key passed to the native encryption call; AppID is sent in the
                // second and third requests.
                string AuthCode = connectionConfig.GetParams("TWOFA_AUTHCODE");
                string AppID = connectionConfig.GetParams("TWOFA_APPID");

                //get session_id, 用来加密
                var req1 = new Req331480()
                {
                    Password = User.Password,
                    FundAccount = User.AccountID
                };
                // Step one returns the session id that step two encrypts. Each later step is sent
                // from inside the previous reply's callback, so the steps run strictly in order
                // and stop at the first reply with a nonzero ErrorNo.
                new RequestHelper<Req331480, Rsp331480>(req1, (obj1, isEnd1) =>
                {
                    Rsp331480 rsp1 = obj1 as Rsp331480;
                    if (rsp1.ErrorNo == 0)
                    {
                        //加密session_id, 主要用于校验access key
                        StringBuilder encryptedSessionId = new StringBuilder(((rsp1.SessionId.Length + 16) / 3 + 1) * 4);
                        // The buffer allows four characters for every three input characters after
                        // adding 16. For a 32-character session id that is ((32+16)/3+1)*4 = 68.
                        // len receives the number of characters the native call actually wrote,
                        // and the request below cuts the buffer to it.
                        int len = 0;
                        int ret = HsFutuSysInfo.alnonex_encrypt(rsp1.SessionId, rsp1.SessionId.Length, encryptedSessionId, ref len, AuthCode);
                        // A nonzero return code is only logged. Step two is still sent with
                        // whatever the buffer and len then hold.
                        if (ret != 0)
                        {
                            NLogger.LogSysError(string.Format("修改身份认证获取加密session_id失败，返回码 {0}", ret), MethodBase.GetCurrentMethod());
                        }

                        //update sessionid
                        var req2 = new Req331481()
                        {
                            AppId = AppID,
                            SessionId = rsp1.SessionId,
                            FundAccount = User.AccountID,
                            EncryptedSessionId = encryptedSessionId.ToString().Substring(0, len)
                        };
                        // Step two registers the encrypted session id. Its reply supplies
                        // FutuSysType, which decides which system-information fields step three
                        // must fill.
                        new RequestHelper<Req331481, Rsp331481>(req2, (obj2, isEnd2) =>
                        {
                            Rsp331481 rsp2 = obj2 as Rsp331481;
                            if (rsp2.ErrorNo == 0)
                            {
                                // Step three sends the plain session id from step one, not the
                                // encrypted one, together with the FutuSysType just returned.
                                var req3 = new Req331482()
                                {
                                    SessionId = rsp1.SessionId,
                                    FundAccount = User.AccountID,
                                    AppId = AppID,
                                    FutuSysType = rsp2.FutuSysType
                                };
                                //公网ip
                                req3.AppPublicAddr = communicationHelper.RealAddress;

                                //APP_SYSINFO_INTEGRITY, APP_ABNORMAL_TYPE, CTP_APP_SYSINFO, KS_APP_SYSINFO,  不填
                                //FUTU_SYS_TYPE为0：恒生子系统为恒生， 需填写恒生单化校验字段
                                if (rsp2.FutuSysType == '0')
                                {
                                    //根据接口说明填写APP_SYSTEM, APP_ABNORMAL_TYPE, APP_SYSTEM_INTEGRITY
                                    StringBuilder sysinfo = new StringBuilder(512);
                                    // These are the buffers for the native system-info call: 512
                                    // characters for the info and 320 for its integrity block. The
                                    // real lengths come back through the two ref arguments.
                                    StringBuilder sysinfoIntegrity = new StringBuilder(320);
                                    int sysinfoLen = 0;
                                    int sysinfoIntegrityLen = 0;
                                    int alnonex_ret = HsFutuSysInfo.alnonex_getsysteminfo(sysinfo, ref sysinfoLen, sysinfoIntegrity, ref sysinfoIntegrityLen);
                                    // AppAbnormalType is the first character of the return code's
                                    // decimal text, so 0 gives '0' and -1 gives '-'.
                                    req3.AppAbnormalType = alnonex_ret.ToString().FirstOrDefault();
                                    // Both strings are cut to their reported lengths. Substring
                                    // throws if a reported length is longer than the text actually
                                    // in the buffer.
                                    req3.AppSysInfo = sysinfo.ToString().Substring(0, sysinfoLen); ;
                                    req3.AppSysInfoIntegrity = sysinfoIntegrity.ToString().Substring(0, sysinfoIntegrityLen);
                                }
                                else if (rsp2.FutuSysType == '1')
                                {//上海 填写CTP_APP_SYSINFO
                                    // Type '1' sends only the CtpFutuSysInfo string, placed in
                                    // AppSysInfo.
                                    req3.AppSysInfo = CtpFutuSysInfo.GetCtpSysInfo();
                                }
                                else if (rsp2.FutuSysType == '2')
                                {//金仕达 填写KS_APP_SYSINFO
                                    // Type '2' likewise sends only the KsFutuSysInfo string in
                                    // AppSysInfo.
                                    req3.AppSysInfo = KsFutuSysInfo.GetKsSysInfo();
                                }
                                else
                                {//FUTU_SYS_TYPE未设置时会依次按上述1,2,3规则处理， 因此应传三个字段APP_SYSINFO_INTEGRITY, APP_ABNORMAL_TYPE, CTP_APP_SYSINFO, KS_APP_SYSINFO
                                    //根据接口说明填写APP_SYSTEM, APP_ABNORMAL_TYPE, APP_SYSTEM_INTEGRITY
                                    StringBuilder sysinfo = new StringBuilder(512);
                                    // Any other type fills every form at once: the HsFutuSysInfo
                                    // block and its integrity text in the AppSysInfo fields, plus
                                    // the Ctp and Ks strings in their own fields.
                                    StringBuilder sysinfoIntegrity = new StringBuilder(320);
                                    int sysinfoLen = 0;
                                    int sysinfoIntegrityLen = 0;
                                    int alnonex_ret = HsFutuSysInfo.alnonex_getsysteminfo(sysinfo, ref sysinfoLen, sysinfoIntegrity, ref sysinfoIntegrityLen);

                                    req3.AppAbnormalType = alnonex_ret.ToString().FirstOrDefault();
                                    req3.AppSysInfo = sysinfo.ToString().Substring(0, sysinfoLen); ;
                                    req3.AppSysInfoIntegrity = sysinfoIntegrity.ToString().Substring(0, sysinfoIntegrityLen);
                                    req3.CtpAppSysInfo = CtpFutuSysInfo.GetCtpSysInfo();
                                    req3.KsAppSysInfo = KsFutuSysInfo.GetKsSysInfo();
                                }

                                // The final reply's ErrorNo and ErrorInfo become the
                                // authentication result. The end flag passed to the callback is
                                // the one from step one's reply.
                                new RequestHelper<Req331482, Rsp331482>(req3, (obj3, isEnd3) =>
                                {
                                    Rsp331482 rsp3 = obj3 as Rsp331482;
                                    rsp.ErrorNo = rsp3.ErrorNo;
                                    rsp.ErrorInfo = rsp3.ErrorInfo;
                                    if (callback != null) callback(rsp, isEnd1);
                                }, -1, -1).Execute(communicationHelper);
                            }
                            else
                            {
                                // Step two failed: its error is reported and step three is never
                                // sent.
                                rsp.ErrorNo = rsp2.ErrorNo;
                                rsp.ErrorInfo = rsp2.ErrorInfo;
                                if (callback != null) callback(rsp, isEnd1);
                            }
                        }, -1, -1).Execute(communicationHelper);
                    }
                    else
                    {
                        // Step one failed: its error is reported and nothing else is sent.
                        rsp.ErrorNo = rsp1.ErrorNo;
                        rsp.ErrorInfo = rsp1.ErrorInfo;
                        if (callback != null) callback(rsp, isEnd1);
                    }
                }, -1, -1).Execute(communicationHelper);
            });
        }

        /// <summary>
        /// Sends the login request on a background task after waiting up to 5 seconds for the
        /// connection. On success it loads the session into User and initialises OrderRefMgr; later
        /// requests read User for session, account and branch, so Login has to finish before them.
        /// </summary>
        public override void Login(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            Task.Factory.StartNew(() =>
            {
                connectedSignal.WaitOne(5000);
                // Unlike Authenticate, a missing helper reports -1 here, and a helper that exists
                // but is disconnected passes its own LastErrorNo through unchanged.
                if (communicationHelper == null || !communicationHelper.IsConnected())
                {
                    RspLogin rsp = new RspLogin();
                    rsp.RequestID = req.RequestID;
                    if (communicationHelper != null)
                    {
                        rsp.ErrorNo = communicationHelper.LastErrorNo;
                        rsp.ErrorInfo = communicationHelper.LastErrorInfo;                    
                    }
                    else
                    {
                        rsp.ErrorNo = -1;
                        rsp.ErrorInfo = ResourceUtility.LoadString("Client_UnConnectSvr");
                    }
                    if (callback != null) callback(rsp, true);
                    return;
                }
                // Branch and entrust way come from User; every credential and login-type field
                // comes from the caller's request.
                var inreq = new Req331100()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    InputContent = req.InputContent,
                    AuthKey = req.AuthKey,
                    AuthBindStation = req.AuthBindStation,
                    AuthProductType = req.AuthProductType,
                    ContentType = req.ContentType,
                    AssetProp = req.AssetProp,
                    AccountContent = req.AccountContent,
                    Password = req.Password,
                    ServerKey = req.ServerKey
                };
                new RequestHelper<Req331100, Rsp331100>(inreq, (obj, isEnd) =>
                {
                    Rsp331100 srsp = obj as Rsp331100;
                    // The reply is built before User is updated. Its OpEntrustWay and BranchNo
                    // therefore carry User's values from before this login, not the server's.
                    RspLogin rsp = new RspLogin();
                    rsp.RequestID = srsp.RequestID;
                    rsp.ErrorNo = srsp.ErrorNo;
                    rsp.ErrorInfo = srsp.ErrorInfo;
                    rsp.OpEntrustWay = User.OpEntrustWay; ;
                    rsp.InitDate = srsp.InitDate;
                    rsp.CurrTime = srsp.CurrTime;
                    rsp.SysStatus = srsp.SysStatus;
                    rsp.BranchNo = User.BranchNo;
                    rsp.OperatorName = srsp.OperatorName;
                    rsp.OperatorNo = srsp.OperatorNo;
                    rsp.OperStatus = srsp.OperStatus;
                    rsp.AccountContent = srsp.AccountID;
                    rsp.AccountName = srsp.AccountName;
                    rsp.AccountStatus = srsp.AccountStatus;
                    rsp.RoleType = srsp.RoleType;
                    rsp.SessionNo = srsp.SessionNo;
                    rsp.ActionIn = srsp.ActionIn;
                    rsp.LoginRemark = srsp.LoginRemark;
                    // On success UserToken in the response is the one just returned by the server;
                    // otherwise it carries the token held from before the login.
                    rsp.UserToken = srsp.ErrorNo == 0 ? srsp.UserToken : User.UserToken;
                    rsp.CompanyName = srsp.CompanyName;
                    rsp.ContentType = srsp.ContentType;
                    rsp.CorpClientGroup = srsp.CorpClientGroup;
                    rsp.CorpRiskLevel = srsp.CorpRiskLevel;
                    rsp.CorpEndDate = srsp.CorpEndDate;
                    rsp.ValidFlag = srsp.ValidFlag;
                    rsp.FundaccountCount = srsp.FundaccountCount;
                    rsp.FundAccount = srsp.FundAccount;
                    rsp.ClientRights = srsp.ClientRights;
                    rsp.LastOpEntrustWay = srsp.LastOpEntrustWay;
                    rsp.LastOpStation = srsp.LastOpStation;
                    rsp.SysnodeId = srsp.SysnodeId;
                    rsp.AssetProp = srsp.AssetProp;
                    rsp.ProductFlag = srsp.ProductFlag;
                    rsp.MessageFlag = srsp.MessageFlag;
                    rsp.TabconfirmFlag = srsp.TabconfirmFlag;
                    rsp.LastDate = srsp.LastDate;
                    rsp.ForeignFlag = srsp.ForeignFlag;
                    rsp.PasswordRiskTips = srsp.PasswordRiskTips;
                    // Only a successful login writes into the shared User object; a failed one
                    // leaves the earlier state as it was.
                    if (srsp.ErrorNo == 0)
                    {
                        //初始化用户信息：
                        User.InitDate = srsp.InitDate;
                        User.CurrTime = srsp.CurrTime;
                        User.LastDate = srsp.LastDate;
                        // Example: with User.OpEntrustWay at 0, a server value of '5' is stored as
                        // '5', and a server value of '\0' is stored as '7'. A nonzero caller value
                        // is kept whatever the server returns.
                        if (User.OpEntrustWay == 0)//如登录传入的委托方式为空，则使用服务端返回的最近一次交易的委托方式登录；添加空处理的目的是保证历史接口逻辑不被破坏
                            User.OpEntrustWay = srsp.OpEntrustWay == '\0' ? '7' : srsp.OpEntrustWay;
                        User.AccountName = srsp.AccountName;
                        User.AccountID = srsp.AccountID;
                        User.AccountStatus = srsp.AccountStatus;
                        User.RoleType = srsp.RoleType;
                        User.SysStatus = srsp.SysStatus;
                        User.UserToken = srsp.UserToken;
                        User.SessionID = srsp.SessionNo;
                        User.AccountID = srsp.AccountID;
                        User.BranchNo = srsp.BranchNo;

                        //初始化委托编号管理类
                        OrderRefMgr.GetInstance().Init(User);
                    }
                    // The callback is invoked whether or not the login succeeded, so callers must
                    // check ErrorNo.
                    if (callback != null) callback(rsp, isEnd);
                }, -1, -1).Execute(communicationHelper);
            });           
        }

        /// <summary>
        /// 客户改登录密 
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void DoClientPwdMod(ReqClientPwdModField req, Action<RspClientPwdMod, bool> callback)
        {
            // The password change is sent at once with no connection wait. It carries
            // User.SessionID, which is set only by a successful Login.
            var inreq = new Req331101()
            {
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                SessionID = User.SessionID,
                OldPassword = req.OldPassword,
                NewPassword = req.NewPassword,
                DoubleAuth = req.DoubleAuth
            };

            RequestHelper<Req331101, Rsp331101>.HandleMessage(inreq, (obj, isEnd) =>
            {
                Rsp331101 srsp = obj as Rsp331101;
                RspClientPwdMod rsp = new RspClientPwdMod();
                rsp.RequestID = srsp.RequestID;
                rsp.ErrorNo = srsp.ErrorNo;
                rsp.ErrorInfo = srsp.ErrorInfo;
                // SpecialFlag is passed through unchanged from the reply.
                rsp.SpecialFlag = srsp.SpecialFlag;
                if (callback != null) callback(rsp, isEnd);
            }, communicationHelper);            
        }

        /// <summary>
        /// 金额预算
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void DoCheckAmount(ReqCheckAmount req, Action<RspCheckAmount, bool> callback)
        {
            // Caller fields are renamed for the request: EntrustCode becomes FutuCode, EntrustKp
            // becomes FuturesDirection and Hedge becomes HedgeType. The account always comes from
            // User.AccountID.
            var inreq = new Req338201()
            {
                FundAccount = User.AccountID,
                FutuCode = req.EntrustCode,
                FutuExchType = req.ExchangeType,
                EntrustAmount = req.EntrustAmount,
                EntrustPrice = req.EntrustPrice,
                EntrustMode = req.EntrustMode,
                EntrustBs = req.EntrustBs,
                FuturesDirection = req.EntrustKp,
                OpenLevel = req.OpenLevel,
                HedgeType =req.Hedge,
                FrozenReason = req.FrozenReason,
            };
            RequestHelper<Req338201, Rsp338201>.HandleMessage(inreq, (obj, isEnd) =>
            {
                Rsp338201 srsp = obj as Rsp338201;
                RspCheckAmount rsp = new RspCheckAmount();
                rsp.ErrorInfo = srsp.ErrorInfo;
                rsp.ErrorNo = srsp.ErrorNo;
                // The reply returns only the error fields, EnableAmount and MaxEntrustAmount;
                // RequestID is not copied into it.
                rsp.EnableAmount = srsp.EnableAmount;                
                rsp.MaxEntrustAmount = srsp.MaxEntrustAmount;
                if (callback != null) callback(rsp, isEnd);
            }, communicationHelper);
        }

        /// <summary>
        /// Queries trading parameters for one contract code on one exchange and returns its limits,
        /// prices and amounts in the public response.
        /// </summary>
        public override void DoCheckCode(ReqCheckCode req, Action<RspCheckCode, bool> callback)
        {
            Req338200 inreq = new Req338200()
            {
                FundAccount = User.AccountID,
                FutuExchType = req.ExchangeType,
                FutuCode = req.EntrustCode,
                EnableBalance = req.EnableBalance,
            };
            RequestHelper<Req338200, Rsp338200>.HandleMessage(inreq, (obj, isEnd) =>
            {
                Rsp338200 srsp = obj as Rsp338200;
                RspCheckCode rsp = new RspCheckCode();
                rsp.ErrorInfo = srsp.ErrorInfo;
                rsp.ErrorNo = srsp.ErrorNo;
                rsp.RequestID = srsp.RequestID;
                rsp.ExchangeType = srsp.ExchangeType;
                rsp.EntrustCode = srsp.FutuCode;
                // The balance is converted to double, and several amounts below are cast to int to
                // fit the public response's field types.
                rsp.EnableBalance = (double)srsp.EnableBalance;
                rsp.PriceStep = srsp.FutuPriceStep;
            
                rsp.BuyAmount = srsp.BuyAmount;
                rsp.SaleAmount = srsp.SaleAmount;
                rsp.RealBuyAmount = srsp.RealBuyAmount;
                rsp.RealSaleAmount = (int)srsp.RealSaleAmount;

                rsp.PreSquarePrice = srsp.PreSquarePrice;
                // The limit, last and open prices come from reply fields with different names:
                // UplimitedPrice, DownlimitedPrice, FutuLastPrice and FutuOpenPrice.
                rsp.UpPrice = srsp.UplimitedPrice;
                rsp.DownPrice = srsp.DownlimitedPrice;
                rsp.LastPrice = srsp.FutuLastPrice;
                rsp.BuyHighPrice = srsp.BuyHighPrice;
                rsp.HighBuyPrice = srsp.HighBuyPrice;
                rsp.HighBuyAmount = (int)srsp.HighBuyAmount;
                rsp.SaleLowPrice = srsp.SaleLowPrice;
                rsp.LowSellPrice = srsp.LowSellPrice;               
                rsp.LowSellAmount = (int)srsp.LowSellAmount;
                rsp.OpenPrice = srsp.FutuOpenPrice;
                rsp.HedgeType = srsp.HedgeType;
               
                if (callback != null) callback(rsp, isEnd);
            }, communicationHelper);
        }
             
        /// <summary>
        /// 查询资金
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void DoFutuQryFund(ReqFutuQryFund req, Action<RspFutuQryFund, bool> callback)
        {
            // The fund query needs only the account, branch and entrust way, and all three come
            // from User.
            Req338300 inreq = new Req338300()
            {
                FundAccount = User.AccountID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
            };
            RequestHelper<Req338300, Rsp338300>.HandleMessage(inreq, (obj, isEnd) =>
            {
                Rsp338300 srsp = obj as Rsp338300;
                RspFutuQryFund rsp = new RspFutuQryFund();
                rsp.RequestID = srsp.RequestID;
                rsp.ErrorNo = srsp.ErrorNo;
                rsp.ErrorInfo = srsp.ErrorInfo;
                // OperatorNo, FundAccount and BranchNo are filled from User, not from the reply.
                rsp.OperatorNo = User.OperatorNo;
                rsp.FundAccount = User.AccountID;
                rsp.MoneyType = srsp.MoneyType;
                rsp.CurrentBalance = srsp.CurrentBalance;
                rsp.EnableBalance = srsp.EnableBalance;
                rsp.FrozenBalance = srsp.FrozenBalance;
                rsp.UnFrozenBalance = srsp.UnfrozenBalance;
                rsp.EntrustBalance = srsp.EntrustBalance;
                rsp.HoldIncome = srsp.HoldIncome;
                rsp.HoldIncomeFloat = srsp.HoldIncomeFloat;
                rsp.BeginEquityBalance = srsp.BeginEquityBalance;
                rsp.EquityBalance = srsp.EquityBalance;
                rsp.DropIncome = srsp.DropIncome;
                rsp.DropIncomeFloat = srsp.DropIncomeFloat;
                rsp.BusinessFare = srsp.BusinessFare;
                rsp.HoldMargin = srsp.HoldMargin;
                rsp.ClientRiskRate = srsp.ClientRiskRate;
                rsp.ExchHoldMargin = srsp.ExchHoldMargin;
                rsp.ExchRiskRate = srsp.ExchRiskRate;
                rsp.BranchNo = User.BranchNo;
                rsp.FetchBalance = srsp.FetchBalance;
                rsp.PreEntrustBalance = srsp.PreEntrustBalance;
                rsp.EntrustFare = srsp.EntrustFare;
                rsp.InterestBalance = srsp.InterestBalance;
                rsp.OutPremium = srsp.OutPremium;
                rsp.InPremium = srsp.InPremium;
                rsp.MarketValue = srsp.MarketValue;
                rsp.DynaMarketValue = srsp.DynaMarketValue;
                rsp.MarketBalance = srsp.MarketBalance;
                rsp.TotalIncome = srsp.TotalIncome;
                rsp.StaticBalance = srsp.StaticBalance;
                rsp.OutImpawnBalance = srsp.OutImpawnBalance;
                rsp.InImpawnBalance = srsp.InImpawnBalance;
                rsp.ImpawnEnableBalance = srsp.ImpawnEnableBalance;
                rsp.InePreHoldBalance = srsp.InePreHoldBalance;
                rsp.IneBailBalance = srsp.IneBailBalance;
                rsp.IneFrozenFare = srsp.IneFrozenFare;
                rsp.InePreFrozenFare = srsp.InePreFrozenFare;
                rsp.IneDropProfit = srsp.IneDropProfit;
                rsp.IneHoldProfit = srsp.IneHoldProfit;
                rsp.PurQuotaSz = srsp.PurQuotaSz;
                rsp.PurQuotaSh = srsp.PurQuotaSh;
                rsp.EnableBailBalance = srsp.EnableBailBalance;
                rsp.InBalance = srsp.InBalance;
                rsp.OutBalance = srsp.OutBalance;
                rsp.FutuImpawnBalance = srsp.FutuImpawnBalance;
                rsp.BeginFutuImpawnBalance = srsp.BeginFutuImpawnBalance;
                rsp.BeginInImpawnBalance = srsp.BeginInImpawnBalance;
                rsp.BeginBalance = srsp.BeginBalance;
                rsp.BeginHoldMargin = srsp.BeginHoldMargin;
                rsp.CurrEntrustMargin = srsp.CurrEntrustMargin;
                rsp.Premium = srsp.Premium;
                // The three Frozen fields are filled from the reply's Entrust fields. EntrustFare
                // therefore appears twice, as EntrustFare and as FrozenCommission.
                rsp.FrozenMargin = srsp.EntrustMargin;
                rsp.FrozenPremium = srsp.EntrustPremium;
                rsp.FrozenCommission = srsp.EntrustFare;
                rsp.TotalIncomeFloat = srsp.TotalIncomeFloat;
                rsp.FuSwapBalance = srsp.FuSwapBalance;
                callback(rsp, isEnd);
            }, communicationHelper);
        }

        /// <summary>
        /// 查询持仓 
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void DoFutuQryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            // The caller sets the filters and the page: exchange, code, date, starting PositionStr
            // and page size Request_Num.
            Req338303 inreq = new Req338303()
            {
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                FundAccount = User.AccountID,
                ExchangeType = req.ExchangeType,
                FutuCode = req.EntrustCode,
                InitDate = req.InitDate,
                PositionStr = req.PositionStr,
                Request_Num = req.Request_Num,
            };

            // The method is captured outside the lambda because GetCurrentMethod inside it would
            // return the lambda's own method instead of DoFutuQryHold. PagingData is handed this
            // method when a further page is queued.
            MethodBase method = MethodInfo.GetCurrentMethod();
            RequestHelper<Req338303, Rsp338303>.HandleMessage(inreq, (obj, isEnd) =>
            {
                Rsp338303 srsp = obj as Rsp338303;
                bool IsEnd = isEnd;
                // A final reply that still carries a position string means more rows remain. The
                // caller then sees isEnd false, the caller's request object is changed in place to
                // start at that position, and the method, request and callback are queued with
                // PagingData.
                if (isEnd && !string.IsNullOrEmpty(srsp.PositionStr))
                {
                    IsEnd = false;
                    req.PositionStr = srsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                RspQryHold rsp = new RspQryHold();

                rsp.UserInfo = User;
                rsp.FundAccount = User.AccountID;
                rsp.EntrustCode = srsp.FutuCode;
                // The total held adds today's and earlier positions: RealCurrentAmount 3 and
                // OldCurrentAmount 5 give HoldAmount 8, while CurrentAmount keeps only the 3.
                rsp.HoldAmount = (int)(srsp.RealCurrentAmount + srsp.OldCurrentAmount);
                rsp.EnableAmount = srsp.EnableAmount;
                rsp.CurrentAmount = (int)srsp.RealCurrentAmount;
                rsp.RealEnableAmount = srsp.RealEnableAmount;
                rsp.EntrustBs = srsp.EntrustBs;
                // EntrustKp is fixed at '1' for every row, whatever the position.
                rsp.EntrustKp = '1';//兼容性考虑
                // The names cross over: AveragePrice takes the reply's AverageHoldPrice, and
                // CostPrice takes the reply's AveragePrice.
                rsp.AveragePrice = srsp.AverageHoldPrice;
                rsp.CostPrice = srsp.AveragePrice;
                rsp.HoldIncome = srsp.HoldIncome;
                rsp.HoldIncomeFloat = srsp.HoldIncomeFloat;
                rsp.LastPrice = srsp.FutuLastPrice;
                rsp.HoldMargin = srsp.HoldMargin;
                // A blank hedge type is reported as '0'; any other value passes through unchanged.
                rsp.Hedge = srsp.HedgeType == ' ' ? '0' : srsp.HedgeType;
                rsp.PositionStr = srsp.PositionStr;
                rsp.RealOpenBalance = srsp.RealOpenBalance;
                rsp.OldCurrentAmount = srsp.OldCurrentAmount;
                rsp.TASPositionPrice = srsp.TasAverageHoldPrice;
                rsp.TASPositionVolumn = srsp.TasCurrentAmount;
                rsp.ProductType = srsp.ProductType;
                rsp.ExchangeType = srsp.FutuExchType;
                rsp.MoneyType = srsp.MoneyType;

                if (callback != null) callback(rsp, IsEnd);

            }, communicationHelper);
        }

        /// <summary>
        /// 查询委托
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void DoFutuQryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            Req338301 inreq = new Req338301()
            {
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                FundAccount = User.AccountID,
                SessionNo = req.SessionNo,
                ExchangeType =  req.ExchangeType,
                FutuCode = req.EntrustCode,
                EntrustStatus = req.EntrustStatus,
                EntrustTime = req.EntrustTime > 0L ? req.EntrustTime * 1000 + 999 : req.EntrustTime,
                InitDate = req.InitDate,
                PositionStr = req.PositionStr,
                Request_Num = req.Request_Num,
            };

            // Captured before the lambda for the same reason as in DoFutuQryHold.
            MethodBase method = MethodInfo.GetCurrentMethod();
            RequestHelper<Req338301, Rsp338301>.HandleMessage(inreq, (obj, isEnd) =>
            {
                Rsp338301 srsp = obj as Rsp338301;
                bool IsEnd = isEnd;
                // Same paging rule as the hold query: a final reply with a position string queues
                // the next page and reports isEnd false.
                if (isEnd && !string.IsNullOrEmpty(srsp.PositionStr))
                {
                    IsEnd = false;
                    req.PositionStr = srsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                RspQryOrder rsp = new RspQryOrder();

                rsp.UserInfo = User;
                rsp.SessionNo = srsp.SessionNo;
                rsp.EntrustNo = srsp.EntrustNo;
                rsp.EntrustTime = srsp.EntrustTime;
                rsp.EntrustStatus = srsp.EntrustStatus;
                // When ArbitCode is not blank the order is reported under it; otherwise it is
                // reported under FutuCode.
                rsp.EntrustCode = string.IsNullOrWhiteSpace(srsp.ArbitCode) ? srsp.FutuCode : srsp.ArbitCode;
                rsp.CodeName = string.Empty;
                rsp.ExchangeType = srsp.FutuExchType;
                rsp.EntrustBs = srsp.EntrustBs;
                rsp.EntrustKp = srsp.FuturesDirection;
                rsp.EntrustPrice = srsp.FutuEntrustPrice;
                rsp.BusinessAmount = srsp.BusinessAmount;
                rsp.EntrustAmount = srsp.EntrustAmount;
                // The pending amount is whatever is neither traded nor withdrawn: entrusted 10,
                // traded 3 and withdrawn 2 leave 5.
                rsp.GuadanAmount = srsp.EntrustAmount - srsp.BusinessAmount - srsp.WithdrawAmount;
                rsp.WithdrawAmount = srsp.WithdrawAmount;
                rsp.Hedge = srsp.HedgeType;
                rsp.ErrorMessage = srsp.ErrorMessage;
                rsp.ErrorNo = srsp.ErrorNo;
                rsp.ErrorInfo = srsp.ErrorInfo;
                rsp.ConfirmId = srsp.ConfirmId;
                rsp.FundAccount = User.AccountID;

                rsp.BatchNo = srsp.BatchNo;
                rsp.EntrustType = srsp.EntrustType;
                rsp.EntrustProp = srsp.EntrustProp;
                rsp.WeaveType = srsp.WeaveType;
                rsp.FexMinVolume = srsp.FexMinVolume;
                rsp.SpringPrice = srsp.SpringPrice;
                rsp.VolumeCondition = srsp.VolumeCondition;
                rsp.TimeCondition = srsp.TimeCondition;
                rsp.ValidDate = srsp.ValidDate;
                rsp.EntrustReference = srsp.EntrustReference;
                rsp.PositionStr = srsp.PositionStr;
                rsp.CurrDate = srsp.CurrDate;
                rsp.InitDate = srsp.InitDate;
                // Times longer than six digits are divided by 1000, so 93000123 becomes 93000.
                // Values of six digits or fewer are left as they are.
                if (rsp.EntrustTime > 999999)
                {
                    rsp.EntrustTime = rsp.EntrustTime / 1000;
                }
                if (callback != null) callback(rsp, IsEnd);
            }, communicationHelper);
        }
        #region 查询交割
        /// <summary>
        /// 查询交割记录
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public override void DoFutuQryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            // Only the account comes from User. Date, start position and page size come from the
            // caller, with the defaults applied below.
            var treq = new Req338302()
            {
                FundAccount = User.AccountID
            };

            // A blank date falls back to today's local date in yyyyMMdd form.
            if (!String.IsNullOrWhiteSpace(req.InitDate))
            {
                treq.InitDate = req.InitDate;
            }
            else
            {
                treq.InitDate = DateTime.Now.ToString("yyyyMMdd");
            }
            treq.PositionStr = req.PositionStr;
            // A page size of 0 is replaced by 20; any other value passes through.
            treq.Request_Num = req.Request_Num == 0 ? 20 : req.Request_Num;

            // Captured outside the lambda, as in the other paged queries.
            MethodBase method = MethodInfo.GetCurrentMethod();
            RequestHelper<Req338302, Rsp338302>.HandleMessage(treq, (obj, isEnd) =>
            {
                Rsp338302 srsp = obj as Rsp338302;
                bool IsEnd = isEnd;
                // The paging rule matches the other queries. It is the caller's req, not treq,
                // that gets the new position and is queued, and this method builds treq from req.
                if (isEnd && !string.IsNullOrEmpty(srsp.PositionStr))
                {
                    IsEnd = false;
                    req.PositionStr = srsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }

                // StockCode takes a non-blank ArbitCode in preference to StockCode, as in the
                // order query. BusinessAmount is cast to int, and the entrust-way char is turned
                // into a string.
                RspQryBusiness rsp = new RspQryBusiness()
                {
                    UserInfo = User,
                    InitDate = srsp.InitDate,
                    BusinessStr = srsp.BusinessStr,
                    BusinessTime = srsp.BusinessTime,
                    BusinessNo = srsp.BusinessNo,
                    EntrustNo = srsp.EntrustNo,
                    StockCode = string.IsNullOrWhiteSpace(srsp.ArbitCode) ? srsp.StockCode : srsp.ArbitCode,
                    StockName = srsp.StockName,
                    EntrustBs = srsp.EntrustBs,
                    EntrustKp = srsp.FuturesDirection,
                    BusinessType = srsp.BusinessType,
                    OperatType = srsp.OperatType,
                    BusinessPrice = srsp.BusinessPrice,
                    BusinessAmount = (int)srsp.BusinessAmount,
                    ConfirmId = srsp.ConfirmId,
                    FundAccount = User.AccountID,
                    OpBranchNo = srsp.OpBranchNo,
                    OpStation = srsp.FutuOpStation,
                    OpDate = srsp.OpDate,
                    OpTime = srsp.OpTime,
                    OpEntrustWay = srsp.OpEntrustWay.ToString()
                };

                // IsEnd is false here whenever a next page was queued for this reply.
                if (callback != null) callback(rsp, IsEnd);
            }
            , communicationHelper);
        }
        #endregion
    }
}
