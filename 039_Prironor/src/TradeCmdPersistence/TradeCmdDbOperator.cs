/*
 * Implements the command database operations on top of SqlQueueService. Each method packs its
 * arguments into a parameter or row object and sends it synchronously with a numeric selector: 18
 * for every command-record call, 19 in GetLastCmdSequence, 20 when inserting leg entrusts and 21
 * when querying them. Query results are converted into TALBERIA bridge objects and appended to
 * lists the caller owns.
 */
using System.Collections.Generic;
using CMDBridge;
using System.Linq;
using System.Runtime.CompilerServices;
using Prironor.Persistence.Database.SqlLite;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Cmd.Services;

/*
 * 命令程序基础数据库操作（SQLite）。
 */
namespace TradeCmdPersistence
{
    // 命令数据库操作
    internal class TradeCmdDbOperator : CSDBOperator
    {
        /// <summary>
        /// This explicit interface member only forwards, so calls made through CSDBOperator and
        /// direct calls to UpdateTradeCmdCore take the same path.
        /// </summary>
        int CSDBOperator.UpdateTradeCmd(string id, string strategyType, TALBERIATradeCmd tradeCmd, UpdateCmdAction action)
        {
            return UpdateTradeCmdCore(id, strategyType, tradeCmd, action);
        }

        // 得到表中交易指令数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetLastCmdSequence(int AreaId)
        {
            // The empty id and the area id go to Select, and the result is unboxed to int. The
            // unboxing throws if Select returns anything other than a boxed int.
            return (int)SqlQueueService.GetInstance().Select("", 19, AreaId);
        }

        // 创建每日的新空表
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int InitDate(int day)
        {
            // InitDate and RestartDataReset both send an update with selector 18 and an empty id.
            // Neither looks at what UpdateSync returns, so both always report 0.
            CmdUpdateParam p = new CmdUpdateParam();
            p.UpdateType = UpdateType.InitDate;
            p.Param = day;
            SqlQueueService.GetInstance().UpdateSync(p, "", 18);
            return 0;
        }

        // 清除重启数据
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RestartDataReset()
        {
            CmdUpdateParam p = new CmdUpdateParam();
            p.UpdateType = UpdateType.SetAllStop;
            SqlQueueService.GetInstance().UpdateSync(p, "", 18);

            return 0;
        }

        // 插入交易指令
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int AddTradeCmd(string id, string strategyType, TALBERIATradeCmd tradeCmd)
        {
            TradeCmd cmd = TradeCmdMapper.Cast(tradeCmd);
            // The strategy type, not the id argument, is stored as the record's CmdId. The id is
            // passed separately to AddSync.
            cmd.CmdId = strategyType;
            int state = SqlQueueService.GetInstance().AddSync(cmd, id, 18);
            if (state == 0)
            {
                // The position string set during the add is copied back to the caller's command
                // only when the add returns 0. On failure the caller's command is left as it was.
                tradeCmd.PositionStr = cmd.PositionStr;
            }

            return state;
        }

        // 更新交易指令
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UpdateTradeCmdCore(string id, string strategyType, TALBERIATradeCmd tradeCmd, UpdateCmdAction action)
        {
            CmdUpdateParam update = new CmdUpdateParam();
            // This cast relies on UpdateCmdAction and UpdateType sharing numeric values. An action
            // with value 2 becomes whichever UpdateType has value 2.
            update.UpdateType = (UpdateType)action;
            update.Param = TradeCmdMapper.Cast(tradeCmd);

            return SqlQueueService.GetInstance().UpdateSync(update, id, 18);
        }

        // 查询交易指令
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QryTradeCmdList(string id, string positionStr, int reqNum, List<TALBERIATradeCmd> TALBERIATradeCmd_list)
        {
            QryCmdAddition addition = new QryCmdAddition();
            addition.PositionStr = positionStr;
            addition.ReqNum = reqNum;

            // The as cast gives null for any result that is not a List<TradeCmd>. Then nothing is
            // appended and 0 is still returned.
            List<TradeCmd> select_list = SqlQueueService.GetInstance().Select(id, 18, addition) as List<TradeCmd>;
            if (select_list != null)
            {
                foreach (var item in select_list)
                {
                    TALBERIATradeCmd pTradeCmd = new TALBERIATradeCmd();
                    pTradeCmd.CmdId = item.CmdId;
                    pTradeCmd.PositionStr = item.CmdId;
                    pTradeCmd.CombiNo = item.CombiNo;
                    pTradeCmd.EntrustAmount = item.EntrustAmount;
                    // These casts keep only the low byte, because the default context is
                    // unchecked.
                    pTradeCmd.EntrustBs = (sbyte) item.EntrustBs;
                    pTradeCmd.EntrustCode = item.EntrustCode;
                    pTradeCmd.EntrustPrice = item.EntrustPrice;
                    pTradeCmd.ExchangeType = item.ExchangeType;
                    pTradeCmd.RunStatus = (sbyte) item.RunStatus;
                    pTradeCmd.Message = item.Message;
                    pTradeCmd.InitDate = item.InitDate;
                    pTradeCmd.OrderDate = item.OrderDate;
                    pTradeCmd.OrderTime = item.OrderTime;
                    pTradeCmd.TradeAmount = item.TradeAmount;
                    pTradeCmd.TradePrice = item.TradePrice;
                    pTradeCmd.CancelAmount = item.CancelAmount;
                    unsafe
                    {
                        // The array is pinned only for this block, so the bytes are copied into
                        // a buffer of the command's own; a null ExtraParam yields a null pointer.
                        fixed (byte* p = item.ExtraParam)
                        {
                            pTradeCmd.SetExtraParam(item.ExtraParamLen, p);
                        }
                    }
                    // The length is stored on its own field after the copy and uses the same count
                    // that was passed to SetExtraParam.
                    pTradeCmd.ExtraParamLen = item.ExtraParamLen;
                    pTradeCmd.StrategyKey = item.StrategyKey;

                    TALBERIATradeCmd_list.Add(pTradeCmd);
                }
            }

            return 0;
        }

