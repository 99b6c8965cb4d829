/*
 * Keeps the in-memory run state of trading instructions and routes order and trade reports to the
 * sub-instruction that placed each order. At startup, LoadData passes each stored instruction to
 * ReconcileInstruction. That method registers the instruction and rebuilds its order, trade and
 * failure records by querying every client. At run time, AddRelation links an entrust reference to
 * its request and sub-instruction. Order and trade reports then go through GetSubInsByRef to find
 * their target. MopUpRef removes those links, after which reports for that reference are ignored.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.Persistence;
using Prironor.Common.Public;
using Prironor.Log;
using System.Linq;
using Prironor.Business.Command;



namespace Prironor.Business.Command
{
    /// <summary>
    ///     交易脚本数据管理类
    /// </summary>
    public static class PubData
    {
        /// <summary>
        ///     TALIB 交易指令运行配置
        /// </summary>
        public const string COMMAND = "COMMAND";

        /// <summary>
        /// 交易指令运行记录表
        /// </summary>
        private static ConcurrentDictionary<string, Instruction> _InsDic = new ConcurrentDictionary<string, Instruction>();

        /// <summary>
        /// 永远运行的交易指令
        /// </summary>
        private static ConcurrentDictionary<string, Instruction> _ForeverInsDic = new ConcurrentDictionary<string, Instruction>();

        /// <summary>
        ///     委托缓存
        /// </summary>
        private static Dictionary<string, ReqEntrustField> _ReqDic = new Dictionary<string, ReqEntrustField>();

        /// <summary>
        /// 委托与子指令关联表
        /// </summary>
        private static Dictionary<string, SubInstruction> _ReqSubInsDic = new Dictionary<string, SubInstruction>();

        /// <summary>
        /// 委托号与委托引用的关联关系，盘外购买单自主撤单副化成交查询中没有委托引用，需要通过委托编号匹配委托引用
        /// </summary>
        private static Dictionary<int, string> _EntrustNoMathEntrustRef = new Dictionary<int, string>();

        /// <summary>
        /// 委托状态异常的委托集合，委托回报需要特殊处理
        /// </summary>
        private static Dictionary<int, SubInstruction> _AbnormalPriceMulChange = new Dictionary<int, SubInstruction>();

        /// <summary>
        /// 需要通过委托编号匹配委托引用的证券代码
        /// </summary>
        private static List<string> _NoRefEntrustCodes=new List<string>(){ "023182", "023185", "023186" };
        /// <summary>
        /// 加载交易指令
        /// </summary>
        /// <param name="OperatorNo">操作员代码</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadData(string OperatorNo)
        {
            // A null operator code is logged and nothing is loaded, so neither run dictionary gets
            // any instructions from the store.
            if (OperatorNo == null)
            {
                NLogger.LogBusiError("OperatorNo is null!", "");
                return;
            }
            // A null or empty result returns silently, with no log line, unlike the null-operator
            // case.
            var cmds = ProtfTradDataService.GetProtfTradInstance().GetAllTradeCmd(OperatorNo);
            if (cmds == null || cmds.Count == 0)
            {
                return;
            }
            NLogger.LogSysInfo("系统获取到" + cmds.Count + "条组合交易指令", "");
            foreach (var item in cmds)
            {
                // Instructions that ReconcileInstruction rejects still reach the success log
                // below, because it returns nothing and signals no rejection.
                ReconcileInstruction(item);

                NLogger.LogSysInfo("交易指令" + item.CmdId + "恢复成功，子指令数量:" + item.OrderDict.Count + ",失败数量：" + item.FailAmount, "");
            }
        }

        /// <summary>
        /// 还原交易记录
        /// </summary>
        /// <param name="o">交易指令</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReconcileInstruction(Instruction o, bool reload=true)
        {
            // The trade date is reduced to the part after its first four characters. If the date
            // string is shorter than four characters, the current month and day in "MMdd" form is
            // used instead. The result is compared with the first four characters of the command
            // ID.
            var tradeDay = PBoxContext.TradeDate.ToString();
            if (tradeDay != null && tradeDay.Length < 4)
            {
                tradeDay = DateTime.Now.ToString("MMdd");
            }
            else
            {
                tradeDay = tradeDay.Substring(4);
            }
            // Command IDs shorter than 19 characters are rejected before the prefix is read. The
            // first four characters of the ID must equal the trade-day value, or the instruction
            // belongs to another day and is not loaded.
            if (o.CmdId == null || o.CmdId.Length < 19)
            {
                NLogger.LogBusiWarn("交易指令命令ID长度有误" + o.CmdId, "");
                return;
            }
            string cmdDay = o.CmdId.Substring(0, 4);
            if (tradeDay != cmdDay)
            {
                NLogger.LogSysInfo("系统当前交易日期为" + PBoxContext.TradeDate + ",不加载交易指令" + o.CmdId, "");
                return;
            }
            // An instruction with no top-level requests or no sub-instructions is dropped. In both
            // cases it never reaches AddIns, so it stays out of both run dictionaries.
            if (o.ReqList.Count == 0)
            {
                NLogger.LogBusiWarn("交易指令委托项数量有误：" + o.CmdId, "");
                return;
            }
            if (o.SubInsDict.Count == 0)
            {
                NLogger.LogBusiError("指令" + o.CmdId + "缺少子指令", "");
                return;
            }


            // Registration happens before the per-request loop. The instruction is therefore in
            // both dictionaries and pushed to the command even if some of its requests later fail
            // lookup and are skipped.
            AddIns(o);


            foreach (var item in o.SubInsDict.Values)
            {
                foreach (var req in item.ReqList)
                {
                    // A missing security name is filled from the code and exchange. It is also
                    // copied onto the first matching entry in the instruction's own ReqList, so
                    // both lists show the same name.
                    if (string.IsNullOrWhiteSpace(req.CodeName))
                    {
                        req.CodeName = Comfunction.MatchEntrustName(req.EntrustCode, req.ExchangeType);
                        var tempindex = o.ReqList.Find((x) => x.EntrustCode == req.EntrustCode && x.ExchangeType == req.ExchangeType);
                        if (tempindex != null)
                        {
                            tempindex.CodeName = req.CodeName;
                        }
                    }
                    //处理失败委托项
                    if (item.FailDict.ContainsKey(req.EntrustReference))
                    {
                        // A request already recorded as failed on the sub-instruction is copied to
                        // the instruction's FailDict and not queried again.
                        o.FailDict[req.EntrustReference] = item.FailDict[req.EntrustReference];
                        continue;
                    }

                    // With no entrust number, every client's order list is searched for the same
                    // entrust reference. The first match supplies the number and stops the search
                    // over clients.
                    if (req.EntrustNo == 0)
                    {
                        foreach (var item1 in ClientService.GetInstance().GetAllUsers())
                        {
                            //查询所有客户查询委托委托编号为0的请求
                            var query = ClientService.GetInstance().GetOrderByUserBase(item1);
                            if (query != null && query.Count > 0)
                            {
                                var tempquery = query.Find((x) => x.EntrustReference == req.EntrustReference);
                                if (tempquery != null)
                                {
                                    req.EntrustNo = tempquery.EntrustNo;
                                    break;
                                }
                            }
                        }
                    }

                    // If no number was found, the request is recorded as failed on both the
                    // sub-instruction and the instruction, keyed by its reference.
                    if (req.EntrustNo == 0)
                    {
                        var tempent = Comfunction.ToRspEntrust(req);
                        item.FailDict[tempent.EntrustReference] = tempent;
                        o.FailDict[tempent.EntrustReference] = tempent;
                    }
                    RspQryOrder orderarr = null;
                    // Each client is queried by entrust number, and the first reply with a
                    // non-zero number is used. If no client returns one, the request is logged and
                    // skipped.
                    foreach (var user in ClientService.GetInstance().GetAllUsers())
                    {
                        orderarr = ClientService.GetInstance().GetOrderByUserBaseAndNo(user, req.EntrustNo.ToString());
                        if (orderarr != null && orderarr.EntrustNo != 0)
                        {
                            break;
                        }
                    }

                    if (orderarr == null || orderarr.EntrustNo == 0)
                    {
                        NLogger.LogSysInfo("交易指令" + o.CmdId + "查询委托失败，委托证券代码：" + req.EntrustCode + ",委托编号：" + req.EntrustNo, "");
                        continue;
                    }
                    // Blank reference and name fields on the queried order are filled from the
                    // stored request. This lets the order be keyed and shown by the request's
                    // reference.
                    if (string.IsNullOrWhiteSpace(orderarr.EntrustReference))
                    {
                        orderarr.EntrustReference = req.EntrustReference;
                    }
                    if (string.IsNullOrWhiteSpace(orderarr.CodeName))
                    {
                        orderarr.CodeName = req.CodeName;
                    }
                    // The sub-instruction adopts the batch number of the queried order, so after
                    // the loop it holds the batch of the last order examined.
                    if (item.BatchNo != orderarr.BatchNo)
                    {
                        item.BatchNo = orderarr.BatchNo;
                    }
                    // Orders in status '9' are not kept as live orders. DealBlankOrder moves them
                    // to the failure dictionaries and refreshes FailAmount.
                    if (orderarr.EntrustStatus == '9')
                    {
                        DealBlankOrder(item, orderarr);
                        continue;
                    }
                    // The same order object is stored in both the instruction's and the
                    // sub-instruction's OrderDict under its reference.
                    o.OrderDict[orderarr.EntrustReference] = orderarr;
                    item.OrderDict[orderarr.EntrustReference] = orderarr;

                    // Only orders not in a final state are linked in _ReqDic and _ReqSubInsDic.
                    // Later order and trade reports are routed only for these references; reports
                    // for finished orders find no sub-instruction.
                    if (!Comfunction.isFinalState(orderarr.EntrustStatus))
                    {
                        //处理未成交状态的委托项
                        _ReqDic[req.EntrustReference] = req;
                        _ReqSubInsDic[req.EntrustReference] = item;
                    }
                    else
                    {
                        //处理已成交状态的委托项
                        if (orderarr.EntrustStatus == '5' || orderarr.EntrustStatus == '6')
                        {
                            // For a status '5' or '6' order, a quote is requested unless the
                            // instruction is already FAILED, 完成 or 待撤.
                            if (o.Status != InsStatus.FAILED && o.Status != InsStatus.完成 && o.Status != InsStatus.待撤)
                            {
                                ClientService.GetInstance().ReqQuoteQry(orderarr.EntrustCode, orderarr.ExchangeType);
                            }
                        }
                        List<RspQryBusiness> tempquery = null;
                        // Trade records are taken from the first client whose business list has
                        // entries with this entrust number. If none do, the request is logged and
                        // skipped.
                        foreach (var user in ClientService.GetInstance().GetAllUsers())
                        {
                            List<RspQryBusiness> arr = ClientService.GetInstance().GetBusByUserBase(user);
                            if (arr != null)
                            {
                                tempquery = arr.FindAll((x) => x.EntrustNo == req.EntrustNo);
                                if (tempquery != null && tempquery.Count > 0)
                                {
                                    break;
                                }
                            }
                        }
                        if (tempquery == null || tempquery.Count < 1)
                        {
                            NLogger.LogSysInfo("交易指令" + o.CmdId + "成交查询失败，证券代码：" + req.EntrustCode + ",委托编号：" + req.EntrustNo, "");
                            continue;
                        }
                        // The trades are keyed by BusinessId, so a repeated BusinessId keeps only
                        // its last record. Each record gets any missing amount, reference and name
                        // from the order or request.
                        ConcurrentDictionary<string, RspQryBusiness> dic = new ConcurrentDictionary<string, RspQryBusiness>();
                        foreach (var tradereport in tempquery)
                        {
                            if (tradereport.EntrustAmount == 0)
                            {
                                tradereport.EntrustAmount = orderarr.EntrustAmount;
                            }
                            dic[tradereport.BusinessId] = tradereport;
                            if (string.IsNullOrWhiteSpace(tradereport.EntrustReference))
                            {
                                tradereport.EntrustReference = req.EntrustReference;
                            }
                            if (string.IsNullOrWhiteSpace(tradereport.CodeName))
                            {
                                tradereport.CodeName = req.CodeName;
                            }
                        }

                        // One dictionary object is stored in both the sub-instruction's and the
                        // parent's TradeDict. A later trade added to it through one dictionary
                        // shows up in the other.
                        item.TradeDict[req.EntrustReference] = dic;
                        item.ParentIns.TradeDict[req.EntrustReference] = dic;
                    }
                }
            }

            // The instruction status is recomputed once, after every request of every
            // sub-instruction has been reconciled.
            Comfunction.UpdateInsStatus(o);
        }


        /// <summary>
        /// 获取运行中的指令信息
        /// </summary>
        /// <param name="obj">同步锁对象</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConcurrentDictionary<string, Instruction> GetRunDic(object obj = null)
        {
            // The running dictionary itself is returned only when the argument is a
            // Withdrawal.WithdrawalHandler; any other argument, including the default null, gets
            // null.
            if (obj is Withdrawal.WithdrawalHandler)
            {
                return _InsDic;
            }
            return null;
        }

        /// <summary>
        /// 获取永久运行的指令信息
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ConcurrentDictionary<string, Instruction> GetAllInstructions()
        {
            // The field itself is returned, so callers see and change the live collection that
            // still holds instructions removed from the running set.
            return _ForeverInsDic;
        }

        /// <summary>
        /// 增加一个运行中的指令
        /// </summary>
        /// <param name="item">指令信息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddIns(Instruction item)
        {
            // Instructions with a null or empty command ID are ignored. Otherwise the instruction
            // is stored in both dictionaries, replacing any entry with the same ID, and pushed to
            // the command if one exists.
            if (item.CmdId == null || "" == item.CmdId)
            {
                return;
            }
            _InsDic[item.CmdId] = item;
            _ForeverInsDic[item.CmdId] = item;

            ComMain.GetCommand()?.PushIns(item);
        }

        /// <summary>
        /// 删除一个运行中的指令
        /// </summary>
        /// <param name="cmdid">指令ID</param>
        /// <param name="IsSave">删除后是否保存至数据库</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DelIns(string cmdid, bool IsSave = true)
        {

            // Only instructions in the running dictionary are handled; an unknown ID returns
            // without saving.
            if (!_InsDic.ContainsKey(cmdid))
            {
                return;
            }
            var ins = _InsDic[cmdid];
            //委托缓存移除，成交和委托回报响应到相应的指令号中

            foreach (var subins in ins.SubInsDict.Values)
            {
                foreach (var item in subins.ReqList)
                {
                    // Every request reference of every sub-instruction is unlinked. Reports that
                    // arrive later for these orders find no sub-instruction and are dropped.
                    MopUpRef(item.EntrustReference);
                }
            }
            // The instruction leaves only the running dictionary. It remains in the permanent one,
            // so GetInsByCmdId and InsForeverToRun can still reach it.
            _InsDic.TryRemove(cmdid, out var tt);
            if (IsSave)
            {
                // When saving is requested, the instruction is written back with the flag 1 after
                // removal.
                Comfunction.UpdateInsOfDB(ins, 1);
            }
        }

        /// <summary>
        /// 单纯只是移除一个交易指令
        /// </summary>
        /// <param name="cmdid"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnlyDelIns(string cmdid)
        {
            // Unlike DelIns, no request references are unlinked, so order and trade reports keep
            // updating this instruction's sub-instructions after it leaves the running dictionary.
            if (_InsDic.ContainsKey(cmdid))
            {
                Comfunction.UpdateInsOfDB(_InsDic[cmdid], 1);
            }
            _InsDic.TryRemove(cmdid, out var tt);
        }

        /// <summary>
        /// 根据指令ID从运行指令缓存中获取指令信息
        /// </summary>
        /// <param name="cmdid">指令ID</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Instruction GetInsByCmdId(string cmdid)
        {
            // The running dictionary is checked before the permanent one. Blank IDs and IDs in
            // neither dictionary return null.
            if (string.IsNullOrWhiteSpace(cmdid))
            {
                return null;
            }
            if (_InsDic.ContainsKey(cmdid))
            {
                return _InsDic[cmdid];
            }

            if (_ForeverInsDic.ContainsKey(cmdid))
            {
                return _ForeverInsDic[cmdid];
            }

            return null;
        }

        /// <summary>
        /// 将一个指令从永久路径转换到运行中路径，
        /// 指令执行完毕时调用
        /// </summary>
        /// <param name="cmdid">指令ID</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InsForeverToRun(string cmdid)
        {
            // Copies the instruction back into the running dictionary only if it is still in the
            // permanent one and not already running; otherwise nothing changes.
            if (_ForeverInsDic.ContainsKey(cmdid) && !_InsDic.ContainsKey(cmdid))
            {
                _InsDic[cmdid] = _ForeverInsDic[cmdid];
            }
        }
        /// <summary>
        /// 根据委托引用获取对应的委托信息
        /// </summary>
        /// <param name="entrustRef">委托引用</param>
        /// <returns>委托请求结构体</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ReqEntrustField GetReqByRef(string entrustRef, int EntrustNo)
        {
            // Returns the linked request for a reference, or null for a blank or unlinked
            // reference. If the request has no entrust number yet, it takes the given number and
            // the parent instruction is saved with flag 1.
            if (string.IsNullOrWhiteSpace(entrustRef))
            {
                return null;
            }
            if (_ReqDic.ContainsKey(entrustRef))
            {
                var req = _ReqDic[entrustRef];
                if (req.EntrustNo == 0)
                {
                    req.EntrustNo = EntrustNo;
                    var subins = GetSubInsByRef(req.EntrustReference);
                    if (subins != null)
                    {
                        Comfunction.UpdateInsOfDB(subins.ParentIns, 1);
                    }
                }
                return req;
            }
            return null;
        }


        /// <summary>
        /// 添加无委托引用的委托映射预处理
        /// 盘外购买单自主撤单时无委托引用
        /// </summary>
        /// <param name="rsp">委托响应</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddNoRef(RspEntrust rsp)
        {
            // Only orders for the codes in _NoRefEntrustCodes are mapped from entrust number to
            // reference. A repeated number replaces the earlier reference.
            if (_NoRefEntrustCodes.Contains(rsp.EntrustCode))
            {
                _EntrustNoMathEntrustRef[rsp.EntrustNo] = rsp.EntrustReference;
            }
        }

        /// <summary>
        /// 无委托引用的委托引用匹配
        /// </summary>
        /// <param name="EntrustNo">委托编号</param>
        /// <returns>匹配上的委托引用，无匹配返回空</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RefMatch(int EntrustNo)
        {
            // Returns the reference stored by AddNoRef for this entrust number, or null when none
            // is stored.
            if (_EntrustNoMathEntrustRef.ContainsKey(EntrustNo))
            {
                return _EntrustNoMathEntrustRef[EntrustNo];
            }
            return null;
        }
        /// <summary>
        /// 增加一个委托引用与子交易指令的映射
        /// </summary>
        /// <param name="ptr">委托请求</param>
        /// <param name="subins">子交易指令对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddRelation(ReqEntrustField ptr, SubInstruction subins)
        {
            // The first link for a reference wins. A second call with the same reference keeps the
            // original request and sub-instruction.
            if (!_ReqSubInsDic.ContainsKey(ptr.EntrustReference))
            {
                _ReqSubInsDic.Add(ptr.EntrustReference, subins);
            }
            if (!_ReqDic.ContainsKey(ptr.EntrustReference))
            {
                _ReqDic.Add(ptr.EntrustReference, ptr);
            }

            // The request is turned into an order record and passed through UpdateOrderToRunDic.
            // An order entry therefore exists in both OrderDicts before any report arrives.
            UpdateOrderToRunDic(Comfunction.ToQryOrder(ptr));
        }

        /// <summary>
        /// 根据委托引用查找对应的子交易指令对象
        /// </summary>
        /// <param name="entrustRef">委托引用</param>
        /// <returns>子交易指令结构体</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SubInstruction GetSubInsByRef(string entrustRef)
        {
            if (entrustRef == null)
            {
                return null;
            }
            if (_ReqSubInsDic.ContainsKey(entrustRef))
            {
                return _ReqSubInsDic[entrustRef];
            }
            return null;
        }

        /// <summary>
        /// 将委托请求更新至运行字典中
        /// </summary>
        /// <param name="ptr">委托响应</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateReqListToRunDic(RspEntrust ptr)
        {
            // Responses for references with no linked sub-instruction are ignored.
            var subins = GetSubInsByRef(ptr.EntrustReference);
            if (subins == null)
            {
                return;
            }

            if (_ReqDic.ContainsKey(ptr.EntrustReference))
            {
                var req = _ReqDic[ptr.EntrustReference];
                // A non-zero batch number fills the request's and sub-instruction's batch numbers
                // only where they are still zero; existing values are kept.
                if (ptr.BatchNo != 0)
                {
                    if (req.BatchNo == 0)
                    {
                        req.BatchNo = ptr.BatchNo;
                    }
                    if (subins.BatchNo == 0)
                    {
                        subins.BatchNo = ptr.BatchNo;
                    }
                }
                if (req.DirectNo == 0)
                {
                    req.DirectNo = ptr.DirectNo;
                }
                // The first non-zero-check of the entrust number copies it from the response and
                // saves the parent instruction with flag 1. Later responses do not change or
                // resave it.
                if (req.EntrustNo == 0)
                {
                    req.EntrustNo = ptr.EntrustNo;
                    Comfunction.UpdateInsOfDB(subins.ParentIns, 1);
                }
            }
        }

        /// <summary>
        /// 更新委托回报信息至运行字典中
        /// </summary>
        /// <param name="ptr">委托回报特殊响应</param>
        /// <returns>指令ID</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string UpdateOrderToRunDic(RspQryOrder ptr)
        {
            // An empty string is returned for reports whose reference has no linked
            // sub-instruction.
            var subins = GetSubInsByRef(ptr.EntrustReference);
            if (subins == null)
            {
                return "";
            }

            // A status '2' or '7' report is passed to FuncWithDraw only when the parent is 待撤 and
            // the sub-instruction has a traded amount of zero.
            if (ptr.EntrustStatus == '2' || ptr.EntrustStatus == '7')
            {
                //委托已撤单或者部撤
                //处理 指令处于委托撤单状态，收到24中的废单委托，此类数据不做记录
                if (subins.ParentIns.Status == InsStatus.待撤 && subins.TradeAmount == 0)
                {
                    Comfunction.FuncWithDraw(new List<RspQryOrder>() { ptr });
                }
            }
            if (subins.OrderDict.ContainsKey(ptr.EntrustReference))
            {
                var order = subins.OrderDict[ptr.EntrustReference];
                // A stored order is replaced by every report, except that a status '0' report does
                // not overwrite an order already past that status.
                if (order.EntrustStatus == '0' || ptr.EntrustStatus != '0')
                {
                    subins.OrderDict[ptr.EntrustReference] = ptr;
                    subins.ParentIns.OrderDict[ptr.EntrustReference] = ptr;
                }
            }
            else if (!subins.FailDict.ContainsKey(ptr.EntrustReference))
            {
                // A first report for a reference is stored only if that reference is not already
                // in the sub-instruction's FailDict.
                subins.OrderDict[ptr.EntrustReference] = ptr;
                subins.ParentIns.OrderDict[ptr.EntrustReference] = ptr;
            }

            // A status '9' report is stored above first and then moved by DealBlankOrder into the
            // failure dictionaries. The status checks that follow are skipped.
            if (ptr.EntrustStatus == '9')
            {
                DealBlankOrder(subins, ptr);
                return subins.ParentIns.CmdId;
            }
            // Status '5' or '6' reports take one of three paths. A number marked by
            // AddMulChangPriceEntrust is re-entrusted. Otherwise an instruction set to
            // AutoBasisWithDrawal runs the unilateral check. Otherwise the whole instruction is
            // set to 待撤 and pushed.
            if (ptr.EntrustStatus == '5' || ptr.EntrustStatus == '6')
            {
                //指令异常委托价格变动处理
                if (_AbnormalPriceMulChange.ContainsKey(ptr.EntrustNo))
                {
                    //收到异常委托类型的委托回报
                    _AbnormalPriceMulChange.Remove(ptr.EntrustNo);
                    // The mark is removed before re-entrusting, so each marked entrust number
                    // triggers this path for one report only.
                    Comfunction.ReaptCombinEnstrust(new List<RspQryOrder>() { ptr }, subins);
                }
                else if (subins.ParentIns.AutoBasisWithDrawal)
                {
                    //根据撤单策略撤单后续成分委托
                    Comfunction.UnilateralCheck(subins);
                }
                else
                {
                    //指令转撤单处理 
                    subins.ParentIns.Status = InsStatus.待撤;
                    // The status is changed before the push, so the command receives the
                    // instruction already marked 待撤.
                    ComMain.GetCommand().PushIns(subins.ParentIns);
                    NLogger.LogBusiWarn("指令终止", "");
                }
            }
            return subins.ParentIns.CmdId;
        }

        /// <summary>
        /// 将成交回报响应更新至运行字典
        /// </summary>
        /// <param name="ptr">成交回报特殊响应</param>
        /// <returns>指令ID</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string UpdateTradeDetailToRunDic(RspQryBusiness ptr)
        {
            // An empty string is returned when the reference is unlinked or the report's
            // RealStatus is '6'; such reports are not recorded.
            string cmd = "";
            var subins = GetSubInsByRef(ptr.EntrustReference);
            if (subins == null || ptr.RealStatus == '6')
            {
                return cmd;
            }
            cmd = subins.ParentIns.CmdId;
            // The first trade for a reference creates its trade dictionary. A status '8' report
            // recomputes the sub-instruction's TradeAmount and then sets the parent's total to the
            // sum over all sub-instructions. For example, amounts of 100, 0 and 50 give the parent
            // 150.
            if (!subins.TradeDict.ContainsKey(ptr.EntrustReference))
            {
                subins.TradeDict[ptr.EntrustReference] = new ConcurrentDictionary<string, RspQryBusiness>();
                if (ptr.EntrustStatus == '8')
                {
                    subins.TradeAmount = Comfunction.CountCanceledTrades(subins);
                    int total = 0;
                    foreach (var item in subins.ParentIns.SubInsDict)
                    {
                        total += item.Value.TradeAmount;
                    }
                    subins.ParentIns.TradeAmount = total;
                }
            }
            else if (ptr.EntrustStatus == '8')
            {
                // For later status '8' reports, the amounts are recomputed only when the
                // BusinessId is new, so a repeated report does not trigger it. The recount runs
                // before this report is stored.
                if (!subins.TradeDict[ptr.EntrustReference].ContainsKey(ptr.BusinessId))
                {
                    subins.TradeAmount = Comfunction.CountCanceledTrades(subins);
                    int total = 0;
                    foreach (var item in subins.ParentIns.SubInsDict)
                    {
                        total += item.Value.TradeAmount;
                    }
                    subins.ParentIns.TradeAmount = total;
                }
            }
            // Trades are keyed by BusinessId in both the sub-instruction's and the parent's
            // dictionaries, so a repeated report replaces the earlier one.
            subins.TradeDict[ptr.EntrustReference][ptr.BusinessId] = ptr;
            if (!subins.ParentIns.TradeDict.ContainsKey(ptr.EntrustReference))
            {
                subins.ParentIns.TradeDict[ptr.EntrustReference] = new ConcurrentDictionary<string, RspQryBusiness>();
            }
            subins.ParentIns.TradeDict[ptr.EntrustReference][ptr.BusinessId] = ptr;
            // A trade for a reference recorded as failed clears that failure from the
            // sub-instruction unless the report's status is '9'. The parent's FailDict and
            // FailAmount are left unchanged.
            if (subins.FailDict.ContainsKey(ptr.EntrustReference) && ptr.EntrustStatus != '9')
            {
                subins.FailDict.TryRemove(ptr.EntrustReference, out var titem);
            }
            return cmd;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DealBlankOrder(SubInstruction subins, RspQryOrder order)
        {
            // The order's fields are copied into a failure response, with ErrorMessage going into
            // ErrorInfo. This gives the failure dictionaries the same record type that
            // AddFailEntrustToRunDic stores.
            RspEntrust rsp = new RspEntrust();
            rsp.EntrustCode = order.EntrustCode;
            rsp.EntrustPrice = order.EntrustPrice;
            rsp.EntrustAmount = order.EntrustAmount;
            rsp.FundAccount = order.FundAccount;
            rsp.EntrustTime = order.EntrustTime;
            rsp.EntrustReference = order.EntrustReference;
            rsp.EntrustNo = order.EntrustNo;
            rsp.EntrustBs = order.EntrustBs;
            rsp.EntrustKp = order.EntrustKp;
            rsp.ErrorInfo = order.ErrorMessage;
            rsp.ErrorNo = order.ErrorNo;
            subins.OrderDict.TryRemove(order.EntrustReference, out var titem);
            subins.FailDict[rsp.EntrustReference] = rsp;

            subins.ParentIns.OrderDict.TryRemove(order.EntrustReference, out var t);
            subins.ParentIns.FailDict[rsp.EntrustReference] = rsp;
            // FailAmount is reset to the size of the parent's FailDict, so repeated calls for the
            // same reference do not count it twice.
            subins.ParentIns.FailAmount = subins.ParentIns.FailDict.Count;
        }

        /// <summary>
        /// 将委托无效响应转移到特定的运行字典中
        /// </summary>
        /// <param name="ptr">委托响应结构体</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddFailEntrustToRunDic(RspEntrust ptr)
        {
            // Failure responses for unlinked references are ignored.
            var subins = GetSubInsByRef(ptr.EntrustReference);
            if (subins == null)
            {
                return;
            }
            subins.FailDict[ptr.EntrustReference] = ptr;
            subins.ParentIns.FailDict[ptr.EntrustReference] = ptr;

            // The order entries are removed after the failure is stored. The parent's removed
            // entry, when present, supplies the buy/sell direction and open/close type that the
            // failure response lacks.
            subins.OrderDict.TryRemove(ptr.EntrustReference, out var tt);
            subins.ParentIns.OrderDict.TryRemove(ptr.EntrustReference, out var t);
            //无效委托和废单需要填充委托方向和开平类型域
            if (t != null)
            {
                ptr.EntrustBs = t.EntrustBs;
                ptr.EntrustKp = t.EntrustKp;
            }
            // The reference is unlinked, so further reports for this order no longer reach the
            // sub-instruction. Its number-to-reference mapping is kept because no entrust number
            // is passed.
            MopUpRef(ptr.EntrustReference);
        }
        /// <summary>
        /// 增加一个异常的委托编号与子指令的关联关系
        /// </summary>
        /// <param name="EntrustNo">委托编号</param>
        /// <param name="subins">子交易指令</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddMulChangPriceEntrust(int EntrustNo, SubInstruction subins)
        {
            // A zero entrust number or a null sub-instruction is ignored. A repeated number
            // replaces the earlier sub-instruction.
            if (EntrustNo == 0 || subins == null)
            {
                return;
            }

            _AbnormalPriceMulChange[EntrustNo] = subins;
        }

        /// <summary>
        /// 清理指定委托号的缓存数据
        /// </summary>
        /// <param name="EntrustRefrence">委托引用</param>
        /// <param name="EntrustNo">委托号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MopUpRef(string EntrustRefrence, int EntrustNo = 0)
        {
            // Blank references are ignored. The request and sub-instruction links are always
            // removed, but the number-to-reference mapping is removed only when a non-zero entrust
            // number is given.
            if (string.IsNullOrWhiteSpace(EntrustRefrence))
            {
                return;
            }
            _ReqDic.Remove(EntrustRefrence);
            _ReqSubInsDic.Remove(EntrustRefrence);
            if (EntrustNo != 0)
            {
                _EntrustNoMathEntrustRef.Remove(EntrustNo);
            }
        }


        //原始委托添加至失败委托记录中
        /// <summary>
        /// 处理原始委托全部失败的场景
        /// </summary>
        /// <param name="subins">子交易指令</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OriginalReqFail(SubInstruction subins)
        {
            // Every request in the parent's ReqList becomes a failure record on both the
            // sub-instruction and the parent. TryAdd keeps any failure already recorded for a
            // reference. Afterwards the parent is set to 待撤 and its status is recomputed.
            foreach (var item in subins.ParentIns.ReqList)
            {
                var tt = Comfunction.ToRspEntrust(item);
                subins.FailDict.TryAdd(tt.EntrustReference, tt);
                subins.ParentIns.FailDict.TryAdd(tt.EntrustReference, tt);
            }
            subins.ParentIns.Status = InsStatus.待撤;
            Comfunction.UpdateInsStatus(subins.ParentIns);
        }
    }
}
