/*
 * Converts trade command data between managed objects and native interop structs, in both
 * directions. ToHsTradeCmdParam builds the outbound native command parameter from a managed
 * TradeCmdParam, while the other methods read native order, fill, command and command-action
 * response structs into managed objects. Every method is static and shares no state, so they can
 * be called in any order. Variable-length byte buffers are passed across only when their length is
 * positive and the buffer is non-null.
 */
using Prironor.DataModel.TradeCmd;
using CMDBridge;
using NativeInterop;

namespace CmdConversion
{
    /// <summary>
    /// C++策略框架转指令结构的转换接口
    /// </summary>
    internal class CmdConverter
    {
        /// <summary>
        /// c#层转c++
        /// </summary>
        public static unsafe TALBERIATradeCmdParam ToHsTradeCmdParam(TradeCmdParam cmdParam)
        {
            TALBERIATradeCmdParam param = new TALBERIATradeCmdParam();
            param.TraderId = cmdParam.TraderId;
            param.ProdAccount = cmdParam.ProdAccount;
            param.CombiNo = cmdParam.CombiNo;
            param.ExchangeType = cmdParam.ExchangeType;
            param.EntrustCode = cmdParam.EntrustCode;
            // The managed side-flag value is narrowed to sbyte to fit the native field.
            param.EntrustBs = (sbyte)cmdParam.EntrustBs;
            param.EntrustAmount = cmdParam.EntrustAmount;
            param.EntrustPrice = cmdParam.EntrustPrice;
            param.StrategyKey = cmdParam.StrategyKey;
            // Both checks are needed: a positive length with a null array, or a non-null array
            // with length zero, falls through to the else branch and sends an empty extra
            // parameter.
            if (cmdParam.ExtraParamLen > 0 && cmdParam.ExtraParam!=null)
            {
                // Pins the managed array so the garbage collector cannot move it while the raw
                // pointer is handed to native code.
                fixed (byte *p= cmdParam.ExtraParam)
                {
                    // The pointer is valid only inside this fixed block.
                    param.SetExtraParam(cmdParam.ExtraParamLen, p);
                }
            }
            else
            {
                // Calls SetExtraParam with an explicit zero length and null pointer rather than
                // skipping the call.
                param.SetExtraParam(0, null);
            }
            return param;
           
        }
        /// <summary>
        /// c++转c#层
        /// </summary>
        public static CmdEntrustInfo ToEntrustInfo(CSSTCmdOrderField entrust)
        {
            
            // Fields are copied one to one, except that the native ConfirmNo goes into ConfirmId
            // and the native byte codes for side and status are cast to char.
            CmdEntrustInfo cmdEntrust = new CmdEntrustInfo()
            {
                CmdId=entrust.CmdId,
                ChildCmdId=entrust.ChildCmdId,
                EntrustNo = entrust.EntrustNo,
                SessionNo = entrust.SessionNo,
                EntrustReference = entrust.EntrustReference,
                ConfirmId = entrust.ConfirmNo,
                FundAccount = entrust.FundAccount,
                ExchType = entrust.ExchangeType,
                Code = entrust.Code,
                EntrustBs = (char)entrust.EntrustBs,
                EntrustPrice = entrust.EntrustPrice,
                EntrustAmount= entrust.EntrustAmount,
                BusinessAmount = entrust.BusinessAmount,
                WithdrawAmount = entrust.WithdrawAmount,
                EntrustStatus = (char)entrust.EntrustStatus,
                EntrustTime = entrust.EntrustTime,
                PositionStr=entrust.PositionStr
            };

            return cmdEntrust;
        }
        public static CmdFillInfo ToFillInfo(TALBERIAFill fill)
        {
            // The braces below are a plain statement block, not an object initializer. The fields
            // are assigned after construction.
            CmdFillInfo fillInfo = new CmdFillInfo();
            {
                fillInfo.FundAccount = fill.FundAccount;
                fillInfo.Code = fill.Code;
                fillInfo.EntrustBs = (char)fill.EntrustBs;
                fillInfo.BusinessPrice = fill.BusinessPrice;
                fillInfo.BusinessAmount = fill.BusinessAmount;
                fillInfo.BusinessTime = fill.BusinessTime;
            };

            return fillInfo;
        }
        /// <summary>
        /// 指令结构体转换
        /// </summary>
        public static unsafe TradeCmd ToTradeCmd(CSSTCmdField cmd)
        {
            // Native names differ from managed ones: ExchangeID becomes ExchangeType, InstrumentID
            // becomes EntrustCode, Direction becomes EntrustBs, OffsetFlag becomes EntrustKp and
            // TradingDay becomes InitDate. Note that the native StrategyID goes into StrategyKey,
            // while the native StrategyKey goes into Key.
            TradeCmd tradeCmd = new TradeCmd()
            {
                CmdId = cmd.CmdID,

                TraderId = cmd.TraderId,
                ProdAccount = cmd.ProdAccount,
                CombiNo = cmd.CombiNo,

                ExchangeType = cmd.ExchangeID,
                EntrustCode = cmd.InstrumentID,
                EntrustBs = (char)cmd.Direction,
                EntrustKp = (char)cmd.OffsetFlag,
                HedgeType = (char)cmd.HedgeType,
                EntrustAmount = cmd.OrderVolume,
                EntrustPrice = cmd.OrderPrice,
                
                RunStatus = (char)cmd.CmdRunStatus,
                StrategyStatus = (char)cmd.StrategyStatus,
                Message = cmd.CmdMessage,

                InitDate =  cmd.TradingDay,
                OrderDate = cmd.OrderDate,
                OrderTime = cmd.OrderTime,

                TradeAmount = cmd.TradeAmount,
                TradePrice = cmd.TradePrice,
                
                CancelAmount = cmd.CancelAmount,

                
                Remark = cmd.Remarks,
                UpdateTime = cmd.UpdateTime,

                StrategyKey = cmd.StrategyID,
                
                ExtraParamLen = cmd.ExtraParamLen,
                Key = cmd.StrategyKey,
                StrategyInfo = cmd.StrategyInfo,
            };
            // ExtraParamLen is copied even when the pointer is null. In that case ExtraParam keeps
            // the default value of the TradeCmd constructor, so readers should check the array as
            // well as the length.
            if (cmd.ExtraParamLen > 0 && cmd.ExtraParam != null)
			{
                // Copies ExtraParamLen bytes from native memory into a managed array, so the
                // result does not depend on the native struct staying alive.
                tradeCmd.ExtraParam = NativeBufferReader.CopyBytes(cmd.ExtraParam, cmd.ExtraParamLen);
            }
            
            tradeCmd.TriggerID = cmd.TriggerID;
            tradeCmd.TriggerExtraParamLen = cmd.TriggerExtraParamLen;
            // Same rule as ExtraParam: the length is copied unconditionally, and the bytes are
            // copied only when the length is positive and the pointer is non-null.
            if (cmd.TriggerExtraParamLen > 0 && cmd.TriggerExtraParam != null)
			{
                tradeCmd.TriggerExtraParam = NativeBufferReader.CopyBytes(cmd.TriggerExtraParam, cmd.TriggerExtraParamLen);
            }
   
            tradeCmd.MessageExtraParamLen = cmd.MessageExtraParamLen;
            if (cmd.MessageExtraParamLen > 0 && cmd.MessageExtraParam != null)
			{
				tradeCmd.MessageExtraParam = NativeBufferReader.CopyBytes(cmd.MessageExtraParam, cmd.MessageExtraParamLen);
			}
            return tradeCmd;
        }
        /// <summary>
        /// 修改、撤销指令结构体转化
        /// </summary>
        public static unsafe TradeCmd ToTradeCmdFromRsp(CSSTRspCmdActionField cmd)
        {
            // An action response carries only a subset of the command fields. Identity, account
            // and instrument fields stay at their defaults, so callers must match this object to
            // an existing command by CmdId.
            TradeCmd tradeCmd = new TradeCmd()
            {
                CmdId = cmd.CmdID,
                EntrustAmount = cmd.OrderVolume,
                EntrustPrice = cmd.OrderPrice,
                RunStatus = (char)cmd.CmdRunStatus,
                StrategyStatus = (char)cmd.StrategyStatus,
                Key = cmd.StrategyKey,
                StrategyInfo = cmd.StrategyInfo,

                StrategyKey = cmd.StrategyID,
            };
            
            // Unlike ToTradeCmd, this method copies no message extra parameter.
            tradeCmd.ExtraParamLen = cmd.ExtraParamLen;
            if (cmd.ExtraParamLen > 0 && cmd.ExtraParam != null)
			{
                tradeCmd.ExtraParam = NativeBufferReader.CopyBytes(cmd.ExtraParam, cmd.ExtraParamLen);
            }
            tradeCmd.TriggerID = cmd.TriggerID;
            tradeCmd.TriggerExtraParamLen = cmd.TriggerExtraParamLen;
            if (cmd.TriggerExtraParamLen > 0 && cmd.TriggerExtraParam != null)
			{
                tradeCmd.TriggerExtraParam = NativeBufferReader.CopyBytes(cmd.TriggerExtraParam, cmd.TriggerExtraParamLen);
            }
            return tradeCmd;
        }
    }
}
