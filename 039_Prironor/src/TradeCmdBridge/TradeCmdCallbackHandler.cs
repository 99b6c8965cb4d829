/*
 * Receives command callbacks from the native command API through the CSCMDSpi interface and turns
 * each native field struct into the managed models that the business layer uses. The insert,
 * action, push and risk callbacks build a TradeCmd or RspActionTradeCmdFeild field by field and
 * read variable-length parameter blocks from native pointers. The query and leg-order callbacks
 * hand the mapping to CmdConverter instead. Each result goes to the CMDService singleton first.
 * The insert, action, push and leg-order paths then write it to the local database through
 * LocalOverAdptDBImpl.
 */
using RetCode = System.Int32;
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Prironor.DataModel.TradeCmd;
using Prironor.Business.Cmd;
using Prironor.Business.Cmd.Services; 
using Google.Protobuf;
using Google.Protobuf.Collections;
using Prironor.Business.ExpCalc;
using Prironor.DataModel;
using Prironor.Log;
using CMDBridge;
using Prironor.Persistence.Database.SqlLite;
using NativeInterop;
using CmdConversion;
namespace TradeCmdBridge
{
	class TradeCmdCallbackHandler : CSCMDSpi
	{
		private CSCMDApi cmdApi;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TradeCmdCallbackHandler(CSCMDApi l)
		{
			cmdApi = l;
		}
		/// <summary>
		/// Answers a command insert request by copying the echoed request fields into a new
		/// TradeCmd. Fill amounts and prices are zeroed and Message is empty, because no trading
		/// has been reported yet. It notifies the service, passing r and x through unchanged, and
		/// stores the command locally only when ErrorID is 0. A rejected insert is therefore
		/// reported but never persisted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		unsafe public void OnRspCmdInsert(CSSTRspCmdInsertField l, TALBERIAAnsInfoField o, int r, Boolean x) 
		{
			TradeCmd e = new TradeCmd();
			e.ErrorNo = (RetCode)o.ErrorID;
			e.ErrorInfo = o.ErrorMsg;
			e.IsServer = false;
			e.UserID = l.UserID;
			e.MTSystemID = l.MTSystemID;
			e.MTBrokerID = l.MTBrokerID;
			e.OperatorID = l.OperatorID;
			e.AccountID = l.AccountID;
			e.CmdId = l.CmdID;
			e.ExchangeType = l.ExchangeID;
			e.ProductID = l.ProductID;
			e.EntrustCode = l.InstrumentID;
			// Direction, offset and hedge flags arrive as numeric codes and are stored as single
			// characters by a direct cast.
			e.EntrustBs = (char)l.Direction;
			e.EntrustKp = (char)l.OffsetFlag;
			e.HedgeType = (char)l.HedgeType;
			e.EntrustAmount = (Int32)l.OrderVolume;
			e.EntrustPrice = l.OrderPrice;
			// The names cross over here: TradeCmd.StrategyKey holds the native StrategyID, while
			// Key further down holds the native StrategyKey.
			e.StrategyKey = l.StrategyID;
			e.ExtraParamLen = (short)l.ExtraParamLen;
			// A parameter block is read only when its length is positive and its pointer is
			// non-zero; otherwise ExtraParam keeps its default. For example, ExtraParamLen 16 with
			// a valid pointer gives a 16-byte array, while length 16 with a zero pointer reads
			// nothing. The same guard repeats for every parameter block in this class.
			if (l.ExtraParamLen > 0 && (nint)l.ExtraParam != 0)
			{
				e.ExtraParam = NativeMemory.ReadBytesFromPointer(l.ExtraParam, l.ExtraParamLen);
			}
			e.TriggerID = l.TriggerID;
			e.TriggerExtraParamLen = (short)l.TriggerExtraParamLen;
			if (l.TriggerExtraParamLen > 0 && (nint)l.TriggerExtraParam != 0)
			{
				e.TriggerExtraParam = NativeMemory.ReadBytesFromPointer(l.TriggerExtraParam, l.TriggerExtraParamLen);
			}
			e.TraderId = l.TraderId;
			e.ProdAccount = l.ProdAccount;
			e.CombiNo = l.CombiNo;
			e.Remark = l.Remarks;
			e.RunStatus = (char)l.CmdRunStatus;
			e.StrategyStatus = (char)l.StrategyStatus;
			e.Message = "";
			e.InitDate = (Int32)l.TradingDay;
			e.OrderDate = (Int32)l.OrderDate;
			e.OrderTime = (Int32)l.OrderTime;
			e.TradeAmount = 0;
			e.TradePrice = 0;
			e.CancelAmount = 0;
			e.Key = l.StrategyKey;
			e.StrategyInfo = l.StrategyInfo;
			// Notification comes before persistence, so listeners have already seen the response
			// if the database write that follows throws.
			CMDService.GetInstance().NtfCreateTradeCmdRsp(e, r, x);
			if (o.ErrorID == 0)
			{
				LocalOverAdptDBImpl.GetInstance().TradeCmdInsert(e);
			}
		}
		/// <summary>
		/// Answers an action request on an existing command. It puts the error from o into an
		/// RspActionTradeCmdFeild, plus the echoed command fields when l is present, and notifies
		/// the service. When ErrorID is 0, the stored command's run status is then updated from a
		/// TradeCmd that CmdConverter builds from the same response.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		unsafe public void OnRspCmdAction(CSSTRspCmdActionField l, TALBERIAAnsInfoField o, int r, Boolean x) 
		{
			RspActionTradeCmdFeild e = new RspActionTradeCmdFeild();
			e.ErrorNo = (RetCode)o.ErrorID;
			e.ErrorInfo = o.ErrorMsg;
			if (l != null)
			{
				e.CmdID = l.CmdID;
				e.UserID = l.UserID;
				e.MTSystemID = l.MTSystemID;
				e.MTBrokerID = l.MTBrokerID;
				e.OperatorID = l.OperatorID;
				e.AccountID = l.AccountID;
				e.OrderVolume = (Int32)l.OrderVolume;
				e.OrderPrice = l.OrderPrice;
				e.StrategyID = l.StrategyID;
				e.ExtraParamLen = (short)l.ExtraParamLen;
				if (l.ExtraParamLen > 0 && (nint)l.ExtraParam != 0)
				{
					e.ExtraParam = NativeMemory.ReadBytesFromPointer(l.ExtraParam, l.ExtraParamLen);
				}
				e.TriggerID = l.TriggerID;
				e.TriggerExtraParamLen = (short)l.TriggerExtraParamLen;
				if (l.TriggerExtraParamLen > 0 && (nint)l.TriggerExtraParam != 0)
				{
					e.TriggerExtraParam = NativeMemory.ReadBytesFromPointer(l.TriggerExtraParam, l.TriggerExtraParamLen);
				}
				e.CmdRunStatus = (char)l.CmdRunStatus;
				e.StrategyStatus = (char)l.CmdRunStatus;
				e.Key = l.StrategyKey;
				e.StrategyInfo = l.StrategyInfo;
			}
			CMDService.GetInstance().NtfActionTradeCmdRsp(e);
			if (o.ErrorID == 0)
			{
				LocalOverAdptDBImpl.GetInstance().TradeCmdUpdate(UpdateType.UpdateTradeCmdRunStatus, CmdConverter.ToTradeCmdFromRsp(l));
			}
		}
		/// <summary>
		/// Handles a pushed command update. Unlike the insert response, it carries fill amount,
		/// fill price, cancel amount, message text, update time and a third parameter block. The
		/// service gets the error code and message from o. The stored command is updated with
		/// UpdateType.UpdateTradeCmd whatever ErrorID is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		unsafe public void OnRtnCmd(CSSTCmdField l, TALBERIAAnsInfoField o) 
		{
			TradeCmd e = new TradeCmd();
			e.IsServer = false;
			e.UserID = l.UserID;
			e.MTSystemID = l.MTSystemID;
			e.MTBrokerID = l.MTBrokerID;
			e.OperatorID = l.OperatorID;
			e.AccountID = l.AccountID;
			e.CmdId = l.CmdID;
			e.ExchangeType = l.ExchangeID;
			e.EntrustCode = l.InstrumentID;
			e.EntrustBs = (char)l.Direction;
			e.HedgeType = (char)l.HedgeType;
			e.EntrustAmount = (Int32)l.OrderVolume;
			e.EntrustPrice = l.OrderPrice;
			e.StrategyKey = l.StrategyID;
			e.ExtraParamLen = (short)l.ExtraParamLen;
			if (l.ExtraParamLen > 0 && (nint)l.ExtraParam != 0)
			{
				e.ExtraParam = NativeMemory.ReadBytesFromPointer(l.ExtraParam, l.ExtraParamLen);
			}
			e.TriggerID = l.TriggerID;
			e.TriggerExtraParamLen = (short)l.TriggerExtraParamLen;
			if (l.TriggerExtraParamLen > 0 && (nint)l.TriggerExtraParam != 0)
			{
				e.TriggerExtraParam = NativeMemory.ReadBytesFromPointer(l.TriggerExtraParam, l.TriggerExtraParamLen);
			}
			e.MessageExtraParamLen = (short)l.MessageExtraParamLen;
			if (l.MessageExtraParamLen > 0 && (nint)l.MessageExtraParam != 0)
			{
				e.MessageExtraParam = NativeMemory.ReadBytesFromPointer(l.MessageExtraParam, l.MessageExtraParamLen);
			}
			e.TraderId = l.TraderId;
			e.ProdAccount = l.ProdAccount;
			e.CombiNo = l.CombiNo;
			e.RunStatus = (char)l.CmdRunStatus;
			e.StrategyStatus = (char)l.StrategyStatus;
			e.Message = l.CmdMessage;
			e.InitDate = (Int32)l.TradingDay;
			e.OrderDate = (Int32)l.OrderDate;
			e.OrderTime = (Int32)l.OrderTime;
			e.TradeAmount = (Int32)l.TradeAmount;
			e.TradePrice = l.TradePrice;
			e.CancelAmount = (Int32)l.CancelAmount;
			e.Remark = l.Remarks;
			e.UpdateTime = (Int32)l.UpdateTime;
			e.Key = l.StrategyKey;
			e.StrategyInfo = l.StrategyInfo;
			CMDService.GetInstance().NtfCmdRunStatusRsp(e, (RetCode)o.ErrorID, o.ErrorMsg);
			LocalOverAdptDBImpl.GetInstance().TradeCmdUpdate(UpdateType.UpdateTradeCmd, e);
		}
		/// <summary>
		/// Command query results are mapped by CmdConverter with the error from o attached. A null
		/// l is dropped without any notification, and r and x are not forwarded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryCmd(CSSTCmdField l, TALBERIAAnsInfoField o, int r, Boolean x)
		{
			if (l != null)
			{
				TradeCmd e = CmdConverter.ToTradeCmd(l);
				e.ErrorNo = o.ErrorID;
				e.ErrorInfo = o.ErrorMsg;
				CMDService.GetInstance().SetOnRspQryCmdNotify(e);
			}
		}
		/// <summary>
		/// Leg-order query results are forwarded even when l is null, as a null entrust record, so
		/// the service still receives the error, r and x.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryCmdOrder(CSSTCmdOrderField l, TALBERIAAnsInfoField o, int r, Boolean x)
		{
			CMDService.GetInstance().NtfQryCmdOrderRsp(l == null ? null : CmdConverter.ToEntrustInfo(l), o.ErrorID, o.ErrorMsg, r, x);
		}
		/// <summary>
		/// Status action responses are accepted and discarded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspCmdStatusAction(CSSTCmdStatusField l, TALBERIAAnsInfoField o, int r, Boolean x) 
		{
			return;
		}
		/// <summary>
		/// Risk pushes build the same TradeCmd as OnRtnCmd. It goes to the service together with
		/// the risk type cast to a character and the risk text. Nothing is written to the database
		/// on this path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		unsafe public void OnRtnTradeCmdRisk(CSSTCmdField l, TALBERIACmdRiskField o) 
		{
			TradeCmd e = new TradeCmd();
			e.IsServer = false;
			e.UserID = l.UserID;
			e.MTSystemID = l.MTSystemID;
			e.MTBrokerID = l.MTBrokerID;
			e.OperatorID = l.OperatorID;
			e.AccountID = l.AccountID;
			e.CmdId = l.CmdID;
			e.ExchangeType = l.ExchangeID;
			e.EntrustCode = l.InstrumentID;
			e.EntrustBs = (char)l.Direction;
			e.HedgeType = (char)l.HedgeType;
			e.EntrustAmount = (Int32)l.OrderVolume;
			e.EntrustPrice = l.OrderPrice;
			e.StrategyKey = l.StrategyID;
			e.ExtraParamLen = (short)l.ExtraParamLen;
			if (l.ExtraParamLen > 0 && (nint)l.ExtraParam != 0)
			{
				e.ExtraParam = NativeMemory.ReadBytesFromPointer(l.ExtraParam, l.ExtraParamLen);
			}
			e.TriggerID = l.TriggerID;
			e.TriggerExtraParamLen = (short)l.TriggerExtraParamLen;
			if (l.TriggerExtraParamLen > 0 && (nint)l.TriggerExtraParam != 0)
			{
				e.TriggerExtraParam = NativeMemory.ReadBytesFromPointer(l.TriggerExtraParam, l.TriggerExtraParamLen);
			}
			e.MessageExtraParamLen = (short)l.MessageExtraParamLen;
			if (l.MessageExtraParamLen > 0 && (nint)l.MessageExtraParam != 0)
			{
				e.MessageExtraParam = NativeMemory.ReadBytesFromPointer(l.MessageExtraParam, l.MessageExtraParamLen);
			}
			e.TraderId = l.TraderId;
			e.ProdAccount = l.ProdAccount;
			e.CombiNo = l.CombiNo;
			e.RunStatus = (char)l.CmdRunStatus;
			e.StrategyStatus = (char)l.StrategyStatus;
			e.Message = l.CmdMessage;
			e.InitDate = (Int32)l.TradingDay;
			e.OrderDate = (Int32)l.OrderDate;
			e.OrderTime = (Int32)l.OrderTime;
			e.TradeAmount = (Int32)l.TradeAmount;
			e.TradePrice = l.TradePrice;
			e.CancelAmount = (Int32)l.CancelAmount;
			e.Remark = l.Remarks;
			e.UpdateTime = (Int32)l.UpdateTime;
			e.Key = l.StrategyKey;
			e.StrategyInfo = l.StrategyInfo;
			CMDService.GetInstance().NtfCmdRisk(e, (char)o.RiskType, o.RiskContent);
		}
		/// <summary>
		/// Each leg-order push is converted to entrust info for the service. The native field
		/// itself is passed to the database layer, so both receive the same record.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRtnCmdOrder(CSSTCmdOrderField l) 
		{
			CMDService.GetInstance().NtfCmdLegEntrustRsp(CmdConverter.ToEntrustInfo(l));
			LocalOverAdptDBImpl.GetInstance().TradeCmdOrderInsert(l);
		}
	}
}