        // 插入指令腿委托
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int InsertEntrust(string id, string strategyType, TALBERIAEntrust entrust)
        {
            // Several fields change names when stored. The strategy type becomes CmdId, ConfirmNo
            // becomes ConfirmId, Code becomes EntrustCode and FuturesDirection becomes EntrustKp.
            // QueryLegEntrust reverses each of these.
            CmdLegEntrustInfo info = new CmdLegEntrustInfo();
            info.CmdId = strategyType;
            info.ChildCmdId = entrust.ChildCmdId;
            info.EntrustNo = entrust.EntrustNo;
            info.SessionNo = entrust.SessionNo;
            info.EntrustReference = entrust.EntrustReference;
            info.ConfirmId = entrust.ConfirmNo;
            info.ExchangeType = entrust.ExchangeType;
            info.EntrustCode = entrust.Code;
            info.FundAccount = entrust.FundAccount;
            info.EntrustPrice = entrust.EntrustPrice;
            info.EntrustAmount = (int)entrust.EntrustAmount;
            info.EntrustBs = (char)entrust.EntrustBs;
            info.EntrustKp = (char)entrust.FuturesDirection;
            info.EntrustStatus = (char)entrust.EntrustStatus;
            info.InitDate = entrust.InitDate;
            info.EntrustTime = entrust.EntrustTime;
            return SqlQueueService.GetInstance().AddSync(info, id, 20);
        }

        // 查询指令腿委托
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryLegEntrust(string id, string strategyType, string positionStr, int reqNum, List<TALBERIAEntrust> TALBERIAEntrust_list)
        {
            QryCmdAddition addition = new QryCmdAddition();
            // Rows are filtered by the strategy type stored as CmdId at insert time. The position
            // string and the count limit narrow the result further.
            addition.CmdId = strategyType;
            addition.PositionStr = positionStr;
            addition.ReqNum = reqNum;

            // Reads use selector 21, while InsertEntrust writes with 20.
            List<CmdLegEntrustInfo> select_list = SqlQueueService.GetInstance().Select(id, 21, addition) as List<CmdLegEntrustInfo>;
            foreach (var item in select_list)
            {
                TALBERIAEntrust pInfo = new TALBERIAEntrust();
                pInfo.CmdId = item.CmdId;
                pInfo.ChildCmdId = item.ChildCmdId;
                pInfo.EntrustNo = item.EntrustNo;
                // The session number is read back from SessionNo, the field the insert wrote.
                pInfo.SessionNo= item.SessionNo;
                pInfo.EntrustReference = item.EntrustReference;
                pInfo.ConfirmNo = item.ConfirmId;
                pInfo.FundAccount = item.FundAccount;
                pInfo.ExchangeType = item.ExchangeType;
                pInfo.Code= item.EntrustCode;
                pInfo.EntrustBs= (sbyte)item.EntrustBs;
                pInfo.EntrustPrice= item.EntrustPrice;
                pInfo.EntrustAmount= item.EntrustAmount;
                pInfo.BusinessAmount= item.BusinessAmount;
                pInfo.WithdrawAmount= item.WithdrawAmount;
                pInfo.FuturesDirection = (sbyte)item.EntrustKp;
                // InsertEntrust never sets Hedge, so this value is whatever the stored row holds.
                pInfo.HedgeType = (sbyte)item.Hedge;
                pInfo.EntrustStatus = (sbyte)item.EntrustStatus;
                pInfo.InitDate = item.InitDate;
                pInfo.EntrustTime = item.EntrustTime;
                pInfo.ErrorMsg= item.ErrorMessage;
                pInfo.PositionStr = item.PositionStr;
                TALBERIAEntrust_list.Add(pInfo);
            }

            return 0;
        }
    }
}
