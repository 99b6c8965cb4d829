
/*
 * Holds what a front end fills in for a one-click order: account, trader, instrument, side and
 * open/close flags, amount and price, plus a contingent type and price and stop-loss and
 * stop-profit prices.
 */
namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 前端用来填写一键下单指令实体
    /// </summary>
    public class CmdConditionInfo
    {
        public string UserID;
        public string ProdAccount;
        public string CombiNo;
        public string TraderId;
        public string ExchangeType;
        public string EntrustCode;
        public char EntrustBs;
        public char EntrustKp;
        public char HedgeType;
        /// <summary>
        /// Amount is a double here, while TradeCmdOrder keeps volumes as int, so copying between
        /// them needs a conversion.
        /// </summary>
        public double EntrustAmount;
        public double EntrustPrice;
        public string ContingentType;
        public double ContingentPrice;
        public double StopLossPrice;
        public double StopProfitPrice;
    }
}
