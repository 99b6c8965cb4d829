/*
 * Keeps a process-wide set of client-side trade commands keyed by their KCmd string and drives
 * them from market snapshots and trade reports. The private constructor subscribes HQSnapshotRecv
 * to ClientService snapshots. Each snapshot selects the commands for its code and exchange. Type
 * '0' commands place an order at the last price once their trigger price is crossed. Type '1'
 * commands run a fixed stop-loss and a trailing take-profit level. The MsgHandle overloads add up
 * filled amounts from trade reports; when a command's filled amount equals its entrust amount, it
 * is marked IsRuned, published through the event aggregator and removed. m_DicKTrade is shared by
 * all of these paths and is read and written under a lock on itself, while the KTradeCmd objects
 * it holds are mutated in place by the snapshot handlers. Commands therefore have to be registered
 * through SetDcicKTrade before snapshots can act on them.
 */
using Prironor.DataModel.KLines;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.Services
{
    public class KTradeService
    {
        #region 构造函数

        /// <summary>
        /// 静态成员
        /// </summary>
        private static KTradeService instance = null;

        /// <summary>
        /// K线交易类，包含条件单、移动止盈止损单，持有组合的管理类
        /// </summary>
        Dictionary<string, KTradeCmd> m_DicKTrade;

        /// <summary>
        /// 价差交易指令，包含条件单、移动止盈止损单
        /// </summary>
        Dictionary<string, PLineTrade> m_DicPLineTrade;

        /// <summary>
        /// 底层回报字典
        /// </summary>
        Dictionary<string, Prironor.DataModel.Rsponse.RspQryBusiness> m_DicPQryBusiness;
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static KTradeService GetInstance()
        {
            if (instance == null)
            {
                instance = new KTradeService();
            }
            return instance;
        }

        /// <summary>
        /// Private, so GetInstance is the only way to build the service; building it immediately
        /// subscribes HQSnapshotRecv, so snapshot processing starts on the first GetInstance call.
        /// </summary>
        private KTradeService()
        {
            //初始化

            m_DicKTrade = new Dictionary<string, KTradeCmd>();
            m_DicPLineTrade = new Dictionary<string, PLineTrade>();
            m_DicPQryBusiness = new Dictionary<string, Prironor.DataModel.Rsponse.RspQryBusiness>();

            //行情快照处理
            Prironor.Business.Core.Services.ClientService.GetInstance().RspQryHQSnapshotNotify += HQSnapshotRecv;

        }

        /// <summary>
        /// Detaches the same snapshot handler that the constructor attached.
        /// </summary>
        ~KTradeService()
        {
            Prironor.Business.Core.Services.ClientService.GetInstance().RspQryHQSnapshotNotify -= HQSnapshotRecv;
        }

        #endregion

        /// <summary>
        /// 落地指令单
        /// </summary>
        public void SetDcicKTrade(KTradeCmd ktrade)
        {
            // Commands without a KCmd are dropped, because KCmd is the dictionary key.
            if (ktrade == null)
                return;
            if (string.IsNullOrEmpty(ktrade.KCmd))
                return;
            lock (m_DicKTrade)
            {
                // For a KCmd that is already stored, the stored object stays in the dictionary and
                // is passed to Util.AutoCopy together with the incoming one, instead of being
                // replaced, so objects already handed out by GetOneCodeCmd or GetOneKTradeCmd
                // remain the live entry.
                if (m_DicKTrade.ContainsKey(ktrade.KCmd))
                {
                    Prironor.Common.Extend.Util.AutoCopy<KTradeCmd>(ktrade, m_DicKTrade[ktrade.KCmd]);
                    return;
                }
                m_DicKTrade.Add(ktrade.KCmd, ktrade);
            }
        }

        /// <summary>
        /// 收到行情快照，去处理指令单,有回调是调用,处理单个合约指令条件
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchangetype"></param>
        /// <returns></returns>
        public List<KTradeCmd> GetOneCodeCmd(string code, string exchangetype)
        {
            // Returns an empty list, never null, when the code or exchange is missing, so
            // HQSnapshotRecv can loop over the result without checks.
            var _lstkcmd = new List<KTradeCmd>();
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(exchangetype))
                return _lstkcmd;

            // Reads the dictionary under its lock, like the other accessors, while
            // snapshots may arrive on another thread.
            lock (m_DicKTrade)
            {
                // The list is new, but its elements are the stored KTradeCmd objects themselves,
                // so state changes made by the snapshot handlers land directly in the dictionary
                // entries even though they happen outside the lock.
                _lstkcmd = m_DicKTrade.Values.ToList<KTradeCmd>().Where(r => r.EntrustCode == code && r.ExchangeType == exchangetype).ToList<KTradeCmd>();
            }
            return _lstkcmd;
        }

        /// <summary>
        ///  处理指令单，申报主动申报，界面撤单,根据指令单的Kcmd
        /// </summary>
        /// <param name="kcmd"></param>
        /// <returns></returns>
        public KTradeCmd GetOneKTradeCmd(string kcmd)
        {
            // When the key is absent, a default KTradeCmd is returned instead of null, and it is
            // not added to the dictionary; callers have to check its fields to tell that nothing
            // was found.
            KTradeCmd ktrade = new KTradeCmd();
            lock (m_DicKTrade)
            {
                if (m_DicKTrade.ContainsKey(kcmd))
                {
                    ktrade = m_DicKTrade[kcmd];
                }
            }
            return ktrade;
        }

        /// <summary>
        /// Lookup with insertion: an unknown key stores a new default PLineTrade and returns it, so
        /// repeated calls with the same key return the same object.
        /// </summary>
        public PLineTrade GetOnePLineTrade(string key)
        {
            PLineTrade ktrade = new PLineTrade();

            if (m_DicPLineTrade.ContainsKey(key))
            {
                ktrade = m_DicPLineTrade[key];
            }
            else
            {
                m_DicPLineTrade.Add(key, ktrade);
            }
            return ktrade;
        }

        public void SetDicPLineTrade(PLineTrade cmd)
        {

        }

        #region 撤单
        /// <summary>
        /// 条件单撤单
        /// </summary>
        /// <param name="ktrade"></param>
        public void withdraw(KTradeCmd ktrade)
        {
            var userBase = Prironor.Business.Core.Services.ClientService.GetInstance().CurUserBase;
            var userBaseMgr = Prironor.Business.Core.Services.ClientService.GetInstance().CurUserMgrBase;
            // The order list is fetched for the current user base; the cancel is sent only when
            // one of these orders has the command's EntrustNo, and otherwise nothing happens.
            var thisOrder = Prironor.Business.Core.Services.ClientService.GetInstance().GetOrderByUserBase(userBase, string.Empty);

            Prironor.DataModel.Rsponse.RspQryOrder rspOrder = null;

            foreach (Prironor.DataModel.Rsponse.RspQryOrder item in thisOrder)
            {
                if (item.EntrustNo == ktrade.EntrustNo)
                {
                    rspOrder = item;
                    break;
                }

            }

            //撤单
            if (rspOrder != null)
            {
                // The cancel goes out under the user base that matches the code's business type
                // and the order's fund account, which need not be CurUserBase.
                var bustype = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetCodeType(ktrade.EntrustCode, ktrade.ExchangeType);
                var withdrawUserBase = Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBaseByBusiType(bustype, rspOrder.FundAccount);
                Prironor.DataModel.Request.ReqWithdrawField withdrawInfo = new Prironor.DataModel.Request.ReqWithdrawField();
                withdrawInfo.EntrustCode = ktrade.EntrustCode;
                withdrawInfo.ExchangeType = ktrade.ExchangeType;
                withdrawInfo.EntrustNo = ktrade.EntrustNo;
                // MsgHandle(RspWithdraw) uses this request ID to pick out responses to cancels
                // issued here.
                withdrawInfo.RequestID = -10004;

                Prironor.Business.Core.Services.ClientService.GetInstance().Withdraw(withdrawInfo, withdrawUserBase);
            }
        }
        #endregion

        #region 报价处理

        /// <summary>
        /// 行情快照处理，Code，ExchangeType  获取该合约实体的止盈、止损、固定报价单，然后做检查
        /// 其他的报价单，比如组合，比价，价差的报价单全部在检查价差指令中
        /// </summary>
        /// <param name="value"></param>
        public void HQSnapshotRecv(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot value, bool isPush = false)
        {
            //行情处理
            if (value == null)
            {
                return;
            }
            else
            {
                // The matching commands are copied under the lock and then processed outside it.
                var lstKCmd = GetOneCodeCmd(value.Code, value.ExchangeType);

                for (int k = 0; k < lstKCmd.Count; k++)
                {
                    // Commands with IsRuned set are skipped, so a triggered conditional order or a
                    // completed command is not acted on again.
                    if (value.Code == lstKCmd[k].EntrustCode && value.ExchangeType == lstKCmd[k].ExchangeType && !lstKCmd[k].IsRuned)
                    {
                        // Type '0' goes to the conditional-entry check and type '1' to the
                        // stop-loss and trailing check; any other type is ignored.
                        if (lstKCmd[k].Type == '0')
                        {
                            //条件单
                            HQOpenAction(value, lstKCmd[k]);
                        }
                        if (lstKCmd[k].Type == '1')
                        {
                            //止盈
                            HQCloseAction(value, lstKCmd[k]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 单一合约内容
        /// </summary>
        /// <param name="value"></param>
        /// <param name="ktrade"></param>
        private void HQOpenAction(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot value, KTradeCmd ktrade)
        {
            //处理条件单信息
            if (ktrade.State != CmdState.Wait)
            {
                // Only commands still in Wait can fire, which together with IsRuned keeps one
                // command from being sent twice.
                return;
            }

            var codeType = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetCodeType(ktrade.EntrustCode, ktrade.ExchangeType);

            Prironor.DataModel.Request.ReqEntrustField field = new Prironor.DataModel.Request.ReqEntrustField();
            field.EntrustAmount = ktrade.EntrustAmount;
            field.EntrustBs = ktrade.EntrustBs;
            field.EntrustCode = ktrade.EntrustCode;
            field.ExchangeType = ktrade.ExchangeType;
            // The order is priced at the snapshot's last price, not at the trigger price.
            field.EntrustPrice = value.LastPx;

            field.FundAccount = ktrade.Account;
            field.OperatorNo = ktrade.Account;
            field.Password = ktrade.Password;

            field.EntrustReference = ktrade.Refex;

            // ExeCondition has to be exactly "buy" or "sell". For example, with ExePrice 10, a
            // "buy" fires at a last price of 10.2 and not at 9.8; when nothing fires, the command
            // stays in Wait for the next snapshot.
            if ((ktrade.ExeCondition == "buy" && value.LastPx >= ktrade.ExePrice) || (ktrade.ExeCondition == "sell" && value.LastPx <= ktrade.ExePrice))
            {
                // State is moved to ExeIng before Entrust is called, and IsRuned is then set, so a
                // later snapshot sees this command as already handled.
                ktrade.State = CmdState.ExeIng;

                Prironor.DataModel.Common.UserBase userbase = Prironor.Business.Core.Services.ClientService.GetInstance().CurUserBase;
                Prironor.Business.Core.Services.ClientService.GetInstance().Entrust(field, userbase);
                string strnofity = string.Empty;
                string strlog = "指令单Kcmd:" + ktrade.KCmd + "价格已到执行期，发出交易";
                ktrade.IsRuned = true;

                Prironor.Log.NLogger.LogBusiBasic(strlog, string.Empty);
                return;
            }

        }

        /// <summary>
        /// 开仓平仓判断，开仓的止损，止盈已下交易所，只有FloatSpot才会由客户端来操作
        /// </summary>
        /// <param name="value"></param>
        /// <param name="ktrade"></param>
        private void HQCloseAction(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot value, KTradeCmd ktrade)
        {
            Prironor.DataModel.Request.ReqEntrustField field = new Prironor.DataModel.Request.ReqEntrustField();
            // Only the quantity that is still unfilled is sent, using the BusAmount that the
            // trade-report handlers keep up to date.
            field.EntrustAmount = ktrade.EntrustAmount - ktrade.BusAmount;
            field.EntrustBs = ktrade.EntrustBs;
            field.EntrustCode = ktrade.EntrustCode;
            field.ExchangeType = ktrade.ExchangeType;
            // Uses the command's own EntrustPrice, unlike HQOpenAction, which prices at the
            // snapshot.
            field.EntrustPrice = ktrade.EntrustPrice;
            field.FundAccount = ktrade.Account;
            field.OperatorNo = ktrade.Account;
            field.Password = ktrade.Password;
            field.EntrustKp = '2';

            var codeType = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetCodeType(ktrade.EntrustCode, ktrade.ExchangeType);

            //止损单
            //买开首先判断价格等于或大于止盈
            if (ktrade.EntrustBs == '1')
            {
                if (ktrade.State != CmdState.End && value.LastPx >= ktrade.StopLossPrice)
                {
                    ktrade.State = CmdState.End;
                    // MsgHandle looks for the ";FullStopLoss" and ";MoveStopLoss" markers in a
                    // trade's reference to pick its completion message.
                    field.EntrustReference = ktrade.Refex + ";" + "FullStopLoss";
                    Prironor.DataModel.Common.UserBase userbase = Prironor.Business.Core.Services.ClientService.GetInstance().CurUserBase;
                    Prironor.Business.Core.Services.ClientService.GetInstance().Entrust(field, userbase);
                    string strnofity = string.Empty;
                    string strlog = "指令单Kcmd:" + ktrade.KCmd + "价格已到执行期，发出交易";
                    Prironor.Log.NLogger.LogBusiBasic(strlog, string.Empty);
                    return;
                }
                if (ktrade.State != CmdState.End)
                {
                    // While the price stays at or below the trailing level, the level is
                    // recomputed and only ever lowered. Example: LastPx 100, FloatSopt 0.02,
                    // TargetProfitSpot 0.01 gives 100 × 0.99 = 99, which replaces a level of 100
                    // and is published.
                    if (value.LastPx <= ktrade.TargetProfitPrice)
                    {
                        //如果比当条移动止盈大，则重新计算
                        if (value.LastPx * (1 - ktrade.FloatSopt + ktrade.TargetProfitSpot) <= ktrade.TargetProfitPrice)
                        {
                            ktrade.TargetProfitPrice = value.LastPx * (1 - ktrade.FloatSopt + ktrade.TargetProfitSpot);
                            HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(ktrade);
                        }
                        // ExeIng marks that the trailing level is armed; the exit below only fires
                        // after this.
                        ktrade.State = CmdState.ExeIng;
                        return;
                    }
                    // Once armed, a rebound to or above the trailing level sends the exit and ends
                    // the command.
                    if (ktrade.State == CmdState.ExeIng && value.LastPx >= ktrade.TargetProfitPrice)
                    {
                        ktrade.State = CmdState.End;
                        field.EntrustReference = ktrade.Refex + ";" + "MoveStopLoss";
                        Prironor.DataModel.Common.UserBase userbase = Prironor.Business.Core.Services.ClientService.GetInstance().CurUserBase;
                        Prironor.Business.Core.Services.ClientService.GetInstance().Entrust(field, userbase);
                        string strnofity = string.Empty;
                        string strlog = "指令单Kcmd:" + ktrade.KCmd + "价格已到执行期，发出交易";
                        Prironor.Log.NLogger.LogBusiBasic(strlog, string.Empty);
                    }
                }
            }
            else if (ktrade.EntrustBs == '2')
            {
                //卖开首先判断价格等于或小于止损
                if (ktrade.State != CmdState.End && value.LastPx <= ktrade.StopLossPrice)
                {
                    ktrade.State = CmdState.End;
                    field.EntrustReference = ktrade.Refex + ";" + "FullStopLoss";
                    Prironor.DataModel.Common.UserBase userbase = Prironor.Business.Core.Services.ClientService.GetInstance().CurUserBase;
                    Prironor.Business.Core.Services.ClientService.GetInstance().Entrust(field, userbase);
                    string strnofity = string.Empty;
                    string strlog = "指令单Kcmd:" + ktrade.KCmd + "价格已到执行期，发出交易";
                    Prironor.Log.NLogger.LogBusiBasic(strlog, string.Empty);
                    return;
                }
                if (ktrade.State != CmdState.End)
                {
                    // The trailing level only rises here. Example: LastPx 100, FloatSopt 0.02,
                    // TargetProfitSpot 0.01 gives 101; a later snapshot at 100.5 is then at or
                    // below 101 and triggers the exit below.
                    if (value.LastPx >= ktrade.TargetProfitPrice)
                    {
                        //如果比当条移动止盈大，则重新计算
                        if (value.LastPx * (1 + ktrade.FloatSopt - ktrade.TargetProfitSpot) >= ktrade.TargetProfitPrice)
                        {
                            ktrade.TargetProfitPrice = value.LastPx * (1 + ktrade.FloatSopt - ktrade.TargetProfitSpot);
                            HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(ktrade);
                        }
                        ktrade.State = CmdState.ExeIng;
                        return;
                    }
                    // After End the command stays in the dictionary with IsRuned unset, so it is
                    // still handed to this method on later snapshots, but every branch is skipped
                    // until a trade report removes it.
                    if (value.LastPx <= ktrade.TargetProfitPrice && ktrade.State == CmdState.ExeIng)
                    {
                        ktrade.State = CmdState.End;
                        field.EntrustReference = ktrade.Refex + ";" + "MoveStopLoss";
                        Prironor.DataModel.Common.UserBase userbase = Prironor.Business.Core.Services.ClientService.GetInstance().CurUserBase;
                        Prironor.Business.Core.Services.ClientService.GetInstance().Entrust(field, userbase);
                        string strnofity = string.Empty;
                        string strlog = "指令单Kcmd:" + ktrade.KCmd + "价格已到执行期，发出交易";
                        Prironor.Log.NLogger.LogBusiBasic(strlog, string.Empty);
                    }
                }
            }
        }

        #endregion

        #region 对成交处理
        /// <summary>
        /// 自有成交回报处理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(Prironor.DataModel.Common.UserSwitch value, string srcHandleID = null)
        {
            if (value == null)
                return;
            var userbaseMgr = Prironor.Business.Core.Services.ClientService.GetInstance().CurUserMgrBase;
            // All trades are fetched once and matched against every command of the switched
            // account.
            List<Prironor.DataModel.Rsponse.RspQryBusiness> listQryBus = Prironor.Business.Core.Services.ClientService.GetInstance().GetAllTrades(string.Empty);

            // Iterates a snapshot list because matching commands are removed from the dictionary
            // inside the loop; both run under the dictionary's lock, like the other accessors.
            lock (m_DicKTrade)
            {
            var lst = m_DicKTrade.Values.ToList();

            for (int i = 0; i < lst.Count; i++)
            {
                // Only commands whose Account equals the event's AccountContent are recounted.
                if (lst[i].Account != value.AccountContent)
                    continue;
                {
                    // A trade belongs to a command when its EntrustReference contains the
                    // command's Refex anywhere, not only when the two are equal.
                    var q = listQryBus.Where(r => r.EntrustReference.IndexOf(lst[i].Refex) != -1);

                    int actual = 0; List<Prironor.DataModel.Rsponse.RspQryBusiness> codelist = q.ToList<Prironor.DataModel.Rsponse.RspQryBusiness>();
                    if (codelist.Count == 0)
                        continue;
                    for (int j = 0; j < codelist.Count; j++)
                    {
                        // BusAmount is recomputed from scratch as the sum of the matched trades
                        // and replaces the old value. Example: trades of 3 and 2 give 5, which
                        // completes a command with EntrustAmount 5.
                        actual += codelist[j].BusinessAmount;
                    }
                    lst[i].BusAmount = actual;
                    if (lst[i].BusAmount == lst[i].EntrustAmount)
                    {
                        m_DicKTrade[lst[i].KCmd].IsRuned = true;
                        HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(m_DicKTrade[lst[i].KCmd]);
                        string strnotify = string.Empty;
                        // The message text comes from the first matched trade's reference; when it
                        // has neither marker, an empty message is logged.
                        if (codelist[0].EntrustReference.IndexOf("FullStopLoss") != -1)
                        {
                            strnotify = "指令单Kcmd:" + lst[i].KCmd + "止损止盈单已经完全成交";
                        }
                        else if (codelist[0].EntrustReference.IndexOf("MoveStopLoss") != -1)
                        {
                            strnotify = "指令单Kcmd:" + lst[i].KCmd + "移动止损已经完全成交";
                        }
                        // Removing the entry while looping is possible because the loop runs over
                        // the copy taken above.
                        this.m_DicKTrade.Remove(lst[i].KCmd);
                        Prironor.Log.NLogger.LogBusiBasic(strnotify, string.Empty);
                    }
                }
            }
            }


        }
        #endregion

        #region 成交处理

        /// <summary>
        /// 自有成交回报处理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(Prironor.DataModel.Rsponse.RspQryBusiness value, string srcHandleID = null)
        {
            if (value == null)
                return;
            //对单一成交回报操作，回报有对应，则做处理
            if (string.IsNullOrWhiteSpace(value.EntrustReference))
                return;

            // The text before the first ':' becomes the key with a "KCmd:" prefix, so a reference
            // such as "123:abc" looks up "KCmd:123"; only commands stored under keys of that form
            // can match.
            string[] arrlocalid = value.EntrustReference.Split(':');

            string strkcmd = "KCmd:" + arrlocalid[0];

            lock (m_DicKTrade)
            {
            if (m_DicKTrade.ContainsKey(strkcmd))
            {
                // Each report adds its own amount to the running total, unlike the UserSwitch
                // overload, which recomputes the total.
                m_DicKTrade[strkcmd].BusAmount += value.BusinessAmount;
                // Completion needs the total to equal EntrustAmount exactly; until then the
                // command stays stored and HQCloseAction keeps sending only the remaining
                // quantity.
                if (m_DicKTrade[strkcmd].BusAmount == m_DicKTrade[strkcmd].EntrustAmount)
                {
                    m_DicKTrade[strkcmd].IsRuned = true;
                    HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(m_DicKTrade[strkcmd]);
                    string strnotify = string.Empty;
                    if (value.EntrustReference.IndexOf("FullStopLoss") != -1)
                    {
                        strnotify = "指令单Kcmd:" + strkcmd + "止损止盈单已经完全成交";
                    }
                    else if (value.EntrustReference.IndexOf("MoveStopLoss") != -1)
                    {
                        strnotify = "指令单Kcmd:" + strkcmd + "移动止损已经完全成交";
                    }
                    // The command is published before it is removed, so listeners still receive
                    // its final state, while later snapshots and reports no longer find it.
                    this.m_DicKTrade.Remove(strkcmd);
                    Prironor.Log.NLogger.LogBusiBasic(strnotify, string.Empty);
                }
            }
            }

        }

        /// <summary>
        /// 撤单回报处理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(Prironor.DataModel.Rsponse.RspWithdraw value, string srcHandleID = null)
        {
            if (value == null)
                return;

            // Cancel responses carrying any other request ID belong to other callers and are left
            // alone.
            if (value.RequestID != -10004)
            {
                return;
            }
            // ErrorNo 0 means the cancel succeeded. Both outcomes are only logged, and m_DicKTrade
            // is not changed.
            if (value.ErrorNo == 0)
            {
                Prironor.Log.NLogger.LogBusiInfo("委托单编号：" + value.OldEntrustNo, string.Empty);
            }
            else
            {
                Prironor.Log.NLogger.LogBusiError("撤单失败:" + value.ErrorInfo, string.Empty);
            }
        }
        #endregion
    }
}
