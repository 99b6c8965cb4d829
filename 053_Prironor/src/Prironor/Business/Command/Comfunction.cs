/*
 * Static helpers that turn basket instructions into orders and withdrawals and track how far they
 * have got. ListEntrust prices each order from the latest snapshot through GetQuotePrice and
 * AdjustPriceByTicks, fills in reference, name and request id, sends it through ClientService,
 * links it to its sub-instruction, then saves the parent instruction with UpdateInsOfDB.
 * Withdrawals go through FuncWithdraw or FuncWithDraw. IsNeedDrawal, CalBasis and UnilateralCheck
 * decide when open or failed orders are withdrawn or sent again through ReaptCombinEnstrust.
 * UpdateInsStatus recounts fills with CalcTradeStats and the Count helpers, derives status and
 * percent, and pushes the instruction only when either of them changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;

namespace Prironor.Business.Command
{
    public static class Comfunction
    {
        private static Object _obj = new Object();
        /// <summary>
        /// 获取唯一指令编号
        /// </summary>
        /// <regdate>2015-07-20</regdate>
        /// <returns></returns>
        public static string GetCmdId()
        {
            // Hands off to CmdIdBuider, so uniqueness depends on that builder rather than on
            // anything kept in this class.
            return CmdIdBuider.GetCmdID();
        }

        /// <summary>
        /// 获取委托序号
        /// </summary>
        /// <returns></returns>
        public static int GetReqId()
        {
            // Reads the current RequestID from the shared Scaler. ListEntrust only calls this for
            // orders whose RequestID is still 0, and FutuOrderDrawal calls it for every withdrawal
            // it builds.
            return PublicDataService.GetInstance().Scaler.RequestID;
        }
        /// <summary>
        /// 撤单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="account"></param>
        public static void FuncWithdraw(ReqWithdrawField req, string account)
        {
            // A null request is ignored silently: nothing is sent and nothing is logged.
            if (req == null)
            {
                return;
            }

            UserBase userbase = null;
            // A blank account means the request goes to the currently logged-in user. Otherwise
            // the user is looked up from the account string, for example the FundAccount of an
            // order as passed in by FutuOrderDrawal.
            if (string.IsNullOrWhiteSpace(account))
            {
                userbase = ClientService.GetInstance().CurUserBase;
            }
            else
            {
                userbase = ClientService.GetInstance().GetUserBaseByStrAcount(account);
            }

            ClientService.GetInstance().Withdraw(req, userbase);
            NLogger.LogBusiDebug("Console.Withdraw : entrustno:" + req.EntrustNo);
        }
        /// <summary>
        /// 撤消列表委托
        /// </summary>
        /// <param name="list"></param>
        public static void FuncWithDraw(List<RspQryOrder> list)
        {
            // An empty or null list returns before the basket check, so no basket withdrawal is
            // ever sent with zero entries.
            if (list == null || list.Count < 1)
            {
                return;
            }


            // When a BusiType.ColTrading user exists, all orders go out in one basket withdrawal.
            // Otherwise each order is withdrawn on its own against its fund account.
            if (ClientService.GetInstance().GetUserBaseByBusiType(BusiType.ColTrading) != null)
            {
                ReqBasketWithdraw bk = new ReqBasketWithdraw();
                // Collects the entrust numbers as a comma-separated string only for the debug log
                // line, for example "101,102,".
                string s = "";
                foreach (var order in list)
                {
                    EntrustParam ep = new EntrustParam();
                    ep.EntrustNo = order.EntrustNo;
                    ep.ExchangeType = order.ExchangeType;
                    // In the basket request the order's FundAccount travels as TradeUnit. No
                    // per-order user lookup is done on this path.
                    ep.TradeUnit = order.FundAccount;
                    ep.EntrustReference = order.EntrustReference;
                    bk.EntrustClob.Add(ep);
                    s += ep.EntrustNo + ",";
                }

                if (bk.EntrustClob.Count > 0)
                {
                    ClientService.GetInstance().BasketWithdraw(bk);
                    NLogger.LogBusiDebug("篮子撤单委托编号:" + s);
                }
            }
            else
            {
                foreach (var order in list)
                {
                    var req = new ReqWithdrawField();
                    req.EntrustCode = order.EntrustCode;
                    req.EntrustNo = order.EntrustNo;
                    req.ExchangeType = order.ExchangeType;
                    req.EntrustReference = order.EntrustReference;
                    // Each order is routed to the user that owns its own FundAccount, so one list
                    // can span several accounts.
                    var userbase = ClientService.GetInstance().GetUserBaseByStrAcount(order.FundAccount);
                    ClientService.GetInstance().Withdraw(req, userbase);
                    NLogger.LogBusiDebug("Console.Withdraw : entrustno:" + req.EntrustNo);
                }
            }


        }
        /// <summary>
        /// 下单
        /// </summary>
        /// <param name="list"></param>
        /// <param name="subins"></param>
        /// <param name="ReaptReq"></param>
        public static void ListEntrust(List<ReqEntrustField> list, SubInstruction subins, bool ReaptReq = false)
        {
            // A single builder is shared by the whole list, so every order that lacks a reference
            // gets one from the same builder.
            var build = new ReferenceBuider();

            // First pass: fix prices for all orders before any is sent. If any order ends up
            // priced at 0, the whole list is dropped and nothing goes out.
            foreach (var seorder in list)
            {
                // A price of 0 means "use the market": the price is taken from the snapshot
                // according to the parent instruction's PT price type.
                if (seorder.EntrustPrice==0)
                {
                    //获取最新价
                    seorder.EntrustPrice = GetQuotePrice(seorder.EntrustCode, seorder.ExchangeType, seorder.EntrustBs,
                        subins.ParentIns.PT);
                }

                // Ticks are only added on the first send. Repeat sends from ReaptCombinEnstrust
                // already carry a fresh quote and keep it unchanged.
                if (!ReaptReq)
                {
                    seorder.EntrustPrice = AdjustPriceByTicks(seorder.EntrustCode, seorder.ExchangeType, seorder.EntrustBs,
                        seorder.EntrustPrice, seorder.Addticks);
                }

                // Reached when there is no snapshot, the direction is unknown, or the snapshot
                // price was 0. Orders earlier in the list may already have had their prices
                // rewritten when this happens.
                if (seorder.EntrustPrice == 0)
                {
                    // The parent instruction is deleted and the sub-instruction reported as failed
                    // before returning, so no partial basket is sent.
                    PubData.DelIns(subins.ParentIns.CmdId);
                    PubData.OriginalReqFail(subins);
                    NLogger.LogBusiError("下单价格为空,证券代码:" + seorder.EntrustCode + " 委托失败");
                    return;
                }
            }

             
            // Second pass: fill in missing fields, send each order and register it against subins.
            foreach (var order in list)
            {
                if (order == null) continue;

                if (String.IsNullOrWhiteSpace(order.EntrustReference))
                {
                    order.EntrustReference = build.GetReference();
                }
                if (String.IsNullOrWhiteSpace(order.CodeName))
                {
                    order.CodeName = MatchEntrustName(order.EntrustCode, order.ExchangeType);
                }
                if (order.RequestID == 0)
                {
                    order.RequestID = GetReqId();
                }


                // On a first send the requests are already in ReqList, because ParentToSubIns put
                // them there. Only re-sent orders are appended here.
                if (ReaptReq)
                {
                    subins.ReqList.Add(order);
                }
                //这只跟用户有关系的部分
                var userbase = ClientService.GetInstance().CurUserBase;
                ClientService.GetInstance().Entrust(order,userbase);
                // Registered after Entrust, which gives the order the account's own reference, so
                // that responses to the order can be matched back to subins.
                PubData.AddRelation(order, subins);
                NLogger.LogBusiDebug("Console.Entrust  Code:" + order.EntrustCode + " price:" + order.EntrustPrice + " Amount:" + order.EntrustAmount + " reference:" + order.EntrustReference);
            }
            // Convert.ToInt32(ReaptReq) gives 0 for a first send, which inserts the instruction,
            // and 1 for a repeat, which updates the stored row.
            if (list.Count > 0)
            {
                UpdateInsOfDB(subins.ParentIns, Convert.ToInt32(ReaptReq));
          }
            else
            {
                NLogger.LogBusiWarn("无委托发出");
                return;
            }
               
        }

      
        /// <summary>
        /// 更新篮子数据库
        /// </summary>
        /// <param name="ins"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool UpdateInsOfDB(Instruction ins, int type = 0)
        {

            // Deleted instructions and instructions with SaveFlag off report success without
            // touching storage, so callers treat "not saved" the same as "saved".
            if (ins.Status == InsStatus.Deleted || !ins.SaveFlag)
            {
                return true;
            }
            int ret;
            // Type 0 inserts a new record through AddSync. Any other value updates the existing
            // one through UpdateSync. Both go through the shared SqlQueueService singleton.
            if (type == 0)
            {
                ret = Prironor.Persistence.Database.SqlLite.SqlQueueService.GetInstance().AddSync(ins, ins.UserId,
                    (int)ObjType.交易指令);
            }
            else
            {
                ret = Prironor.Persistence.Database.SqlLite.SqlQueueService.GetInstance().UpdateSync(ins, ins.UserId,
                   (int)ObjType.交易指令);
            }
            // A return code of 0 from the queue service is the only value treated as success. Any
            // other value is logged as a save failure and returns false.
            if (ret == 0)
            {
                NLogger.LogSysInfo("篮子成功同步到数据库");
                return true;
            }
            else
            {
                NLogger.LogBusiError("篮子保存失败，请仔细查Oracle日志");
                return false;
            }
        }
        /// <summary>
        /// 子指令撤单
        /// </summary>
        /// <param name="ins"></param>
        public static void FuncCombinWithdraw(Instruction ins)
        {
            // The guard is on the instruction's ReqList, but the orders withdrawn come from each
            // sub-instruction's OrderDict. A sub-instruction with no orders yields an empty list,
            // which FuncWithDraw ignores.
            if (ins != null && ins.ReqList.Count > 0)
            {
                foreach (var ss in ins.SubInsDict.Values)
                {
                    FuncWithDraw(ss.OrderDict.Values.ToList());
                }
            }
        }

        /// <summary>
        /// 复制父指令并填充子指令填充子命令基础数据
        /// </summary>
        /// <param name="ins"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static SubInstruction ParentToSubIns(Instruction ins, List<ReqEntrustField> list)
        {
            // Any missing input logs an error and returns null, so callers must check the result
            // before using it.
            if (list == null || list.Count == 0 || ins == null)
            {
                NLogger.LogBusiError("list");
                return null;
            }
            //生成新的子命令
            var inschild = new SubInstruction(ins);
            var build = new ReferenceBuider();

            //复制下单请求
            foreach (var reqEntrustField in list)
            {
                //复制各篮子
                var newreq = reqEntrustField.AutoCopy();
                //生成唯一对象编号
                newreq.EntrustReference = build.GetReference();
                inschild.ReqList.Add(newreq);
            }

            //篮子总数
            inschild.OrderAmount = list.Count;
            return inschild;
        }


        /// <summary>
        /// /重新委托
        /// </summary>
        /// <param name="list"></param>
        /// <param name="ins"></param>
        public static void ReaptCombinEnstrust(List<RspQryOrder> list, SubInstruction ins)
        {
            if (list == null || list.Count == 0)
            {
                return;
            }

            List<ReqEntrustField> listreq = new List<ReqEntrustField>();
            listreq.Clear();

            for (int i = 0; i < list.Count; i++)
            {
                var order = list[i];
                var reqEntrust = new ReqEntrustField();

                reqEntrust.EntrustCode = order.EntrustCode;
                reqEntrust.BatchNo = order.BatchNo;
                reqEntrust.DirectNo = order.DirectNo;
                reqEntrust.EntrustBs = order.EntrustBs;
                reqEntrust.EntrustKp = order.EntrustKp;
                reqEntrust.Hedge = order.Hedge;
                reqEntrust.FundAccount = order.FundAccount;
                reqEntrust.ExchangeType = order.ExchangeType;

                // Only the unfilled remainder is sent again, for example 500 entrusted with 200
                // filled gives 300.
                reqEntrust.EntrustAmount = order.EntrustAmount - order.BusinessAmount;
                // The new price is a fresh quote taken by the sub-instruction's AdditionalPrice
                // type. Because ListEntrust runs with ReaptReq true, no ticks are added to it.
                reqEntrust.EntrustPrice = GetQuotePrice(order.EntrustCode, order.ExchangeType,   order.EntrustBs, ins.AdditionalPrice);
                listreq.Add(reqEntrust);
            }

            // Sent as a repeat, so the orders are appended to ins.ReqList and the parent
            // instruction is updated in storage rather than inserted.
            ListEntrust(listreq, ins, true);
        }

        /// <summary>
        /// 委托状态是否为最终状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool isFinalState(this char state)
        {
            // Only statuses '5', '6', '8' and '9' count as final. Any other char, including '0',
            // '1', '2' and '7', counts as still in progress.
            if (state == '5' || state == '6' || state == '8' || state == '9')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取行情快照
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <returns></returns>
        internal static RspQryHQSnapshot GetHqSnapshot(string code, string exchange)
        {
            // Returns whatever the shared service holds for this code and exchange pair. Callers
            // treat null as "no market data".
            return PublicDataService.GetInstance().GetLastHQ(code, exchange);
        }

        /// <summary>
        /// 按价格类型获取报价
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <param name="bs"></param>
        /// <param name="priceType"></param>
        /// <returns></returns>
        internal static double GetQuotePrice(string code, string exchange, char bs, PriceType priceType)
        {
            var hq = GetHqSnapshot(code, exchange);
            // Starts at 0 and stays 0 when there is no snapshot, when the price type is none of
            // the three handled, or when a rival or list price is asked for with a direction other
            // than '1' or '2'.
            double price = 0;
            if (hq == null)
            {
                return price;
            }

            switch (priceType)
            {
                case PriceType.LastPx:
                    price = hq.LastPx;
                    break;
                // The rival price is the opposite side of the book: '1' takes SalePx and '2' takes
                // BuyPx.
                case PriceType.RivalPx:
                    if (bs == '1')
                    {
                        price = hq.SalePx;
                    }
                    else if (bs == '2')
                    {
                        price = hq.BuyPx;
                    }
                    break;
                // The list price is the order's own side of the book, the mirror of RivalPx: '1'
                // takes BuyPx and '2' takes SalePx.
                case PriceType.ListPx:
                    if (bs == '1')
                    {
                        price = hq.BuyPx;
                    }
                    else if (bs == '2')
                    {
                        price = hq.SalePx;
                    }
                    break;
            }
            return price;
        }

        /// <summary>
        /// 按加价调整委托价格，并限制在涨跌停价之间
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <param name="bs"></param>
        /// <param name="price"></param>
        /// <param name="ticks"></param>
        /// <returns></returns>
        internal static double AdjustPriceByTicks(string code, string exchange, char bs, double price, double ticks)
        {
            var hq = GetHqSnapshot(code, exchange);
            // With no snapshot the price is returned unchanged, neither shifted nor clamped.
            if (hq == null)
            {
                return price;
            }

            double newPrice = 0;
            // For '1' the ticks raise the price and for '2' they lower it, for example 10.00 with
            // ticks 0.02 gives 10.02 or 9.98. Ticks are added as a raw price offset. Any other
            // direction leaves newPrice at 0 before clamping.
            if (bs == '1')
            {
                newPrice = price + ticks;
            }
            else if (bs == '2')
            {
                newPrice = price - ticks;
            }

            // The result is clamped into the band from DownPx to UpPx, for example UpPx 11.00
            // turns 11.05 into 11.00. A newPrice of 0 is raised to DownPx whenever DownPx is
            // positive.
            if (newPrice > hq.UpPx)
            {
                newPrice = hq.UpPx;
            }
            else if (newPrice < hq.DownPx)
            {
                newPrice = hq.DownPx;
            }
            return newPrice;
        }

        /// <summary>
        /// 判断篮子是否可以进行撤单追价
        /// </summary>
        /// <param name="ins"></param>
        /// <returns></returns>
        public static bool IsNeedDrawal(RspQryOrder order, Instruction ins)
        {
            bool ret = false;
            // Only orders in status '2' or '7' are candidates. Everything else, final states
            // included, is never withdrawn here.
            if (order.EntrustStatus != '2' && order.EntrustStatus != '7') //非部分成功获未成交
            {
                return false;
            }


            // Codes whose ReportFlag is not '1', or that have no code info at all, are never
            // chased.
            if (!IsReportable(order.EntrustCode, order.ExchangeType))
            {
                return false;
            }

            double nowPrice = 0;

            // AllowLoss equal to double.MaxValue selects price chasing: the order is withdrawn
            // when its price has fallen behind the current quote. Any other AllowLoss compares the
            // basket's basis against ArbBasis instead.
            if (ins.AllowLoss == double.MaxValue)
            {
                nowPrice = GetQuotePrice(order.EntrustCode, order.ExchangeType, order.EntrustBs, ins.AdditionalPrice);
                // Without a usable quote the order is left alone.
                if (nowPrice == 0)
                {
                    return ret;
                }
                // '1' chases when its price is below the quote, for example 10.00 against 10.05.
                // '2' chases when its price is above the quote. An equal price never triggers a
                // withdrawal.
                if (order.EntrustBs == '1')
                {
                    if (order.EntrustPrice < nowPrice)
                    {
                        ret = true;
                    }
                }
                else if (order.EntrustBs == '2')
                {
                    if (order.EntrustPrice > nowPrice)
                    {
                        ret = true;
                    }
                }
            }
            else
            {
                // In basis mode the check is on the whole basket, not on this order. For example
                // CalBasis 1050 and ArbBasis 1000 gives sub 50. With AllowLoss 30 the instruction
                // is switched to LimitLoss and nothing is withdrawn, while with AllowLoss 60 the
                // order is withdrawn.
                nowPrice = CalBasis(ins);
                var sub = nowPrice - ins.ArbBasis;
                if (sub > ins.AllowLoss)
                {
                    ins.InstructionType = InsType.LimitLoss;
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }


            if (ret)
            {
                NLogger.LogBusiDebug("撤单检查 委托编号:" + order.EntrustNo + " 委托价:" + order.EntrustPrice + " 实时价:" +
                                     nowPrice + " 买卖方向:" + order.EntrustBs + " 全局标识:" + ins.AdditionalPrice.ToString());
            }
       
            return ret;
        }

        /// <summary>
        /// 判断品种是否可以报价
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <returns></returns>
        internal static bool IsReportable(string code, string exchange)
        {
            // The flag defaults to '0', so a code with no type info is treated as not reportable.
            char suspend = '0';
            var xstatus = PublicDataService.GetInstance().GetCodeTypeInfo(code, exchange);
            if (xstatus != null)
            {
                suspend = xstatus.ReportFlag; //1是可以报价
            }

            if (suspend != '1')
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 获取篮子市值和
        /// </summary>
        /// <param name="ins"></param>
        /// <returns></returns>
        public static double CalBasis(Instruction ins)
        {
            double ret = 0;
            //key=code,double[]={amt,price}
            Dictionary<string, double[]> dic = new Dictionary<string, double[]>();

            // First pass builds, per code, the filled amount and the volume-weighted fill price
            // from trades in status '8' or '7' across every sub-instruction's trades.
            foreach (var ss in ins.TradeDict.Values) //各子命令汇总
            {
                foreach (var trade in ss.Values) //同一子命令的汇总
                {
                    if (trade.EntrustStatus == '8' || trade.EntrustStatus == '7') //只要成功或者部分成功
                    {
                        if (dic.ContainsKey(trade.EntrustCode))
                        {
                            var ent = dic[trade.EntrustCode];
                            // Running average: 100 filled at 10 plus a new fill of 50 at 13 gives
                            // (1000 + 650) / 150 = 11. The price must be updated before the
                            // amount, because the formula reads the old amount.
                            ent[1] = (ent[0] * ent[1] + trade.BusinessAmount * trade.BusinessPrice) / (ent[0] + trade.BusinessAmount);
                            ent[0] += trade.BusinessAmount;
                        }
                        else
                        {
                            double[] arr = new double[2];
                            arr[0] = trade.BusinessAmount;
                            arr[1] = trade.BusinessPrice;
                            dic[trade.EntrustCode] = arr;
                        }
                    }
                }
            }

            // last is declared outside the loop and is only refreshed when part of an order is
            // unfilled, so a fully filled order reuses the quote from an earlier order. That quote
            // is multiplied by an unfilled amount of 0, so it does not change the result.
            double temp = 0;
            double last = 0;
            //结合委托，计算出篮子市值
            foreach (var order in ins.ReqList)
            {
                if (dic.ContainsKey(order.EntrustCode))
                {
                    //查是否有完成的部分
                    if (dic[order.EntrustCode][0] < order.EntrustAmount) //如果有未成交部分
                    {
                        last = GetQuotePrice(order.EntrustCode, order.ExchangeType, order.EntrustBs, ins.AdditionalPrice);
                    }

                    // Filled shares are valued at their average fill price and unfilled shares at
                    // the current quote. For example, 200 entrusted with 150 filled at 11 and a
                    // quote of 12 gives 50 * 12 + 150 * 11 = 2250.
                    temp = (order.EntrustAmount - dic[order.EntrustCode][0]) * last +
                    dic[order.EntrustCode][0] * dic[order.EntrustCode][1];

                }
                else //完全没有成交
                {
                    last = GetQuotePrice(order.EntrustCode, order.ExchangeType, order.EntrustBs, ins.AdditionalPrice);
                    temp = order.EntrustAmount * last;
                }

                //减去左边市值
                if (order.EntrustBs == '1')
                {
                    temp = -temp;
                }

                ret += temp;
            }
            return ret;
        }




        /// <summary>
        /// 期货行情变化时撤单
        /// </summary>
        /// <param name="order"></param>
        public static void FutuOrderDrawal(RspQryOrder order)
        {
            // A null order is ignored.
            if (order == null)
                return;
            ReqWithdrawField req = new ReqWithdrawField();
            req.EntrustCode = order.EntrustCode;
            req.EntrustNo = order.EntrustNo;
            req.ExchangeType = order.ExchangeType;
            // Always takes a fresh request id from GetReqId, and routes by the order's fund
            // account through FuncWithdraw.
            req.RequestID = GetReqId();

            FuncWithdraw(req, order.FundAccount);
        }


        /// <summary>
        /// 查找证券代码对应的交易所名称
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetExchangeTypeByCode(string code)
        {
            var qhq = PublicDataService.GetInstance().GetLastHQ(code);

            // The cast to object forces a plain reference check, bypassing any == operator the
            // snapshot type may define. An unknown code yields an empty string rather than null.
            if ((object)qhq == null)
            {
                return "";
            }
            else
            {
                return qhq.ExchangeType;
            }
        }

        /// <summary>
        /// 买卖标志转换
        /// </summary>
        /// <param name="Bs"></param>
        /// <returns></returns>
        public static char BsReversal(char Bs)
        {

            // Only '1' maps to '2'. Every other char, '2' included, maps to '1'.
            if (Bs == '1')
            {
                return '2';
            }
            else
            {

                return '1';
            }
        }

        /// <summary>
        /// 获取委托对象根据编号
        /// </summary>
        /// <param name="entrustNo"></param>
        /// <returns></returns>
        public static RspQryOrder GetOrderByEntrustNo(int entrustNo)
        {
            var orders = ClientService.GetInstance().GetAllOrders();
            // List.Find returns null when no order carries this entrust number.
            if (orders == null)
                return null;
            return orders.Find(o => o.EntrustNo == entrustNo);
        }

        /// <summary>
        /// 获取成交对象根据编号
        /// </summary>
        /// <param name="EntrustNo"></param>
        /// <returns></returns>
        public static List<RspQryBusiness> GetBusByEntrustNo(int EntrustNo)
        {
            // FindAll returns an empty list, not null, when no trade matches.
            return ClientService.GetInstance().GetAllTrades().FindAll(o => o.EntrustNo == EntrustNo);
        }


        /// <summary>
        /// Recomputes the instruction's fill counters from its sub-instructions. TradeAmount counts
        /// requests whose code is filled to exactly the requested amount. CustomBusAmount is the
        /// smallest number of whole basket units filled across all codes.
        /// </summary>
        internal static void CalcTradeStats(Instruction ins)
        {
            //子指令成交数量
            int tradeAmount = 0;

            //标的成交数量
            int months = int.MaxValue;

            //原篮子标的对应数量
            foreach (var reqEntrustField in ins.ReqList)
            {
                //每个篮子里面的标的对应的持仓量
                int bas = 0;
                bas = CountTradedAmount(reqEntrustField.EntrustCode, ins);
                // A code counts as done only on an exact match, so overfilling by even one share
                // does not count. Requests with an amount of 0 are never counted.
                if (bas == reqEntrustField.EntrustAmount && reqEntrustField.EntrustAmount > 0)
                {
                    tradeAmount++;
                }

                if (reqEntrustField.EntrustAmount > 0)
                {
                    // Units filled for this code use integer division by the per-unit amount. For
                    // example, amount 300 with Count 3 gives 100 per unit, and 250 filled gives 2
                    // units. The basket's position is the minimum of these over all codes.
                    int mon = bas / (reqEntrustField.EntrustAmount / ins.Count);
                    if (mon < months)
                    {
                        months = mon;
                    }
                }
            }

            // If no request has a positive amount, CustomBusAmount stays at int.MaxValue.
            ins.TradeAmount = tradeAmount;
            //篮子持仓取各个标的最小值
            ins.CustomBusAmount = months;
        }

        internal static int CountTradedAmount(string code, Instruction child)
        {
            if (String.IsNullOrWhiteSpace(code) || child == null)
            {
                return 0;
            }

            int bas = 0;
            // Sums the filled amount for one code over every sub-instruction of the instruction.
            foreach (var subIns in child.SubInsDict)
            {
                bas += CountSubTradedAmount(code, subIns.Value);
            }

            return bas;
        }

        /// <summary>
        /// 所占指令标的持仓量
        /// </summary>
        /// <param name="code"></param>
        /// <param name="subIns"></param>
        /// <returns></returns>
        internal static int CountSubTradedAmount(string code, SubInstruction subIns)
        {
            if (String.IsNullOrWhiteSpace(code) || subIns == null)
            {
                return 0;
            }

            int bas = 0;

            // Walks each order's trade dictionary and adds BusinessAmount for trades with the
            // given code. The inner scan of an order stops at its first trade with a different
            // code and moves on to the next order.
            foreach (var ss in subIns.TradeDict)
            {
                foreach (var biness in ss.Value)
                {
                    if (biness.Value.EntrustCode != code)
                    {
                        break;
                    }

                    bas += biness.Value.BusinessAmount;
                }
            }

            return bas;
        }


        /// <summary>
        /// 取消单个篮子成功的数量总和
        /// </summary>
        /// <param name="ins"></param>
        /// <returns></returns>
        internal static int CountCanceledTrades(SubInstruction ins)
        {
            // Counts trade entries in status '8' across all of the sub-instruction's trade
            // dictionaries. Each entry adds 1, whatever its amount.
            int total = 0;
            foreach (var order in ins.TradeDict)
            {
                foreach (var trade in order.Value)
                {
                    if (trade.Value.EntrustStatus == '8')
                    {
                        total++;
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// 获取子命令
        /// </summary>
        /// <param name="ins"></param>
        /// <returns></returns>
        internal static int GetZeroCount(Instruction ins)
        {
            return 0;
        }

        /// <summary>
        /// 委托请求转换为委托查询对象
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        internal static RspQryOrder ToQryOrder(ReqEntrustField order)
        {
            // Builds a query-order view of a request that has not yet been answered, with status
            // '0'. A null request gives null.
            if (order != null)
            {
                return new RspQryOrder()
                {

                    CodeName = order.CodeName,

                    FundAccount = order.FundAccount,
                    ExchangeType = order.ExchangeType,
                    EntrustCode = order.EntrustCode,

                    EntrustBs = order.EntrustBs,
                    EntrustKp = order.EntrustKp,
                    EntrustAmount = order.EntrustAmount,
                    EntrustPrice = order.EntrustPrice,

                    Hedge = order.Hedge,
                    EntrustProp = order.EntrustProp,
                    DirectNo = order.DirectNo,
                    BatchNo = order.BatchNo,
                    EntrustReference = order.EntrustReference,
                    EntrustStatus = '0',
                };

            }
            return null;
        }

        internal static RspEntrust ToRspEntrust(ReqEntrustField order)
        {
            if (order != null)
            {
                // ErrorInfo is fixed to the zero-price message, whatever the actual cause.
                var badentrust = new RspEntrust()
                {
                    EntrustCode = order.EntrustCode,
                    EntrustAmount = order.EntrustAmount,
                    EntrustReference = order.EntrustReference,
                    EntrustPrice = order.EntrustPrice,
                    EntrustKp = order.EntrustKp,
                    EntrustBs = order.EntrustBs,
                    ErrorInfo = "价格为0"
                };
                // A blank reference is replaced by the object's hash code as text, so the response
                // still carries a non-empty reference.
                if (String.IsNullOrWhiteSpace(badentrust.EntrustReference))
                    badentrust.EntrustReference = badentrust.GetHashCode().ToString();
                return badentrust;

            }
            return null;
        }

        /// <summary>
        /// 账户对账
        /// </summary>
        /// <param name="ins"></param>
        public static bool UnilateralCheck(SubInstruction ins)
        {
            if (ins == null)
            {
                return false;
            }

            // The re-send check is off unless the parent instruction enables AutoBasisWithDrawal
            // and already has at least one trade.
            if (!ins.ParentIns.AutoBasisWithDrawal)
            {
                return false;
            }


            if (ins.ParentIns.TradeDict.Count == 0)
            {
                return false;
            }

            Dictionary<string, RspQryOrder> dic = new Dictionary<string, RspQryOrder>();
            //检测当前篮子所有委托，有为完成的或者委托为0的，直接返回
            foreach (var order in ins.OrderDict)
            {
                // Any order that is not yet final aborts the check, so re-sending only happens
                // once the whole sub-basket has settled.
                if (!order.Value.EntrustStatus.isFinalState())
                {
                    return false;
                }

                // Orders are keyed by code. A '5' or '6' order is only recorded when the code has
                // no entry yet, while an '8' order always overwrites. So a code stays marked as
                // failed only if none of its orders succeeded, in whatever order they appear.
                if (order.Value.EntrustStatus == '6' || order.Value.EntrustStatus == '5') //废单或者失败
                {
                    if (!dic.ContainsKey(order.Value.EntrustCode))
                    {
                        dic[order.Value.EntrustCode] = order.Value;
                    }
                }
                else if (order.Value.EntrustStatus == '8') //成功
                {
                    dic[order.Value.EntrustCode] = order.Value;  //委托中以委托序号为key值，需用证券代码取代
                }
            }

            var reqlist = new List<RspQryOrder>();
            // Only codes whose surviving entry is '5' or '6' are re-sent. Codes settled by '9' are
            // never added to the dictionary and are not re-sent.
            foreach (var order in dic)
            {
                if (order.Value.EntrustStatus == '6' || order.Value.EntrustStatus == '5')
                {
                    reqlist.Add(order.Value);
                }
            }

            if (reqlist.Count > 0)
            { 
                //重新完成当前账户
                ins.ParentIns.Status = InsStatus.部成;
                ins.ParentIns.CheckNum = 0;
                ReaptCombinEnstrust(reqlist, ins);
                NLogger.LogBusiDebug("篮子:" + ins.ParentIns.CmdId + "的账户" + reqlist.Count + "个标的账户失败正在重新委托...");

                // True tells the caller that orders were re-sent.
                return true;
            }

            return false;
        }

        internal static void UpdateInsStatus(Instruction ins)
        {
            //算出实际完成数量
            CalcTradeStats(ins);

            var oldStauts = ins.Status;
            var oldPercent = ins.Percent;

            // Cancel path: while a withdrawal is pending or done, the status is rebuilt from
            // whether every order has reached a final state.
            if (ins.Status == InsStatus.待撤 || ins.Status == InsStatus.已撤
                || ins.Status == InsStatus.部撤)
            {
                bool allFinish = true; //全部委托确定完成
                int withdrawAmount = 0;

                foreach (var order in ins.OrderDict)
                {
                    if (!order.Value.EntrustStatus.isFinalState())
                    {
                        allFinish = false;
                        // WithDrawAmount sums the unfilled remainder of non-final orders only, for
                        // example 500 entrusted with 120 filled adds 380.
                        withdrawAmount += order.Value.EntrustAmount - order.Value.BusinessAmount;
                    }
                }

                ins.WithDrawAmount = withdrawAmount;


                if (!allFinish)
                {
                    ins.Status = InsStatus.待撤;
                }
                else
                {

                    // Once everything is final: some trades with fewer fully filled requests than
                    // ordered gives 部撤, at least OrderAmount done gives 完成, and no trades at all
                    // gives 已撤. If no rule matches, the status is left unchanged.
                    if (ins.TradeDict.Count > 0 && ins.TradeAmount < ins.OrderAmount)
                    {
                        ins.Status = InsStatus.部撤;
                    }
                    else if (ins.TradeAmount >= ins.OrderAmount)
                    {
                        ins.Status = InsStatus.完成;
                    }
                    else if (ins.TradeDict.Count == 0)
                    {
                        ins.Status = InsStatus.已撤;
                    }

                    ins.Percent = 100;
                }
            }
            else
            {
                //如果没有委托则是子命令的基类
                if (ins.ReqList.Count == 0)
                {
                    ins.Percent = 100;
                    if (ins.Status != oldStauts || ins.Percent != oldPercent)
                    {
                        var command = ComMain.GetCommand();
                        if (command == null)
                        {
                            return;
                        }
                        command.PushIns(ins);
                    }
                    return;
                }
                bool isentrust = false;


                foreach (var order in ins.OrderDict)
                {

                    // Any order still in status '0' or '1' makes the instruction count as
                    // reported, whatever its percent.
                    if (order.Value.EntrustStatus == '1' || order.Value.EntrustStatus == '0')
                    {
                        isentrust = true;
                        break;
                    }
                }


                if (ins.OrderAmount == 0)
                {
                    ins.Percent = 100;
                }
                else
                {
                    // Percent counts both done and failed requests. For example, 3 traded plus 1
                    // failed out of 8 gives 0.5, which becomes 50. The value is rounded to three
                    // decimals before scaling, so 1 of 3 gives 33.3.
                    ins.Percent = Math.Round((((double)ins.TradeAmount + (double)ins.FailAmount) / (double)ins.OrderAmount), 3) * 100;
                }


                if (isentrust)
                {
                    // Order of checks matters: 已报 wins over percent, then 0 gives 未报, under 100
                    // gives 部成, and anything else is capped at 100 and becomes 完成.
                    ins.Status = InsStatus.已报;
                }
                else if (ins.Percent == 0)
                {
                    ins.Status = InsStatus.未报;
                }
                else if (ins.Percent < 100)
                {
                    ins.Status = InsStatus.部成;
                }
                else
                {
                    ins.Percent = 100;
                    ins.Status = InsStatus.完成;
                }
            }



            // The instruction is pushed only on a real change. If no command object is available
            // the update is dropped silently.
            if (ins.Status != oldStauts || ins.Percent != oldPercent)
            {
                var command = ComMain.GetCommand();
                if (command == null)
                {
                    return;
                }
                command.PushIns(ins);

            }
        }

        /// <summary>
        /// 匹配证券名称
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <returns></returns>
        public static string MatchEntrustName(string code, string exchange)
        {
            // The null-conditional operator returns null when no snapshot exists, and ListEntrust
            // then stores that null as the name.
            return ClientService.GetInstance().GetLastHQ(code, exchange)?.CodeName;
        }
    }
}
