/*
 * Prepares orders and cancellations for a user and hands them to that user's trade connection.
 * Entrust reads the latest cached quote for the code, fills in combo-leg fields, weave type and a
 * default order command, then SendEntrust submits the order. A request carrying an extended
 * command goes through EntrustWithCommandExt instead, which takes its command, property and
 * conditions from a lookup table and skips the defaulting. Both send paths report replies to
 * ClientService and queue user tasks in CoreDataService. Withdraw refuses a cancel while the
 * exchange is in a withdraw-limited period, unless the order counts as coming from arbitrage.
 */
using Prironor.Api.CmdApi;
using Prironor.Api.CmdApi.Api;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Linq;
using System.Security;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// 下单控制中心
    /// </summary>
    public class EntrustMgr
    {
        #region 单例 构造
        /// <summary>
        /// Created eagerly when the type is first used; with the private constructor this is the
        /// only instance, reached through GetInstance.
        /// </summary>
        private static EntrustMgr _instance = new EntrustMgr();

        public static EntrustMgr GetInstance()
        {
            return _instance;
        }


        private EntrustMgr()
        {
        }
        #endregion

        /// <summary>
        /// Returns false for a null request, for an exchange other than "6" with no cached quote,
        /// or when sending fails. The request is modified in place (codes, weave type, conditions,
        /// command), so callers see the filled-in values afterwards.
        /// </summary>
        public bool Entrust(ReqEntrustField req, UserBase user)
        {
            if (req == null)
            {
                return false;
            }

            // The quote supplies ProductType, which decides combo handling and the default
            // command; it is looked up with the code as passed in, before any combo split.
            RspQryHQSnapshot hqSnapshot = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);

            //期权开平仓（条件单）
            if (req.ExchangeType == "6")
            {
                // For exchange type "6" with a quote, true is returned without calling
                // SendEntrust; without a quote, control falls through to the command defaulting
                // below and the order is sent.
                if (hqSnapshot != null && req.ExchangeType == "6")
                {
                    Option_OpenPosition(req);
                    return true;
                }
            }
            else
            {
                if (hqSnapshot == null)
                {
                    return false;
                }

                if (req.OrderCommandExt.HasValue)
                {
                    // The extended path returns here, so neither the combo setup below nor the
                    // command defaulting after it runs; EntrustWithCommandExt does its own combo
                    // code split.
                    return EntrustWithCommandExt(req, (ProductType) hqSnapshot.ProductType, user);
                }

                // hqSnapshot was checked for null above, so a code with no cached quote returns
                // false.
                if (hqSnapshot.ProductType == (char)ProductType.PtCombo)
                {
                    // ArbitCode keeps the full combo code, which SendEntrust reports back in place
                    // of the first leg; a code containing '&' is split by Util.SplitCombCode and
                    // its first two parts become EntrustCode and SecondCode.
                    req.ArbitCode = req.EntrustCode;
                    if (req.EntrustCode.Contains('&'))
                    {
                        string[] codes = Util.SplitCombCode(req.ArbitCode);
                        req.EntrustCode = codes[0];
                        req.SecondCode = codes[1];
                    }

                    // A caller-given weave type '6' survives on CZCE and DCE; otherwise it is
                    // overwritten with the exchange's value.
                    bool isWeaveType6 = req.Weave_type.Equals('6');
                    if (req.ExchangeType == ExchangeType.CZCE.DefDesc())
                    {
                        req.EntrustProp = "8";//套利
                        req.Weave_type = isWeaveType6 ? '6': '7';
                        req.Time_condition = (char)TimeCondition.Gfd;
                        req.Volume_condition = (char)VolumeCondition.Any;
                        RspQryHQSnapshot firstHq = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
                        RspQryHQSnapshot secondHq = PublicDataService.GetInstance().GetLastHQ(req.SecondCode, req.ExchangeType);

                        // On CZCE, legs whose quotes have different HqTypeCode get weave type '8'
                        // instead of '7'; if either leg has no quote, '7' stays.
                        if (firstHq != null && secondHq != null && firstHq.HqTypeCode != secondHq.HqTypeCode)
                        {
                            req.Weave_type = isWeaveType6 ? '6' : '8';
                        }
                    }
                    else if (req.ExchangeType == ExchangeType.DCE.DefDesc())
                    {
                        req.EntrustProp = "9"; //跨期
                        req.Weave_type = isWeaveType6 ? '6' : '1';
                        req.Time_condition = (char)TimeCondition.Gfd;
                        req.Volume_condition = (char)VolumeCondition.Any;

                    }
                    else
                    {
                        // Exchanges other than CZCE and DCE always get weave type '1', even when
                        // '6' was requested.
                        req.EntrustProp = "9"; //跨期
                        req.Weave_type = '1';
                        req.Time_condition = (char) TimeCondition.Gfd;
                        req.Volume_condition = (char) VolumeCondition.Any;
                    }
                }
            }

            // Zero means the caller left the command unset. Any price whose magnitude is above
            // 0.000001 makes a limit order, e.g. 3500.5 gives Limit, while a price of 0 goes
            // through the quote-based choices.
            if (req.OrderCommand == 0)
            {
                if (Math.Abs(req.EntrustPrice) > 0.000001f)
                {
                    req.OrderCommand = OrderCommand.Limit;
                }
                else
                {
                    // For MarketPrice products only SHFE (FOK) and CFFEX (FAK) get a command; on
                    // other exchanges OrderCommand stays 0. Without that product type, a code
                    // containing '&' in ArbitCode gets Limit, and any other order gets Market.
                    if (hqSnapshot != null && hqSnapshot.ProductType == (char)ProductType.MarketPrice)
                    {
                        if (req.ExchangeType == ExchangeType.SHFE.DefDesc())
                        {
                            req.OrderCommand = OrderCommand.MarketFOK;
                        }
                        else if (req.ExchangeType == ExchangeType.CFFEX.DefDesc())
                        {
                            req.OrderCommand = OrderCommand.MarketFAK;
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(req.ArbitCode) && req.ArbitCode.Contains('&'))
                    {
                        //套利默认价
                        req.OrderCommand = OrderCommand.Limit;
                    }
                    else
                    {
                        req.OrderCommand = OrderCommand.Market;
                    }

                    //美原油限价单，创新层报单，默认指5委托
                    if (hqSnapshot != null && hqSnapshot.ProductType == (char)ProductType.CMEFuturesOrder)
                    {
                        // Applied last, so for this product type it replaces the Market or Limit
                        // chosen above.
                        req.OrderCommand = OrderCommand.Limit;
                    }
                }
            }
            return SendEntrust(req, user);
        }
     
        /// <summary>
        /// Returns false when the extended command value is not found by OrderCommandExtTable. The
        /// parsed values replace command, entrust property, volume and time conditions, so unlike
        /// Entrust the combo branch below leaves those four untouched and sets only the codes and
        /// weave type.
        /// </summary>
        private bool EntrustWithCommandExt(ReqEntrustField req, ProductType productType, UserBase user)
        {

            var cExt =OrderCommandExtTable.ParseOrderCommandExt(req.OrderCommandExt.Value);
            if (cExt == null)
            {
                return false;
            }
            req.OrderCommand = cExt.Item1;
            req.EntrustProp = cExt.Item2;
            req.Volume_condition = (char) cExt.Item4;
            req.Time_condition = (char)cExt.Item5;

            if (productType == ProductType.PtCombo)
            {
                req.ArbitCode = req.EntrustCode;
                if (req.EntrustCode.Contains('&'))
                {
                    string[] codes = Util.SplitCombCode(req.ArbitCode);
                    req.EntrustCode = codes[0];
                    req.SecondCode = codes[1];
                }

                bool isWeaveType6 = req.Weave_type.Equals('6');
                if (req.ExchangeType == ExchangeType.CZCE.DefDesc())
                {
                    req.Weave_type = isWeaveType6 ? '6' : '7';
                    RspQryHQSnapshot firstHq = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
                    RspQryHQSnapshot secondHq = PublicDataService.GetInstance().GetLastHQ(req.SecondCode, req.ExchangeType);

                    if (firstHq != null && secondHq != null && firstHq.HqTypeCode != secondHq.HqTypeCode)
                    {
                        req.Weave_type = isWeaveType6 ? '6' : '8';
                    }
                }
                else if (req.ExchangeType == ExchangeType.DCE.DefDesc())
                {
                    req.Weave_type = isWeaveType6 ? '6' : '1';

                }
                else
                {
                    req.Weave_type ='1';
                }
            }
            
            // No command defaulting here, since the table already supplied OrderCommand.
            return SendEntrust(req, user);
        }

        /// <summary>
        /// Sends the prepared order and fills in each reply from the request. Returns false when
        /// the user has no trade connection.
        /// </summary>
        private bool SendEntrust(ReqEntrustField req, UserBase user)
        {
            // The connection is looked up per user; a user without one gets false and nothing is
            // sent.
            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(user);
            if (api == null)
            {
                return false;
            }

            // True only when ReqEntrust returns 0. The callback closes over req and user and
            // copies the request's order details onto each reply before passing it to
            // ClientService.
            return api.ReqEntrust(req, (rsp, isEnd) =>
            {
                rsp.OperatorNo = req.OperatorNo;
                rsp.FundAccount = req.FundAccount;
                rsp.ExchangeType = req.ExchangeType;
                // Combo orders are reported under the full combo code kept in ArbitCode, not the
                // first leg.
                rsp.EntrustCode = string.IsNullOrWhiteSpace(req.ArbitCode) ? req.EntrustCode : req.ArbitCode;
                rsp.EntrustAmount = req.EntrustAmount;
                rsp.EntrustPrice = req.EntrustPrice;
                rsp.EntrustBs = req.EntrustBs;
                rsp.EntrustKp = req.EntrustKp;
                rsp.HedgeType = req.Hedge;
                rsp.EntrustReference = req.EntrustReference;
                rsp.StpOrderRef = req.StpOrderRef;
                // A session number from the reply wins; the request's is used only when the reply
                // carries 0.
                rsp.SessionNo = rsp.SessionNo == 0 ? req.SessionNo : rsp.SessionNo;
                ClientService.GetInstance().OnEntrustInserted(rsp, user);

                //交易终端触发风控下单标记
                if(rsp.RiskEntrust != null)
                {
                    // When a risk rule was triggered, its codes are converted to display names and
                    // written as a business warning; the reply has already been passed to
                    // ClientService above.
                    string kpName = EntrustConverter.GetKp(rsp.RiskEntrust.FuturesDirection) as string;
                    string bsName = EntrustConverter.GetBs(rsp.RiskEntrust.EntrustBs) as string;
                    string hedge = EntrustConverter.GetHedge(rsp.RiskEntrust.HedgeType) as string;
                    string exTradeName = ExchangeConvert.GetExchangeTypeAbbrName(rsp.RiskEntrust.ExchangeType);
                    NLogger.LogBusiWarn(string.Format("风控信息:指标编码:{0}, 规则编码:{1}, 触发值:{2}, 阈值编码:{3}, 委托序号:{4}, 交易所:{5}, 证券代码:{6}, 投机保值:{7}, 买卖:{8}, 开平:{9}, 操作员代码:{10}, 交易员代码:{11}, 交易账户:{12}, 委托客户账号:{13}, 接入平台类型:{14}",
                        rsp.RiskEntrust.PtriskindexKind,        //指标编码
                        rsp.RiskEntrust.PtriskindexId,          //规则编码
                        rsp.RiskEntrust.PtRisktriggerValue,     //触发值
                        rsp.RiskEntrust.ThresholdId,            //阈值编码
                        rsp.RiskEntrust.EntrustNo,              //委托序号
                        exTradeName,                            //交易所代码
                        rsp.RiskEntrust.FutuCode,               //证券代码
                        hedge,                                  //投机保值
                        bsName,                                 //买卖
                        kpName,                                 //开平
                        rsp.RiskEntrust.OperatorNo,             //操作员代码
                        rsp.RiskEntrust.TraderId,               //交易员代码
                        rsp.RiskEntrust.TradeAccount,           //交易账户
                        rsp.RiskEntrust.BrokerId,               //委托客户账号
                        rsp.RiskEntrust.AccessPlatType          //接入平台类型
                        ), "");
                }

                // Runs after notification and any risk logging, once per reply.
                CoreDataService.GetCoreDataInstance().QueueUserTasks(user);
            }) == 0;
        }

        private void Option_OpenPosition(ReqEntrustField req)
        {
            if (req != null)
            {
                if (!string.IsNullOrEmpty(req.EntrustCode))
                {
                }
            }
        }
        /// <summary>
        /// OprUser, when given, is the user whose trade connection sends the cancel and whose tasks
        /// are queued; the arbitrage and withdraw-limit checks still use user.
        /// </summary>
        public bool Withdraw(ReqWithdrawField req, UserBase user, UserBase OprUser = null)
        {
            if (req == null)
            {
                return false;
            }
            string hqTypeName = "";
            int maxTime = 0;
            var hq = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
            // The limit check is skipped for orders IsWithdrawFromArbitrage accepts and when no
            // quote is cached for the code; otherwise a code inside a withdraw-limited period,
            // whose name comes back in hqTypeName, is refused with an error log.
            if (!IsWithdrawFromArbitrage(user,req.EntrustNo)
                && hq != null
                && PublicDataService.GetInstance().IsWithdrawLimit(hq.ExchangeType, hq.HqTypeCode, hq.Code, out hqTypeName, out maxTime, user))
            {
                NLogger.LogBusiError(string.Format("合约{0}当前在{1}，不可撤单", hq.Code, hqTypeName));
                return false;            
            }

            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(OprUser??user);
            if (api == null)
            {
                return false;
            }

            // True only when ReqWithdraw returns 0; each reply is forwarded to ClientService as a
            // withdraw notice before the user's tasks are queued.
            return api.ReqWithdraw(req, (rsp, isEnd) =>
            {
                ClientService.GetInstance().OnRspWithDrawNotice(rsp);

                CoreDataService.GetCoreDataInstance().QueueUserTasks(OprUser ?? user);
            }) == 0;
        }

        /// <summary>
        /// 组合报单是否从组合套利订阅过来的
        /// </summary>
        /// <param name="entrustno"></param>
        /// <returns></returns>
        public bool IsWithdrawFromArbitrage(UserBase user, int entrustno)
        {
            // Looks the order up by its number as a string; a missing order gives false, and only
            // a Hedge value of '1' counts as arbitrage.
            var entrust = ClientService.GetInstance().GetOrderByUserBaseAndNo(user, entrustno.ToString());
            if (entrust != null && entrust.Hedge == '1')
            {
                return true;
            }
            return false;
        }
    }
}
