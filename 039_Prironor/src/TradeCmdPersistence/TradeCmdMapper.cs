using CMDBridge;
using NativeInterop;
using Prironor.DataModel.TradeCmd;

namespace TradeCmdPersistence
{
    /// <summary>
    /// 指令框架的指令结构转换为本地存储的指令
    /// </summary>
    internal static class TradeCmdMapper
    {
        public static unsafe TradeCmd Cast(TALBERIATradeCmd tradeCmd)
        {
            TradeCmd cmd = new TradeCmd();
            cmd.CmdId = tradeCmd.CmdId;
            cmd.PositionStr = tradeCmd.PositionStr;
            cmd.StrategyKey = tradeCmd.StrategyKey;
            cmd.TraderId = tradeCmd.TraderId;
            cmd.ProdAccount = tradeCmd.ProdAccount;
            cmd.CombiNo = tradeCmd.CombiNo;
            cmd.ExchangeType = tradeCmd.ExchangeType;
            cmd.EntrustCode = tradeCmd.EntrustCode;
            cmd.EntrustBs = (char)tradeCmd.EntrustBs;
            cmd.EntrustAmount = tradeCmd.EntrustAmount;
            cmd.EntrustPrice = tradeCmd.EntrustPrice;
            cmd.RunStatus = (char)tradeCmd.RunStatus;
            cmd.StrategyStatus = (char)tradeCmd.StrategyStatus;
            cmd.Message = tradeCmd.Message;
            cmd.InitDate = tradeCmd.InitDate;
            cmd.Sequence = tradeCmd.Sequence;
            cmd.OrderDate = tradeCmd.OrderDate;
            cmd.OrderTime = tradeCmd.OrderTime;
            cmd.TradeAmount = tradeCmd.TradeAmount;
            cmd.TradePrice = tradeCmd.TradePrice;
            cmd.CancelAmount = tradeCmd.CancelAmount;
            cmd.ExtraParamLen = tradeCmd.ExtraParamLen;
            if (tradeCmd.ExtraParamLen > 0 && tradeCmd.ExtraParam != null)
            {
                cmd.ExtraParam = NativeMemory.ReadBytesFromPointer(tradeCmd.ExtraParam, tradeCmd.ExtraParamLen);
            }
            return cmd;
        }
    }
}
