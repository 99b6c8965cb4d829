/*
 * Part of a UFX futures trading client. A static table maps parameter keys to Chinese descriptive
 * texts. A private routine obtains the T2 communication helper and attaches the connection events.
 * Two public methods register push subscriptions through the Mc10Mgr singleton, passing along the
 * helper that StartCommunicate assigns. Each subscription request carries the same six login
 * fields taken from User. Pushes and errors come back through dynamic callbacks, which hand them
 * to the caller's callbacks; any caller callback that is null is skipped.
 */
using Prironor.Api.TradeApi.Api;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class ClientTradeApiUfxFutuImpl : ClientTradeApi
    {
        /// <summary>
        /// Runs once, before the type is first used, so _dictMapping is filled before any instance
        /// can read it. Lookups by key are exact and case-sensitive under the default string
        /// comparer, so "status" and "Status" would be different entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ClientTradeApiUfxFutuImpl()
        {
            // Each key is a parameter name and each value is its descriptive text. A duplicate key
            // in this initializer would throw when the type is initialized, so new keys must be
            // distinct.
            _dictMapping = new Dictionary<string, string>()
            {
    {"TradingDay","交易日"},
    {"ExchUpdForbidden","是否禁止修改電子化交易所的股票訂單"},
    {"StockExchDonotDealyTime","委托卖出不用等T+1"},
    {"ExchAssetHoldEnabled","交易所是否開啓指定交易"},
    {"SysAutoASRedeem","系统自动ETF申赎超时撤单"},
    {"AsRedeemTimeout","ETF申赎超时时间"},
    {"OnlineEtfCalcInd","联网ETF标识"},
    {"DayBegCashSellSumRiskMtd"," 日初现金卖出回转交易转证券市值风控方式"},
    {"DayBegCashSellSumRiskSkipEtf","日初现金卖出回转市值风控跳过ETF或分级子基金"},
    {"PfRightsTransferOption","证券权益合约自动转换是否转账标志"},
    {"MarginDirectRepayEFundUrgeTran","信用直接还款是否进行行情转账"},
    {"BsCtrlOption","业务权限合并控制开关"},
    {"MarginContractAmendMark","信用合约修改标记"},
    {"CreditLoanFirstRepayTimeLimit"," 信用借款首次还款期限"},
    {"CreditOrderRepayForbidden","信用交易业务当日归还委托单（\"指令式\"）强制限制"},
    {"CreditModeBsCtrlOption", "信用模式下业务权限控制开关  普通账户交易信用标的权限不足控制 0：默认控制 1：可以买入2：可以卖出3：都可以4：都不能"},
    {"MarginShortSellAuditMark","信用融券卖出审核标识"},
    {"MarginShortRepayAppFee","信用融券了结申请费"},
    {"MarginStkCtrlOption","信用账户证券交易权限控制"},
    {"FundConvertSupportUNF","基金场内场外转换 APIsupport_UNF"},
    {"TradeAuditSupportRiskKind","是否支持基础风险等级审核"},
    {"AsFundOccupyBoundDays","\n 申购确认资金解冻大于Ｔ日的跨越日交易所所属电子账户开启交易权限标志"},
    {"OfInfoDrivenSwh","开放式基金份额登记商信息驱动方式开关"},
    {"UnSIDCreditTraceEnabled","开启无主营未指定账户信用追单  追单目标申报数时默认是否覆盖未指定对应两融账户"},
    {"BankTransferInsteadCashRepay","高风险基金撤单业务参数"},
    {"EtraderTradelnfoPushSwitch","全市场交易风险查询业务参数"},
    {"HqStatus","\n行情服务状态\n            1：正常\n            2：故障"},
    {"NoProfitTransferCapSwh","无损益额度转账允许开关"},
    {"NoProfitFundTransferMultTimes ","无损益额度转账倍数"},
    {"NoProfitFundTransferIssueInter","无损益业务采取发行方划拨的清算间隔天数"},
    {"SecuLendLossReducedToProfitAmt","证券借贷亏损减盈利触发金额（成交实际费用-允许、不允许更改报价的预算费用）"},
    {"StockRightsRecordCreditAssetSwh","公司行动-股权登记是否记录信用两融账户开关"},
    {"TVAccOccupyCreditBsAmtSwh","股权登记是否占用信用交易额度开关"},
    {"otcRiskProduct","场外业务合规审核产品信息"},
    {"OtcRiskQuery","场外业务合规查询产品信息"},
    {"BusinessRulesForProduct","按产品统计业务规范"},
    {"MkbQueryLimit"," 做市商账户最大查询条数"},
    {"MktRcvQueryLimit","中间商账户最大查询条数"},
    {"ExportBond","债券质押仅导出率大于输入参数的配置项信息"},
    {"ConvertibleBondBotTimeStatus","可转债做回购操作时是否检查时点处理状态"},
    {"ConvBondBotUrgenceTranSkipErr","可转债做回购操作即使行情转出失败后续是否继续执行"},
    {"LowBuyWithdrawEnable","低买高卖撤单可用标记"},
    {"DownBuyWithdrawEnable","普通买入撤单可用标记"},
    {"SCBPMPostingRule","科创板做市普通记账规则"},
    {"FundOpenedForbidden","基金系统初始化完成前禁止做基金开户业务"},
    {"FundTradingForbidden","基金系统初始化完成前禁止做场内基金交易业务"},
    {"OtcHKbAuotApproval","代理场外期权业务实时估值是自动审批"},
    {"ETFCreationAllowed","ETF申购开关"},
    {"ETFRedemptionAllowed","ETF赎回开关"},
    {"ExchDateUpAccDays","交易所日期择天推算天数"},
    {"ExchDateDownAccDays","交易所日期择天退算天数"},
    {"unsettledBalanceDetailSwitch","资金类业务未交收金额明细查询开关"},
    {"TransferAccountLimit","账户间转账功能手续费"},
    {"SeatInfoSwitch","席位号信息开关"},
    {"TransferBusinessParameter","账户间转账功能是否专户强制验签"},
    {"DurationdEntrustAmountChgLimit","日初现金卖出回转市值风控跳过ETF或分级子基金"},
    {"ExchangeName","交易所名称"},
    {"SpecialBondRemainLimit","指定债券交易剩余限额"},
    {"StockDeclareRate","股票冻结申报比例"},
    {"PatentPreciousMetalSoldNoLimited","上海黄金交易所业务限制—针对黄金及其制品有效期内卖出总重量的限制"},
    {"PatentPreciousMetalEntrustNoLimited","上海黄金交易所专利产品合并委托手数限制"},
    {"PatentPreciousMetalMaximumValue","上海黄金交易所业务限制—客户提货上限"},
    {"GoldenEntrustMaxNum","上海黄金交易所业务限制—同一账户合并委托最大手数"},
    {"MarginCheckRatioLimit","可充抵保证金证券折算率限制"},
    {"MinorCentAmountLimit","T+0交易最低手续费参数"},
    {"LowerBuyUnifiedAccount","低买高卖维度的标志"},
    {"HKSameEntrustLimit","港股不当竞价交易拦截参数配置"},
    {"HKOrderPriceLimit","港股对敲比例"},
    {"BusinessTradeIndividualLimit","业务资格授权管理-交易权限"},
    {"HKMonitoring","港股通实时监控"},
    {"HKSyndicatedLateFee","港股新股认购参数"},
    {"IPOApply","IPO申购参数"},
    {"StockRatio","冻结申报比例参数"},
    {"ESOPAccount","员工持股计划关联子账号"},
    {"ESOPBusinessRegulation","员工持股计划业务规范"},
    {"GMEntrustLimit","国债买卖委托数量限制"},
    {"ServiceFeeTransfer","缴纳机构服务费转账参数"},
    {"TransferAcc","费用缴纳机构服务费转账费用账户"},
    {"status","缴纳状态"},
    {"GMTimeout","国债买卖回购申报成交传输超时设置"},
    {"intentStatus","意向委托全平台可用状态"},
    {"slipageRatexConservative","报价系数下限上浮1.5倍"},
    {"dailySettlementLimit","日结持仓查询条数限制"},
    {"startLogonSeqInterval","启动系统间签到时间间隔"},
    {"tradeSettleInfobarSwitch","成交日结息条开关"},
    {"tradeCertInfobarSwitch","成交权证交易账户提示条开关"},
    {"orderCloseInfobarSwitch","委托临近结息条开关"}};
        }

        #region private methods

        /// <summary>
        /// Builds the server config from the connection parameters and gets a communication helper
        /// for the user's server map key. It attaches the connect, disconnect and heartbeat
        /// handlers, then releases anyone waiting on connectedSignal. The signal is set whether or
        /// not the link is up yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartCommunicate()
        {
            Prironor.Api.Ufx.T2Conn.UfxServerConfig param = new Prironor.Api.Ufx.T2Conn.UfxServerConfig();
            // 拷贝特殊参数
            foreach (var kvp in this.connectionConfig?.Params)
            {
                // Each key/value pair from connectionConfig.Params is copied as-is into the UFX
                // server config before the helper is requested, so the factory sees them.
                param.AddParams(kvp.Key, kvp.Value);
            }
            // The server map key comes from User through a null-conditional, so a null User passes
            // a null key rather than throwing here.
            this.communicationHelper = Prironor.Api.Ufx.T2Conn.T2Factory.Instance().GetT2Comm(this.User?.ServerMapKey, param);
            // Removing each handler before adding it keeps a single registration if this routine
            // runs again against the same helper instance. Without the removal, each connect,
            // disconnect or heartbeat would be raised once per extra call.
            this.communicationHelper.OnT2Connect -= RaiseConnected;
            this.communicationHelper.OnT2Connect += RaiseConnected;
            this.communicationHelper.OnT2Disconnected -= RaiseDisconnected;
            this.communicationHelper.OnT2Disconnected += RaiseDisconnected;
            this.communicationHelper.OnT2HeartCalled -= RaiseHeartCalled;
            this.communicationHelper.OnT2HeartCalled += RaiseHeartCalled;
            // The handlers were attached only just now, so an already open connection is reported
            // here directly rather than waiting for a connect event.
            if (this.communicationHelper.IsConnected())
            {
                RaiseConnected();
            }
            // Set last, so a waiting thread wakes only after communicationHelper is assigned and
            // its handlers are in place.
            this.connectedSignal.Set();
        }
        #endregion private methods

        #region public methods

        /// <summary>
        /// Registers three subscriptions in order: order pushes, trade pushes and exchange status
        /// pushes. Each registration gets a push handler and a response-info handler, and every
        /// response-info error is turned into an RspClientNotice for noticeRtn. It returns 0
        /// without waiting on or checking any subscription result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn, Action<RspClientNotice> noticeRtn)
        {
            var OrderSubscription = new Prironor.Api.Ufx.Request.ReqSubcriber();
            OrderSubscription.OpBranchNo = User.OpBranchNo;
            OrderSubscription.OpEntrustWay = User.OpEntrustWay;
            OrderSubscription.BranchNo = User.BranchNo;
            OrderSubscription.Password = User.Password;
            OrderSubscription.UserToken = User.UserToken;
            OrderSubscription.FundAccount = User.AccountID;
            // The issue type picks which push stream this request subscribes to; the trade request
            // below uses 33113 instead.
            OrderSubscription.IssueType = 33101;
            // rtn and rspInfo are dynamic, so their members are bound at run time. A push lacking
            // ErrorCode or ErrorInfo would throw a RuntimeBinderException inside the callback
            // rather than failing at compile time.
            Prironor.Api.Ufx.Impl.Mc10Mgr.Instance().Subscribe<Prironor.Api.Ufx.Response.RspSubcriber, Prironor.Api.Ufx.Response.Push33101>(this.communicationHelper, OrderSubscription, (dynamic rtn) =>
            {
                if (orderRtn != null)
                {
                    orderRtn(FutuTradeConvert.ConvertPushOrderRtn(rtn));
                }
            }, (dynamic rspInfo) =>
            {
                if (noticeRtn != null)
                {
                    // The notice Head carries only the error code and text from the response info,
                    // with an empty string in its third slot. AccountID is stamped from User so
                    // the receiver can tell which account failed.
                    noticeRtn(new RspClientNotice()
                    {
                        Head = new Head(null, null, string.Empty, rspInfo.ErrorCode, rspInfo.ErrorInfo),
                        AccountID = this.User.AccountID
                    });
                }
            });
            var TradeSubscription = new Prironor.Api.Ufx.Request.ReqSubcriber();
            TradeSubscription.OpBranchNo = User.OpBranchNo;
            TradeSubscription.OpEntrustWay = User.OpEntrustWay;
            TradeSubscription.BranchNo = User.BranchNo;
            TradeSubscription.Password = User.Password;
            TradeSubscription.UserToken = User.UserToken;
            TradeSubscription.FundAccount = User.AccountID;
            TradeSubscription.IssueType = 33113;
            Prironor.Api.Ufx.Impl.Mc10Mgr.Instance().Subscribe<Prironor.Api.Ufx.Response.RspSubcriber, Prironor.Api.Ufx.Response.Push33113>(this.communicationHelper, TradeSubscription, (dynamic rtn) =>
            {
                if (tradeRtn != null)
                {
                    tradeRtn(FutuTradeConvert.ConvertPushTradeRtn(rtn));
                }
            }, (dynamic rspInfo) =>
            {
                if (noticeRtn != null)
                {
                    noticeRtn(new RspClientNotice()
                    {
                        Head = new Head(null, null, string.Empty, rspInfo.ErrorCode, rspInfo.ErrorInfo),
                        AccountID = this.User.AccountID
                    });
                }
            });
            // The exchange status request uses its own request type, which carries a list of item
            // strings rather than an issue type.
            var ExchangeSubscription = new Prironor.Api.Ufx.Request.SubI33118();
            ExchangeSubscription.OpBranchNo = User.OpBranchNo;
            ExchangeSubscription.OpEntrustWay = User.OpEntrustWay;
            ExchangeSubscription.BranchNo = User.BranchNo;
            ExchangeSubscription.FundAccount = User.AccountID;
            ExchangeSubscription.Password = User.Password;
            ExchangeSubscription.UserToken = User.UserToken;
            // These strings are sent exactly as listed. Changing the list changes what the server
            // is asked to push.
            ExchangeSubscription.list = new List<string>
            {
    "status","3042","3050","3058","3066","3074"
            };
            Prironor.Api.Ufx.Impl.Mc10Mgr.Instance().Subscribe<Prironor.Api.Ufx.Response.RspSubcriber, Prironor.Api.Ufx.Response.Push33118>(this.communicationHelper, ExchangeSubscription, (dynamic rtn) =>
            {
                var info = rtn.responseinfo;
                // The code is compared as the string "0", so any other value, including null,
                // counts as an error. An error is reported through noticeRtn and then stops the
                // handler.
                if (info.ErrorCode != "0")
                {
                    if (noticeRtn != null)
                    {
                        noticeRtn(new RspClientNotice()
                        {
                            Head = new Head(null, null, string.Empty, rtn.responseinfo.ErrorCode, rtn.responseinfo.ErrorInfo),
                            AccountID = this.User.AccountID
                        });
                    }
                    return;
                }

                // Without a status callback there is nothing to deliver, so the array is not
                // converted.
                if (exchStatusRtn == null)
                {
                    return;
                }
                // One exchange-status push can hold several entries. Each entry is converted and
                // delivered on its own, so a push with three entries makes three calls to
                // exchStatusRtn.
                for (int j = 0; j < rtn.exchstatus.Length; j++)
                {
                    exchStatusRtn(FutuTradeConvert.ConvertPushExchangeStatusRtn(rtn.exchstatus[j]));
                }
            }, (dynamic rspInfo) =>
            {
                if (noticeRtn != null)
                {
                    noticeRtn(new RspClientNotice()
                    {
                        Head = new Head(null, null, string.Empty, rspInfo.ErrorCode, rspInfo.ErrorInfo),
                        AccountID = this.User.AccountID
                    });
                }
            });
            // The 0 only reports that the registrations were issued; subscription failures arrive
            // later through noticeRtn.
            return 0;
        }

        /// <summary>
        /// Registers two further subscriptions. Their push handlers are empty, so pushes on these
        /// streams are accepted and dropped. Errors from either registration reach RtnExerciseField
        /// as an RspExpireSerialQry, whose Head holds the code and text but no account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SubscribeEx(Action<RspCombActionField> RtnCombActionField, Action<RspExpireSerialQry> RtnExerciseField, Action<RspQryLockField> RtnLockField, Action<PushQuoteField> QryQuoteRtn = null)
        {
            Prironor.Api.Ufx.Request.SubI33110 ReqI331202 = new Prironor.Api.Ufx.Request.SubI33110();
            ReqI331202.OpBranchNo = User.OpBranchNo;
            ReqI331202.OpEntrustWay = User.OpEntrustWay;
            ReqI331202.BranchNo = User.BranchNo;
            ReqI331202.FundAccount = User.AccountID;
            ReqI331202.Password = User.Password;
            ReqI331202.UserToken = User.UserToken;
            // The empty lambda still has to be supplied as the push handler. Incoming pushes are
            // dropped rather than delivered.
            Prironor.Api.Ufx.Impl.Mc10Mgr.Instance().Subscribe<Prironor.Api.Ufx.Response.RspSubcriber, Prironor.Api.Ufx.Response.Push33110>(this.communicationHelper, ReqI331202, (rtn) =>
            {
            }, (dynamic rspInfo) =>
            {
                if (RtnExerciseField != null)
                {
                    RtnExerciseField(new RspExpireSerialQry()
                    {
                        Head = new Head(null, null, string.Empty, rspInfo.ErrorCode, rspInfo.ErrorInfo)
                    });
                }
            });
            // The second request is filled the same way as the first, with the same six login
            // fields, but uses a different request and push type.
            Prironor.Api.Ufx.Request.SubI33106 ReqI331203 = new Prironor.Api.Ufx.Request.SubI33106();
            ReqI331203.OpBranchNo = User.OpBranchNo;
            ReqI331203.OpEntrustWay = User.OpEntrustWay;
            ReqI331203.BranchNo = User.BranchNo;
            ReqI331203.FundAccount = User.AccountID;
            ReqI331203.Password = User.Password;
            ReqI331203.UserToken = User.UserToken;
            Prironor.Api.Ufx.Impl.Mc10Mgr.Instance().Subscribe<Prironor.Api.Ufx.Response.RspSubcriber, Prironor.Api.Ufx.Response.Push33106>(this.communicationHelper, ReqI331203, (rtn) =>
            {
            }, (dynamic rspInfo) =>
            {
                if (RtnExerciseField != null)
                {
                    RtnExerciseField(new RspExpireSerialQry()
                    {
                        Head = new Head(null, null, string.Empty, rspInfo.ErrorCode, rspInfo.ErrorInfo)
                    });
                }
            });
            // Returns 0 once both registrations are issued; errors are delivered only through
            // RtnExerciseField.
            return 0;
        }
        #endregion public methods

        private sealed partial class AuthenticateContext
        {
            /// <summary>
            /// The authentication request, the caller's callback and the owning API instance are
            /// kept together, so a single object carries everything the authentication reply needs.
            /// </summary>
            public ReqAuthenticateField req;
            public Action<RspAuthenticateField, bool> callback;
            public ClientTradeApiUfxFutuImpl Owner;
        }

    }

}
