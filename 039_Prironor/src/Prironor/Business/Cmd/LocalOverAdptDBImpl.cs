/*
 * Stores and reads trade commands and their leg entrusts locally by passing each request to
 * SqlQueueService, tagged with the current operator number from ClientService and an integer
 * domain constant that selects the kind of record. Inserts and command updates go through Add and
 * Update, while InitDate and RestartDataReset call UpdateSync instead. The query methods return no
 * data: they hand each row to a CMDService method, so callers get results through CMDService
 * rather than from the return value. Every public method returns 0 whatever the store does, and
 * GetInstance creates the single instance lazily on first use.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CMDBridge;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;

namespace Prironor.Business.Cmd
{
    /// <summary>
    /// 本地合同操作数据库实现
    /// </summary>
    public class LocalOverAdptDBImpl
    {
        #region 公有方法
        /// <summary>
        /// 获取单一实例
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LocalOverAdptDBImpl GetInstance()
        {
            // The instance is created on the first call, and later calls return that same object.
            if (singleInstance == null)
            {
                singleInstance = new LocalOverAdptDBImpl();
            }
            return singleInstance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetLastCmdSequence(int initDate)
        {
            // The sequence select returns an object that may be null when nothing is stored for
            // this operator and date; `?? 0` turns that into 0 before the int cast, so a first run
            // yields sequence 0.
            return (int)(SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, CmdSequenceDomain, initDate) ?? 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int InitDate(int initDate)
        {
            // The date travels as the update's Param. The operator argument is an empty string
            // here, whereas the other updates pass CurOperatorNo.
            var updateParam = new CmdUpdateParam();
            updateParam.UpdateType = UpdateType.InitDate;
            updateParam.Param = initDate;

            SqlQueueService.GetInstance().UpdateSync(updateParam, "", TradeCmdDomain);
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RestartDataReset()
        {
            // SetAllStop carries no Param and is scoped to the current operator's trade commands.
            var updateParam = new CmdUpdateParam();
            updateParam.UpdateType = UpdateType.SetAllStop;
            SqlQueueService.GetInstance().UpdateSync(updateParam, ClientService.GetInstance().CurOperatorNo, TradeCmdDomain);
            return 0;
        }

        /// <summary>
        /// 执行一个交易指令本地插入操作
        /// </summary>
        /// <param name="tradeCmd"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TradeCmdInsert(TradeCmd tradeCmd)
        {
            // The command is stored under the trade-command domain; 0 is returned without any
            // result from the store.
            SqlQueueService.GetInstance().Add(tradeCmd, ClientService.GetInstance().CurOperatorNo, TradeCmdDomain);
            return 0;
        }

        /// <summary>
        /// 执行一个交易指令本地操作更新操作
        /// </summary>
        /// <param name="tradeCmd"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TradeCmdUpdate(UpdateType nUpdateType, TradeCmd tradeCmd)
        {
            // nUpdateType chooses which update the store applies, and the whole command is passed
            // as its payload.
            var updateParam = new CmdUpdateParam();
            updateParam.UpdateType = nUpdateType;
            updateParam.Param = tradeCmd;

            SqlQueueService.GetInstance().Update(updateParam, ClientService.GetInstance().CurOperatorNo, TradeCmdDomain);
            return 0;
        }

        /// <summary>
        /// 查询本地合同操作
        /// </summary>
        /// <param name="positionStr"></param>
        /// <param name="reqNum"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QryTradeCmd(string positionStr, int reqNum)
        {
            var queryCode = new QryCmdAddition();
            // CmdId is left empty for this command-list query, while QryTradeCmdOrder fills it
            // with a command id.
            queryCode.CmdId = "";
            queryCode.PositionStr = positionStr;
            queryCode.ReqNum = reqNum;

            int nActType = TradeCmdDomain;

            // `as` yields null when the store returns null or another type; then nothing is sent
            // to CMDService and no end-of-list call follows.
            var cmds = SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, nActType, queryCode) as List<TradeCmd>;
            if (cmds != null)
            {
                foreach (var cmd in cmds)
                {
                    CMDService.GetInstance().SetOnRspQryCmdNotify(cmd);
                }
            }
            return 0;
        }

        /// <summary>
        /// 插入一条指令委托
        /// </summary>
        /// <param name="csEntrust"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TradeCmdOrderInsert(CSSTCmdOrderField csEntrust)
        {
            // Copies the bridge's order field into a CmdLegEntrustInfo for storage, renaming
            // fields where the two types differ (ConfirmNo to ConfirmId, Code to EntrustCode).
            CmdLegEntrustInfo tradeCmdOrder = new CmdLegEntrustInfo();

            tradeCmdOrder.CmdId = csEntrust.CmdId;
            tradeCmdOrder.ChildCmdId = csEntrust.ChildCmdId;
            tradeCmdOrder.EntrustNo = csEntrust.EntrustNo;
            tradeCmdOrder.SessionNo = csEntrust.SessionNo;
            tradeCmdOrder.EntrustReference = csEntrust.EntrustReference;
            tradeCmdOrder.ConfirmId = csEntrust.ConfirmNo;
            tradeCmdOrder.ExchangeType = csEntrust.ExchangeType;

            tradeCmdOrder.EntrustCode = csEntrust.Code;

            tradeCmdOrder.FundAccount = csEntrust.FundAccount;

            tradeCmdOrder.EntrustPrice = csEntrust.EntrustPrice;

            // The three amounts are cast to int before storage, and the direction, open/close,
            // hedge and status codes below are cast to char.
            tradeCmdOrder.EntrustAmount = (int)csEntrust.EntrustAmount;
            tradeCmdOrder.BusinessAmount = (int)csEntrust.BusinessAmount;
            tradeCmdOrder.WithdrawAmount = (int)csEntrust.WithdrawAmount;

            tradeCmdOrder.EntrustBs = (char)csEntrust.EntrustBs;
            // FuturesDirection is stored as EntrustKp and HedgeType as Hedge.
            tradeCmdOrder.EntrustKp = (char)csEntrust.FuturesDirection;
            tradeCmdOrder.Hedge = (char)csEntrust.HedgeType;
            tradeCmdOrder.EntrustStatus = (char)csEntrust.EntrustStatus;

            tradeCmdOrder.InitDate = csEntrust.InitDate;
            tradeCmdOrder.EntrustTime = csEntrust.EntrustTime;

            // Inserts use the order domain, but QryTradeCmdOrder reads through the separate
            // order-query domain.
            SqlQueueService.GetInstance().Add(tradeCmdOrder, ClientService.GetInstance().CurOperatorNo, CmdOrderDomain);

            return 0;
        }

        /// <summary>
        /// 查询本地合同操作的子合同相应委托成交
        /// </summary>
        /// <param name="cmdID"></param>
        /// <param name="positionStr"></param>
        /// <param name="reqNum"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QryTradeCmdOrder(string cmdID, string positionStr, int reqNum)
        {
            var queryCode = new QryCmdAddition();
            queryCode.CmdId = cmdID;
            queryCode.PositionStr = positionStr;
            queryCode.ReqNum = reqNum;

            // A null or mismatched result becomes an empty list, so the loop is skipped and only
            // the closing call is sent.
            var orders = SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, CmdOrderQueryDomain, queryCode) as List<CmdLegEntrustInfo> ?? new List<CmdLegEntrustInfo>();

            foreach (var order in orders)
            {
                // Each stored row is converted back to CmdEntrustInfo; EntrustKp and Hedge are not
                // carried over, and PositionStr comes from the stored row.
                var cmdOrder = new CmdEntrustInfo();
                cmdOrder.CmdId = order.CmdId;
                cmdOrder.ChildCmdId = order.ChildCmdId;
                cmdOrder.EntrustNo = order.EntrustNo;
                cmdOrder.SessionNo = order.SessionNo;
                cmdOrder.EntrustReference = order.EntrustReference;
                cmdOrder.ConfirmId = order.ConfirmId;
                cmdOrder.FundAccount = order.FundAccount;

                cmdOrder.ExchType = order.ExchangeType;
                cmdOrder.Code = order.EntrustCode;

                cmdOrder.EntrustBs = order.EntrustBs;
                cmdOrder.EntrustPrice = order.EntrustPrice;

                cmdOrder.EntrustAmount = order.EntrustAmount;
                cmdOrder.BusinessAmount = order.BusinessAmount;
                cmdOrder.WithdrawAmount = order.WithdrawAmount;
                cmdOrder.EntrustStatus = order.EntrustStatus;

                cmdOrder.InitDate = order.InitDate;
                cmdOrder.EntrustTime = order.EntrustTime;
                cmdOrder.PositionStr = order.PositionStr;

                // Each row is sent with errorNo 0, an empty message, request id 0 and bIsLast
                // false.
                CMDService.GetInstance().NtfQryCmdOrderRsp(cmdOrder, 0, "", 0, false);
            }

            // A closing call with a null entry and bIsLast true ends the result set, even when it
            // is empty; OnQryCmdOrderRsp in CMDCoreDataService skips a null entry.
            CMDService.GetInstance().NtfQryCmdOrderRsp(null, 0, "", 0, true);
            return 0;
        }
        #endregion

        #region 私有字段
        /// <summary>
        /// Domain codes passed to SqlQueueService to select the record kind for each operation.
        /// </summary>
        private const int TradeCmdDomain = 18;
        private const int CmdSequenceDomain = 19;
        private const int CmdOrderDomain = 20;
        private const int CmdOrderQueryDomain = 21;
        /// <summary>
        /// Assigned by GetInstance on its first call.
        /// </summary>
        private static LocalOverAdptDBImpl singleInstance;
        #endregion
    }
}
