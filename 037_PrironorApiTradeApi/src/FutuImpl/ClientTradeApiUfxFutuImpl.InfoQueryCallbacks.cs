/*
 * Connects the trade API's general information queries to a UFX futures backend, pairing each
 * query with a method that registers a handler for its reply. Each request method wraps the
 * caller's data-model request in a numbered UFX request object, along with the connection entity
 * from ConvertToConnEntity. It repeats SendRequest until that object's QryOrderByRequestId reports
 * true, then returns the object's RequestId. Each registration method adapts the caller's typed
 * callback into an Action<object, bool> that casts the raw reply, copies its fields into the
 * data-model response and forwards the end flag, then stores the adapter with the shared
 * _callbackMgr under the caller's MethodBase. The exchange-time handler also decodes a packed
 * clock value and logs it, and the history-journal handler queues further pages through PagingData
 * while the server still returns a position string.
 */
using System;
using System.Reflection;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.TradeApi.Extend;
using Prironor.Common.Util;
using Prironor.DataModel;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.DataModel.Enum;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class ClientTradeApiUfxFutuImpl : Prironor.Api.TradeApi.Api.ClientTradeApi
    {
        #region 通用信息查询

        /// <summary>
        /// [投资者账户信息查询]CFMMC开户情况查询
        /// </summary>
        public override int ReqQryCFMMCTradingAccountKeyQry(ReqCFMMCTradingAccountKeyQry req)
        {
            // The numbered UFX request is built from the caller's request plus the connection
            // entity that ConvertToConnEntity derives from that same request.
            Rsp330855Request ufxReq = new Rsp330855Request(req, ConvertToConnEntity(req));
            // SendRequest is repeated for as long as QryOrderByRequestId returns false. If it
            // returns true on the first check, nothing is sent, and if it never returns true, this
            // call does not return.
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            // The id is read only after the send loop finishes, so it is whatever the request
            // object holds once QryOrderByRequestId has succeeded.
            return ufxReq.RequestId;
        }

        public override void RegCallbackCFMMCTradingAccountKeyQry(MethodBase method, Action<RspCFMMCTradingAccountKeyQry, bool> callback)
        {
            // The callback manager receives an Action<object, bool>, so the typed callback is
            // adapted here: the raw reply arrives as object and is converted before the caller
            // sees it.
            Action<object, bool> act = (obj, isEnd) =>
            {
                // The as cast yields null when the reply is of another type, and the first
                // property read below would then throw NullReferenceException.
                Rsp330855 rsp = obj as Rsp330855;
                RspCFMMCTradingAccountKeyQry ret = new RspCFMMCTradingAccountKeyQry();
                // RequestID, ErrorNo and ErrorInfo are copied first in every handler here except
                // the combination-instrument one.
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                ret.CompanyId = rsp.CompanyId;
                ret.CfmmcKeyNo = rsp.CfmmcKeyNo;
                ret.CfmmcKey = rsp.CfmmcKey;

                // isEnd is forwarded unchanged; only the history-journal handler in this class
                // alters it before calling back.
                callback(ret, isEnd);
            };

            // Nothing is sent here; this only stores the adapter with _callbackMgr under the
            // MethodBase the caller supplies.
            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [证券账户信息查询]检查组合代码
        /// </summary>
        public override int QryCheckCombineCode(ReqCheckCombineCode req)
        {
            // Same send-until-QryOrderByRequestId pattern as the account-key query, here with the
            // 338203 request object for the combination-code check.
            Rsp338203Request ufxReq = new Rsp338203Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackCheckCombineCode(MethodBase method, Action<RspCheckCombineCode, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338203 rsp = obj as Rsp338203;
                RspCheckCombineCode ret = new RspCheckCombineCode();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // ArbitCode and Arbicode are separate properties on both types, and each is copied
                // to its same-named counterpart.
                ret.ArbitCode = rsp.ArbitCode;
                ret.FutuExchType = rsp.FutuExchType;
                ret.Arbicode = rsp.Arbicode;
                ret.LegNum = rsp.LegNum;
                ret.FutuPriceStep = rsp.FutuPriceStep;
                // Two price-limit pairs are carried over side by side,
                // HighLimitPrice/LowLimitPrice and UplimitedPrice/DownlimitedPrice, with no
                // comparison or merging between them.
                ret.HighLimitPrice = rsp.HighLimitPrice;
                ret.LowLimitPrice = rsp.LowLimitPrice;
                ret.MaxLimitAmount = rsp.MaxLimitAmount;
                ret.MinLimitAmount = rsp.MinLimitAmount;
                ret.UplimitedPrice = rsp.UplimitedPrice;
                ret.DownlimitedPrice = rsp.DownlimitedPrice;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [投资者账户信息查询]校验投资者密码
        /// </summary>
        public override int ReqCheckPassword(ReqCheckPassword req)
        {
            // The password check goes through the same loop; the returned id is the only immediate
            // result, and the outcome arrives through the registered callback.
            Rsp331124Request ufxReq = new Rsp331124Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackCheckPassword(MethodBase method, Action<RspCheckPassword, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp331124 rsp = obj as Rsp331124;
                RspCheckPassword ret = new RspCheckPassword();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // Besides the status fields, the reply carries only FundAccount and BranchNo, so
                // the caller sees the outcome of the check through ErrorNo and ErrorInfo.
                ret.FundAccount = rsp.FundAccount;
                ret.BranchNo = rsp.BranchNo;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// 查询客户通用参数
        /// </summary>
        public override int ReqFutuClientAllQry(ReqFutuClientAllQry req)
        {
            // Sends the 331150 client-parameter query with the usual retry loop and returns its
            // id.
            Rsp331150Request ufxReq = new Rsp331150Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuClientAllQry(MethodBase method, Action<RspFutuClientAllQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp331150 rsp = obj as Rsp331150;
                RspFutuClientAllQry ret = new RspFutuClientAllQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // Every field below is copied one-to-one by identical name. A field added to
                // either type has to be added here by hand, or it stays at its default in the
                // data-model reply.
                ret.BranchNo = rsp.BranchNo;
                ret.ClientName = rsp.ClientName;
                ret.ClientStatus = rsp.ClientStatus;
                ret.FundCard = rsp.FundCard;
                ret.IdKind = rsp.IdKind;
                ret.IdNo = rsp.IdNo;
                ret.IdAddress = rsp.IdAddress;
                ret.Mobiletelephone = rsp.Mobiletelephone;
                ret.Fax = rsp.Fax;
                ret.Zipcode = rsp.Zipcode;
                ret.EMail = rsp.EMail;
                ret.OpenDate = rsp.OpenDate;
                ret.Nationality = rsp.Nationality;
                ret.Address = rsp.Address;
                ret.MailName = rsp.MailName;
                ret.RiskInfo = rsp.RiskInfo;
                ret.AccountData = rsp.AccountData;
                ret.OrganProp = rsp.OrganProp;
                ret.OrganName = rsp.OrganName;
                ret.ClientGroup = rsp.ClientGroup;
                ret.GroupName = rsp.GroupName;
                ret.FullName = rsp.FullName;
                ret.RiskName = rsp.RiskName;
                ret.AccountDataName = rsp.AccountDataName;
                ret.Phonecode = rsp.Phonecode;
                ret.ClientId = rsp.ClientId;
                ret.FundAccount = rsp.FundAccount;
                ret.ClientRights = rsp.ClientRights;
                ret.ForeignFlag = rsp.ForeignFlag;
                ret.CorpClientGroup = rsp.CorpClientGroup;
                ret.CorpRiskLevel = rsp.CorpRiskLevel;
                ret.CorpBeginDate = rsp.CorpBeginDate;
                ret.CorpEndDate = rsp.CorpEndDate;
                ret.AmlRiskLevel = rsp.AmlRiskLevel;
                ret.PaperScore = rsp.PaperScore;
                ret.ClientGender = rsp.ClientGender;
                ret.EnEntrustWay = rsp.EnEntrustWay;
                ret.InvestAdvice = rsp.InvestAdvice;
                ret.IdBegindate = rsp.IdBegindate;
                ret.IdEnddate = rsp.IdEnddate;
                ret.ProfitFlag = rsp.ProfitFlag;
                ret.EnContactType = rsp.EnContactType;
                ret.ControlPerson = rsp.ControlPerson;
                ret.SecRelationName = rsp.SecRelationName;
                ret.SecRelationPhone = rsp.SecRelationPhone;
                ret.SocialralType = rsp.SocialralType;
                ret.ContactName = rsp.ContactName;
                ret.MobileTel = rsp.MobileTel;
                ret.RelationIdKind = rsp.RelationIdKind;
                ret.RelationIdNo = rsp.RelationIdNo;
                ret.ContactTel = rsp.ContactTel;
                ret.InstreprIdKind = rsp.InstreprIdKind;
                ret.InstreprIdNo = rsp.InstreprIdNo;
                ret.InstreprTel = rsp.InstreprTel;
                ret.InstreprName = rsp.InstreprName;
                ret.DegreeCode = rsp.DegreeCode;
                ret.CityNo = rsp.CityNo;
                ret.NationId = rsp.NationId;
                ret.ProfessionCode = rsp.ProfessionCode;
                ret.BusinessLicence = rsp.BusinessLicence;
                ret.IndustryRange = rsp.IndustryRange;
                ret.IndustryType = rsp.IndustryType;
                ret.CorpRiskType = rsp.CorpRiskType;
                ret.CorpRiskComfirm = rsp.CorpRiskComfirm;
                ret.CompanyName = rsp.CompanyName;
                ret.RelationTel = rsp.RelationTel;
                ret.OfficeTel = rsp.OfficeTel;
                ret.MsnId = rsp.MsnId;
                ret.Officezip = rsp.Officezip;
                ret.BenefitPerson = rsp.BenefitPerson;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// 查询客户委托参数
        /// </summary>
        public override int ReqFutuClientEntrustwayQry(ReqFutuClientEntrustwayQry req)
        {
            // Sends the 331153 entrust-way query with the usual retry loop.
            Rsp331153Request ufxReq = new Rsp331153Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuClientEntrustwayQry(MethodBase method, Action<RspFutuClientEntrustwayQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp331153 rsp = obj as Rsp331153;
                RspFutuClientEntrustwayQry ret = new RspFutuClientEntrustwayQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // Only the branch and the entrust-way code and name are copied, alongside the
                // status fields.
                ret.BranchNo = rsp.BranchNo;
                ret.EnEntrustWay = rsp.EnEntrustWay;
                ret.EnEntrustWayName = rsp.EnEntrustWayName;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// 组合最大委托数量获取
        /// </summary>
        public override int ReqFutuCombMaxOrderVolumeGet(ReqFutuCombMaxOrderVolumeGet req)
        {
            // Sends the 338210 combination maximum-volume query with the usual retry loop.
            Rsp338210Request ufxReq = new Rsp338210Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuCombMaxOrderVolumeGet(MethodBase method, Action<RspFutuCombMaxOrderVolumeGet, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338210 rsp = obj as Rsp338210;
                RspFutuCombMaxOrderVolumeGet ret = new RspFutuCombMaxOrderVolumeGet();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // CurrentAmount, EnableAmount and MaxEntrustAmount are passed on as the server
                // reports them; no limit is computed locally.
                ret.CurrentAmount = rsp.CurrentAmount;
                ret.EnableAmount = rsp.EnableAmount;
                ret.MaxEntrustAmount = rsp.MaxEntrustAmount;
                ret.ArbitCode = rsp.ArbitCode;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// 获取最后登录信息
        /// </summary>
        public override int ReqFutuLoginLogInsert(ReqFutuLoginLogInsert req)
        {
            // Sends the 338401 request through the same loop; its reply handler below copies
            // last-login information.
            Rsp338401Request ufxReq = new Rsp338401Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuLoginLogInsert(MethodBase method, Action<RspFutuLoginLogInsert, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338401 rsp = obj as Rsp338401;
                RspFutuLoginLogInsert ret = new RspFutuLoginLogInsert();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // LastLoginInfo is the reply's only payload field.
                ret.LastLoginInfo = rsp.LastLoginInfo;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [联交易信息查询]联交易汇率查询
        /// </summary>
        public override int ReqFutuExchangeRateQry(ReqFutuExchangeRateQry req)
        {
            // Sends the 338327 exchange-rate query with the usual retry loop.
            Rsp338327Request ufxReq = new Rsp338327Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuExchangeRateQry(MethodBase method, Action<RspFutuExchangeRateQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338327 rsp = obj as Rsp338327;
                RspFutuExchangeRateQry ret = new RspFutuExchangeRateQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                ret.InitDate = rsp.InitDate;
                ret.ExchrateType = rsp.ExchrateType;
                ret.MoneyTypeSrc = rsp.MoneyTypeSrc;
                ret.MoneyTypeDest = rsp.MoneyTypeDest;
                ret.ExchangeRate = rsp.ExchangeRate;
                ret.PreExchangeRate = rsp.PreExchangeRate;
                ret.ExchangeUnit = rsp.ExchangeUnit;
                // PositionStr is copied, but unlike the history-journal handler, no follow-up page
                // is queued here, so any batch after the first must be requested by the caller.
                ret.PositionStr = rsp.PositionStr;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [系统信息查询]查询交易所时间
        /// </summary>
        public override int ReqFutuExchangeTimeQry(ReqFutuExchangeTimeQry req)
        {
            // Sends the 330852 exchange-time query; its handler below derives local DateTime
            // values from the reply.
            Rsp330852Request ufxReq = new Rsp330852Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuExchangeTimeQry(MethodBase method, Action<RspFutuExchangeTimeQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                // now is read when the reply is handled and supplies only the date; the time of
                // day comes entirely from CurrTime.
                var now = DateTime.Now;
                Rsp330852 lsp = obj as Rsp330852;
                RspFutuExchangeTimeQry rsp = new RspFutuExchangeTimeQry();
                rsp.RequestID = lsp.RequestID;
                rsp.ErrorNo = lsp.ErrorNo;
                rsp.ErrorInfo = lsp.ErrorInfo;

                rsp.FutuExchType = lsp.FutuExchType;
                rsp.CurrTime = lsp.CurrTime;
                rsp.DiffTime = lsp.DiffTime;

                // CurrTime packs the time as HHMMSSmmm. For 93015250, the remainder modulo 1000
                // gives 250 milliseconds.
                int millisecond = rsp.CurrTime % 1000;
                // 93015250 / 1000 = 93015, and 93015 % 100 = 15 seconds.
                int second = rsp.CurrTime / 1000 % 100;
                // 93015250 / 100000 = 930, and 930 % 100 = 30 minutes.
                int minute = rsp.CurrTime / 100000 % 100;
                // 93015250 / 10000000 = 9 hours, giving 09:30:15.250. No modulo is applied, so any
                // larger leading value passes straight to the constructor.
                int hour = rsp.CurrTime / 10000000;
                // ServerTime takes today's local date from now. The DateTime constructor throws
                // ArgumentOutOfRangeException if a decoded part is out of range, such as an hour
                // of 24 or seconds digits above 59.
                rsp.ServerTime = new DateTime(now.Year, now.Month, now.Day, hour, minute, second, millisecond, DateTimeKind.Local);
                // DiffTime is applied as milliseconds: with DiffTime -1500, a server time of
                // 09:30:15.250 becomes an exchange time of 09:30:13.750.
                rsp.ExchangeTime = rsp.ServerTime.AddMilliseconds(rsp.DiffTime);
                // The log uses ToLongTimeString, which follows the culture's long time pattern, so
                // milliseconds usually do not appear and times less than a second apart can print
                // alike.
                NLogger.LogSysInfo("时间同步：" + rsp.FutuExchType + ":交易时间" + rsp.ServerTime.ToLongTimeString() + ",时差" + rsp.DiffTime + ",标准时间" + rsp.ExchangeTime.ToLongTimeString(), "");
                
                // The caller receives the decoded ServerTime and ExchangeTime together with the
                // raw CurrTime and DiffTime they came from.
                callback(rsp, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [投资者账户信息查询]查询系统配置
        /// </summary>
        public override int ReqFutuSysConfigQry(ReqFutuSysConfigQry req)
        {
            // Sends the 338332 system-configuration query with the usual retry loop.
            Rsp338332Request ufxReq = new Rsp338332Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuSysConfigQry(MethodBase method, Action<RspFutuSysConfigQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338332 rsp = obj as Rsp338332;
                RspFutuSysConfigQry ret = new RspFutuSysConfigQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // Only the configuration number and its status are carried over.
                ret.ConfigNo = rsp.ConfigNo;
                ret.ConfigStatus = rsp.ConfigStatus;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [联交易信息查询]投保开关状态查询
        /// </summary>
        public override int ReqFutuExchangeStatusQry(ReqFutuExchangeStatusQry req)
        {
            // Sends the 338341 exchange-status query with the usual retry loop.
            Rsp338341Request ufxReq = new Rsp338341Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuExchangeStatusQry(MethodBase method, Action<RspFutuExchangeStatusQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338341 rsp = obj as Rsp338341;
                RspFutuExchangeStatusQry ret = new RspFutuExchangeStatusQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                ret.FutuExchType = rsp.FutuExchType;
                // The source property is spelled FutucodeType on the UFX reply and FutuCodeType on
                // the data-model reply.
                ret.FutuCodeType = rsp.FutucodeType;
                ret.ExchStatus = rsp.ExchStatus;
                ret.EntradeFlag = rsp.EntradeFlag;
                ret.PositionStr = rsp.PositionStr;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// 查询服务器地址
        /// </summary>
        public override int ReqFutuFensMinloadsQry(ReqFutuFensMinloadsQry req)
        {
            // Sends the 338415 server-address query with the usual retry loop.
            Rsp338415Request ufxReq = new Rsp338415Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuFensMinloadsQry(MethodBase method, Action<RspFutuFensMinloadsQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338415 rsp = obj as Rsp338415;
                RspFutuFensMinloadsQry ret = new RspFutuFensMinloadsQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // ArType and ArServers are copied as received; the server list is not parsed or
                // split here.
                ret.ArType = rsp.ArType;
                ret.ArServers = rsp.ArServers;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [投资者账户信息查询]查询历史交易流水
        /// </summary>
        public override int ReqFutuHisjourQry(ReqFutuHisjourQry req)
        {
            // Sends the 339200 history-journal query with the usual retry loop. When more pages
            // exist, the handler below queues them itself.
            Rsp339200Request ufxReq = new Rsp339200Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        /// <summary>
        /// The req argument is captured by the adapter and modified on each batch's final row, so
        /// one request object serves every follow-up page for this registration.
        /// </summary>
        public override void RegCallbackFutuHisjourQry(MethodBase method, ReqHisjourQry req, Action<RspFutuHisjourQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp339200 rsp = obj as Rsp339200;

                RspFutuHisjourQry ret = new RspFutuHisjourQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                ret.InitDate = rsp.InitDate;
                ret.SerialNo = rsp.SerialNo;
                ret.BusinessFlag = rsp.BusinessFlag;
                ret.BusinessName = rsp.BusinessName;
                ret.OccurBalance = rsp.OccurBalance;
                ret.PostBalance = rsp.PostBalance;
                ret.MoneyType = rsp.MoneyType;
                ret.Remark = rsp.Remark;
                ret.PositionStr = rsp.PositionStr;

                // end starts as the server's flag and is only ever switched from true to false.
                bool end = isEnd;
                // Paging continues only when a batch's last row still has a non-empty PositionStr;
                // a null or empty value lets the server's end flag stand.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    end = false;
                    // The last row's position string is written into the shared request as the
                    // point from which the next page is read.
                    req.PositionStr = rsp.PositionStr;
                    // The next page is queued through the PagingData singleton with this API
                    // instance, the same MethodBase, the updated request and the original typed
                    // callback, before the current row is delivered.
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                // On a row that closed a batch but caused another page to be queued, the caller
                // receives end false and gets the next batch through the same callback.
                callback(ret, end);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [投资者账户信息查询]查询历史成交流水
        /// </summary>
        public override int ReqFutuHisRealjourQry(ReqFutuHisRealjourQry req)
        {
            // Sends the 339856 history-trade query with the usual retry loop.
            Rsp339856Request ufxReq = new Rsp339856Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuHisRealjourQry(MethodBase method, Action<RspFutuHisRealjourQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp339856 rsp = obj as Rsp339856;
                RspFutuHisRealjourQry ret = new RspFutuHisRealjourQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // PositionStr is copied, but this handler queues no further page and forwards
                // isEnd unchanged.
                ret.PositionStr = rsp.PositionStr;
                ret.InitDate = rsp.InitDate;
                ret.SerialNo = rsp.SerialNo;
                ret.FutuExchType = rsp.FutuExchType;
                ret.FuturesAccount = rsp.FuturesAccount;
                ret.FutuCode = rsp.FutuCode;
                ret.MoneyType = rsp.MoneyType;
                ret.FuturesDirection = rsp.FuturesDirection;
                ret.EntrustBs = rsp.EntrustBs;
                ret.HedgeType = rsp.HedgeType;
                ret.FutuBusinessPrice = rsp.FutuBusinessPrice;
                ret.AmountPerHand = rsp.AmountPerHand;
                ret.BusinessFlag = rsp.BusinessFlag;
                ret.BusinessTime = rsp.BusinessTime;
                ret.BusinessAmount = rsp.BusinessAmount;
                ret.BusinessFare = rsp.BusinessFare;
                ret.DropIncome = rsp.DropIncome;
                ret.DropIncomeFloat = rsp.DropIncomeFloat;
                ret.BusinessId = rsp.BusinessId;
                ret.EntrustNo = rsp.EntrustNo;
                ret.DeliverFare = rsp.DeliverFare;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [投资者账户信息查询]查持仓初始（历史持仓查询）
        /// </summary>
        public override int ReqFutuInvestorpositioninitQry(ReqFutuInvestorpositioninitQry req)
        {
            // Sends the 338326 initial-position query with the usual retry loop.
            Rsp338326Request ufxReq = new Rsp338326Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuInvestorpositioninitQry(MethodBase method, Action<RspFutuInvestorpositioninitQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338326 rsp = obj as Rsp338326;
                RspFutuInvestorpositioninitQry ret = new RspFutuInvestorpositioninitQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // Each position field is copied by identical name, including PositionStr, with no
                // paging handled here.
                ret.InitDate = rsp.InitDate;
                ret.OpenDate = rsp.OpenDate;
                ret.SerialNo = rsp.SerialNo;
                ret.FutuExchType = rsp.FutuExchType;
                ret.FuturesAccount = rsp.FuturesAccount;
                ret.FutuCode = rsp.FutuCode;
                ret.EntrustBs = rsp.EntrustBs;
                ret.HedgeType = rsp.HedgeType;
                ret.MoneyType = rsp.MoneyType;
                ret.BeginAmount = rsp.BeginAmount;
                ret.FutuOpenPrice = rsp.FutuOpenPrice;
                ret.SquarePrice = rsp.SquarePrice;
                ret.BeginHoldMargin = rsp.BeginHoldMargin;
                ret.BeginExchHoldMargin = rsp.BeginExchHoldMargin;
                ret.HoldIncomeFloat = rsp.HoldIncomeFloat;
                ret.RealHoldIncome = rsp.RealHoldIncome;
                ret.ArbitholdId = rsp.ArbitholdId;
                ret.WeaveType = rsp.WeaveType;
                ret.FutulegNo = rsp.FutulegNo;
                ret.BusinessId = rsp.BusinessId;
                ret.AmountPerHand = rsp.AmountPerHand;
                ret.DeliverFlag = rsp.DeliverFlag;
                ret.DeliverDate = rsp.DeliverDate;
                ret.MarginPerHand = rsp.MarginPerHand;
                ret.ExchMarginPerHand = rsp.ExchMarginPerHand;
                ret.PositionStr = rsp.PositionStr;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [投资者账户信息查询]查询投机套保标识
        /// </summary>
        public override int ReqQryCombActionInstrumentField(ReqQryCombActionInstrumentField req)
        {
            // Sends the 338329 combination-instrument query with the usual retry loop.
            Rsp338329Request ufxReq = new Rsp338329Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackQryCombActionInstrumentField(MethodBase method, Action<RspQryCombActionInstrumentField, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338329 rsp = obj as Rsp338329;
                // Only instrument fields are filled: RequestID, ErrorNo and ErrorInfo are not
                // copied and keep the defaults of a new RspQryCombActionInstrumentField.
                RspQryCombActionInstrumentField ret = new RspQryCombActionInstrumentField();

                // Names differ between the two sides: FutuExchType becomes ExchangeID, ArbitCode
                // becomes InstrumentID, and EntrustBs and SecondEntrustBs become the two
                // directions.
                ret.ExchangeID = rsp.FutuExchType;
                ret.InstrumentID = rsp.ArbitCode;
                ret.Direction = rsp.EntrustBs;
                ret.SecondDirection = rsp.SecondEntrustBs;
                ret.CombMarginCoeff = rsp.CombMarginCoeff;
                ret.PriorityLevel = rsp.PriorityLevel;
                // WeaveType is turned into text with ToString, so CombStrategyID holds whatever
                // that conversion yields for the received value.
                ret.CombStrategyID = rsp.WeaveType.ToString();

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [投资者账户信息查询]查询系统信息
        /// </summary>
        public override int ReqFutuSysinfoQry(ReqFutuSysinfoQry req)
        {
            // Sends the 338308 system-information query with the usual retry loop.
            Rsp338308Request ufxReq = new Rsp338308Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackFutuSysinfoQry(MethodBase method, Action<RspFutuSysinfoQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp338308 rsp = obj as Rsp338308;
                RspFutuSysinfoQry ret = new RspFutuSysinfoQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // CurrDatetime is passed through as received; unlike the exchange-time handler,
                // nothing is decoded here.
                ret.CurrDatetime = rsp.CurrDatetime;
                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [投资者账户信息查询]查询银期转账交易
        /// 332250
        /// </summary>
        public override int ReqBanktransferQry(ReqBanktransferQry req)
        {
            // Sends the 332250 bank-transfer query with the usual retry loop.
            Rsp332250Request ufxReq = new Rsp332250Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackBanktransferQry(MethodBase method, Action<RspBanktransferQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp332250 rsp = obj as Rsp332250;
                RspBanktransferQry ret = new RspBanktransferQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;

                // BranchNo is taken from the session's User rather than the reply, so every row
                // carries the logged-in branch whatever the server returned.
                ret.BranchNo = User.BranchNo;
                ret.FundAccount = rsp.FundAccount;
                ret.BankNo = rsp.BankNo;
                ret.BankName = rsp.BankName;
                ret.TransName = rsp.TransName;
                ret.EntrustNo = rsp.EntrustNo;
                ret.BusinessType = rsp.BusinessType;
                ret.SourceFlag = rsp.SourceFlag;
                ret.MoneyType = rsp.MoneyType;
                ret.OccurBalance = rsp.OccurBalance;
                ret.EntrustTime = rsp.EntrustTime;
                ret.EntrustStatus = rsp.EntrustStatus;
                ret.BktransStatus = rsp.BktransStatus;
                ret.CancelInfo = rsp.CancelInfo;
                ret.BankErrorInfo = rsp.BankErrorInfo;
                ret.Remark = rsp.Remark;
                ret.AssetProp = rsp.AssetProp;
                // PositionStr is copied for the caller, but no follow-up page is queued, and isEnd
                // is forwarded unchanged.
                ret.PositionStr = rsp.PositionStr;
                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        /// <summary>
        /// [投资者账户信息查询]查询客户资金、证券余额
        /// </summary>
        public override int ReqamtQry(ReqamtQry req)
        {
            // Sends the 332265 balance query with the usual retry loop.
            Rsp332265Request ufxReq = new Rsp332265Request(req, ConvertToConnEntity(req));
            while (!ufxReq.QryOrderByRequestId())
            {
                SendRequest(ufxReq);
            }
            return ufxReq.RequestId;
        }

        public override void RegCallbackamtQry(MethodBase method, Action<RspamtQry, bool> callback)
        {
            Action<object, bool> act = (obj, isEnd) =>
            {
                Rsp332265 rsp = obj as Rsp332265;
                RspamtQry ret = new RspamtQry();
                ret.RequestID = rsp.RequestID;
                ret.ErrorNo = rsp.ErrorNo;
                ret.ErrorInfo = rsp.ErrorInfo;
                ret.BranchNo = rsp.BranchNo;
                ret.FundAccount = rsp.FundAccount;
                ret.MoneyType = rsp.MoneyType;
                // The bank-side and securities-side balance fields are copied as separate values;
                // no total is computed locally.
                ret.BankCurrentBalance = rsp.BankCurrentBalance;
                ret.BankUseBalance = rsp.BankUseBalance;
                ret.SecuCurrentBalance = rsp.SecuCurrentBalance;
                ret.TotalFundAvailable = rsp.TotalFundAvailable;
                ret.TransprofitFare = rsp.TransprofitFare;
                ret.SecuTotalAsset = rsp.SecuTotalAsset;
                ret.SecuTotalProfit = rsp.SecuTotalProfit;
                ret.SecuFreezeAsset = rsp.SecuFreezeAsset;
                ret.BankFreezeAsset = rsp.BankFreezeAsset;

                // The two futures status fields follow the balance group and are copied as
                // received.
                ret.FutuClientStatus = rsp.FutuClientStatus;
                ret.FutuAccountStatus = rsp.FutuAccountStatus;

                callback(ret, isEnd);
            };

            _callbackMgr.RegCallbackB(method, act);
        }

        #endregion
    }
}
