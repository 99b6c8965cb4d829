
/*
 * Holds one exchange order placed under a one-click command: exchange and instrument, order and
 * session IDs, direction, offset and hedge flags, price and volume, filled and cancelled volumes,
 * trading day and times. It links back to the parent command, child command, account, trigger and
 * execution through string IDs.
 */
namespace Prironor.DataModel.TradeCmd
{
    public class TradeCmdOrder
    {
        public int RequestID;
        public int ErrorNo;
        public string ErrorInfo;
        public string ExchangeID;
        public string InstrumentID;
        public string OrderSysID;
        public string BrokerOrderID;
        public int SessionID;
        public string OrderRef;
        public char Direction;
        public char OffsetFlag;
        public char HedgeType;
        public double OrderPrice;
        /// <summary>
        /// Volumes here are int, while TradeCmdParam.EntrustAmount and ModifyCmdLegOrder.Amount are
        /// double.
        /// </summary>
        public int OrderVolume;
        public char OrderStatus;
        public int TradeVolume;
        public int CancelVolume;
        public double TradePrice;
        public int TradingDay;
        public int InsertDate;
        public int InsertTime;
        public int ReportTime;
        public int OrderCommand;
        public int MinVolume;
        public double SpringPrice;
         /// <summary>
        /// 互换单标记
        /// </summary>
        public char SwapOrderFlag;
        public char ForceCloseReason;
        public string ErrorMsg;
        public string UnderlyingInstrID;
        public char OrderSource;
        public string CmdID;
        public string ChildCmdID;
        public string AccountID;
        public string TriggerID;
        public string ExecuteID;
    }
}
