/*
 * Persists trading commands and their per-leg orders for the strategy framework and reads them
 * back. Writes build persistence entities from the framework's CSST structures and queue them on
 * SqlQueueService, tagged with the current operator number from ClientService and a numeric code
 * that differs per kind of record. Queries go through the same service and copy each returned
 * entity back into a CSST structure, which is appended to the caller's list. The three explicit
 * CSDBAdapter members forward to the public Add and Update methods. Apart from GetLastCmdSequence,
 * the status codes returned are constants and do not come from the service calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CMDBridge;
using CmdConversion;
using Prironor.DataModel.TradeCmd;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using System.Runtime.CompilerServices;

namespace TradeCmdAdapters
{
    /// <summary>
    /// 指令保存适配接口
    /// </summary>
    class TradeCmdDBAdapter : CSDBAdapter
    {
        #region 实现构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TradeCmdDBAdapter()
        {
        }
        #endregion


        #region 实现CSDBAdapter的方法

        /// <summary>
        /// 查询最后一次指令组委托信息
        /// </summary>
        /// <param name="cmdId">指令ID</param>
        /// <returns>最后一次查询的指令组委托序列号</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 GetLastCmdSequence(Int32 cmdId)
        {
            // Code 19 with the boxed command id selects the sequence. The returned object is
            // unboxed straight to Int32, so anything other than a boxed Int32 throws instead of
            // yielding a value.
            return (Int32)SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, 19, (Object)cmdId);
        }

		/// <summary>
		/// 查询最后一次的指令ID
		/// </summary>
		/// <returns>最后一次的指令ID</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetLastCmdSerialID()
		{
            return 0;
		}

		/// <summary>
		/// 初始化指令数据序列
		/// </summary>
		/// <param name="size">大小</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 InitDate(Int32 size)
		{
			// InitDate carries the size as its parameter. Unlike the other writes, this one passes
			// an empty operator string to UpdateSync.
			CmdUpdateParam updateParam = new CmdUpdateParam();
			updateParam.UpdateType = UpdateType.InitDate;
			updateParam.Param = size;

			SqlQueueService.GetInstance().UpdateSync(updateParam, "", 18);
			return 0;
		}

		/// <summary>
		/// 软件重启后，将启动前为运行完成的指令将其运行状态设置为客户端重启后强制设置的运行完成，将其错误消息更新
		/// </summary>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 RestartDataReset()
		{
			// SetAllStop carries no parameter, only the update type and the current operator
			// number, and it also goes through UpdateSync rather than Update.
			CmdUpdateParam updateParam= new CmdUpdateParam();
			updateParam.UpdateType = UpdateType.SetAllStop;

			SqlQueueService.GetInstance().UpdateSync(updateParam, ClientService.GetInstance().CurOperatorNo, 18);
			return 0;
		}

		/// <summary>
		/// 指令插入
		/// </summary>
		/// <param name="cmdDBField">指令库实体信息</param>
		///  <param name="cmdField">指令实体信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 AddTradeCmd(CSSTCmdDBField cmdDBField,CSSTCmdField cmdField)
		{
            // The converted command's CmdId is overwritten with the ID from cmdDBField, so the
            // database record's ID takes precedence over whatever the conversion set.
            TradeCmd trCmd = CmdConverter.ToTradeCmd(cmdField);
            trCmd.CmdId = cmdDBField.CmdID;          
            SqlQueueService.GetInstance().Add(trCmd, ClientService.GetInstance().CurOperatorNo, 18);

            return 0;
		}

		/// <summary>
		/// 指令更新
		/// </summary>
		/// <param name="cmdDBField">指令库实体信息</param>
        ///  <param name="cmdField">指令实体信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 UpdateTradeCmd(CSSTCmdDBField cmdDBField,CSSTCmdField cmdField)
		{
            CmdUpdateParam updateParam = new CmdUpdateParam();
            // The action value is cast straight to UpdateType, so the framework's numeric action
            // codes have to line up with that enum's values. The whole converted command travels
            // as the parameter.
            updateParam.UpdateType = (UpdateType)cmdDBField.UpdateTradeCmdAction;
            updateParam.Param = CmdConverter.ToTradeCmd(cmdField);

            SqlQueueService.GetInstance().Update(updateParam, ClientService.GetInstance().CurOperatorNo, 18);
            return 0;
		}

		/// <summary>
		/// 查询指定交易指令信息
		/// </summary>
		/// <param name="cmdDBField">指令库实体信息</param>
		/// <param name="reqNum">请求数量</param>
		/// <param name="list">应答数据list</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public unsafe Int32 QryTradeCmd(CSSTCmdDBField cmdDBField, Int32 reqNum, List<CSSTCmdField> list)
		{
			// Command ID, position string and requested count are passed to the select for code
			// 18; how they narrow the result is up to SqlQueueService.
			QryCmdAddition addition = new QryCmdAddition();
            addition.CmdId = cmdDBField.CmdID;
			addition.PositionStr = cmdDBField.PositionStr;
			addition.ReqNum = reqNum;

			Object obj = SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, 18, addition);
			// If the result is not a List<TradeCmd>, including null, nothing is added and 0 is
			// still returned. Results are appended, so entries already in list are kept.
			List<TradeCmd> cmdList = obj as List<TradeCmd>;
			if (cmdList != null)
			{
				foreach (TradeCmd tempCmd in cmdList)
				{
                    CSSTCmdField tempCmdField = new CSSTCmdField();
                    tempCmdField.CmdID = tempCmd.CmdId;
                    tempCmdField.TraderId = tempCmd.TraderId;
                    tempCmdField.ProdAccount = tempCmd.ProdAccount;
                    tempCmdField.CombiNo = tempCmd.CombiNo;
                    tempCmdField.ExchangeID = tempCmd.ExchangeType;
                    tempCmdField.InstrumentID = tempCmd.EntrustCode;
                    // Enum and wider numeric fields are narrowed with casts to SByte and Int32,
                    // which keep only the low bits in an unchecked context.
                    tempCmdField.Direction = (SByte)tempCmd.EntrustBs;
                    tempCmdField.OffsetFlag = (SByte)tempCmd.EntrustKp;
                    tempCmdField.HedgeType = (SByte)tempCmd.HedgeType;
                    tempCmdField.OrderVolume = (Int32)tempCmd.EntrustAmount;
                    tempCmdField.OrderPrice = tempCmd.EntrustPrice;
                    tempCmdField.CmdRunStatus = (SByte)tempCmd.RunStatus;
                    tempCmdField.StrategyStatus = (SByte)tempCmd.StrategyStatus;
                    tempCmdField.CmdMessage = tempCmd.Message;
                    tempCmdField.TradingDay = tempCmd.InitDate;
                    tempCmdField.OrderDate = tempCmd.OrderDate;
                    tempCmdField.OrderTime = tempCmd.OrderTime;
                    tempCmdField.TradeAmount = tempCmd.TradeAmount;
                    tempCmdField.TradePrice = tempCmd.TradePrice;
                    tempCmdField.CancelAmount = tempCmd.CancelAmount;
                    tempCmdField.Remarks = tempCmd.Remark;
                    tempCmdField.UpdateTime = tempCmd.UpdateTime;
                    tempCmdField.PositionStr = tempCmd.PositionStr;
                    // The strategy fields cross over: StrategyID is filled from StrategyKey, and
                    // StrategyKey from Key.
                    tempCmdField.StrategyID = tempCmd.StrategyKey;
                    tempCmdField.StrategyKey = tempCmd.Key;
                    tempCmdField.StrategyInfo = tempCmd.StrategyInfo;

                    // The array is pinned with fixed only for the copy call. The stored
                    // ExtraParamLen, not the array's Length, sets how many bytes are copied, so
                    // the two have to agree. A zero length or a null array resets the extra
                    // parameter with (0, null).
                    if (tempCmd.ExtraParamLen > 0 && tempCmd.ExtraParam != null)
                    {
                        fixed (Byte* extraParam = tempCmd.ExtraParam)
                        {
                            tempCmdField.SetExtraParamByCopy(tempCmd.ExtraParamLen, extraParam);
                        }
                    }
                    else
                    {
                        tempCmdField.SetExtraParamByCopy(0, null);
                    }

                    tempCmdField.TriggerID = tempCmd.TriggerID;

                    // Trigger extra parameters follow the same pin-and-copy rule, keyed on
                    // TriggerExtraParamLen.
                    if (tempCmd.TriggerExtraParamLen > 0 && tempCmd.TriggerExtraParam != null)
                    {
                        fixed (Byte* triggerExtraParam = tempCmd.TriggerExtraParam)
                        {
                            tempCmdField.SetTriggerExtraParamByCopy(tempCmd.TriggerExtraParamLen, triggerExtraParam);
                        }
                    }
                    else
                    {
                        tempCmdField.SetTriggerExtraParamByCopy(0, null);
                    }

					list.Add(tempCmdField);
				}
			}
			return 0;
		}

		/// <summary>
		/// 交易指令委托单插入
		/// </summary>
		/// <param name="cmdDBField">指令库实体信息</param>
		/// <param name="cmdOrderField">指令委托实体信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 AddTradeCmdOrder(CSSTCmdDBField cmdDBField, CSSTCmdOrderField cmdOrderField)
		{
            // Leg entities are queued under code 20, with the framework's signed-byte flags
            // widened to Char. FuturesDirection is stored as EntrustKp and ConfirmNo as ConfirmId.
            CmdLegEntrustInfo entity = new CmdLegEntrustInfo();
            entity.CmdId = cmdDBField.CmdID;
            entity.ChildCmdId = cmdOrderField.ChildCmdId;
            entity.EntrustNo = cmdOrderField.EntrustNo;
            entity.SessionNo = cmdOrderField.SessionNo;
            entity.EntrustReference = cmdOrderField.EntrustReference;
            entity.ConfirmId = cmdOrderField.ConfirmNo;
            entity.ExchangeType = cmdOrderField.ExchangeType;
            entity.EntrustCode = cmdOrderField.Code;
            entity.FundAccount = cmdOrderField.FundAccount;
            entity.EntrustPrice = cmdOrderField.EntrustPrice;
            entity.EntrustAmount = (Int32)cmdOrderField.EntrustAmount;
            entity.EntrustBs = (Char)cmdOrderField.EntrustBs;
            entity.EntrustKp = (Char)cmdOrderField.FuturesDirection;
            entity.Hedge = (Char)cmdOrderField.HedgeType;
            entity.EntrustStatus = (Char)cmdOrderField.EntrustStatus;
            entity.InitDate = cmdOrderField.InitDate;
            entity.EntrustTime = cmdOrderField.EntrustTime;

            SqlQueueService.GetInstance().Add(entity, ClientService.GetInstance().CurOperatorNo, 20);
            return 0;
		}

		/// <summary>
		/// 查询指定交易指令委托单
		/// </summary>
		/// <param name="cmdDBField">指令库实体信息</param>
		/// <param name="reqNum">请求数量</param>
		/// <param name="list">应答数据list</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 QryTradeCmdOrder(CSSTCmdDBField cmdDBField, Int32 reqNum,List<CSSTCmdOrderField> list)
		{
			QryCmdAddition addition = new QryCmdAddition();
            addition.CmdId = cmdDBField.CmdID;
			addition.PositionStr = cmdDBField.PositionStr;
			addition.ReqNum = reqNum;

			// Legs are read back with code 21 rather than 20, using the same ID, position string
			// and count filters as QryTradeCmd. A result that is not a List<CmdLegEntrustInfo>
			// adds nothing.
			Object obj = SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, 21, addition);
			List<CmdLegEntrustInfo> cmdLegEntrustInfoList = obj as List<CmdLegEntrustInfo>;
            if (cmdLegEntrustInfoList != null)
            {
                foreach (CmdLegEntrustInfo cmdLeg in cmdLegEntrustInfoList)
                {
                    CSSTCmdOrderField field = new CSSTCmdOrderField();
                    field.CmdId = cmdLeg.CmdId;
                    field.ChildCmdId = cmdLeg.ChildCmdId;
                    field.EntrustNo = cmdLeg.EntrustNo;
                    field.SessionNo = cmdLeg.SessionNo;
                    field.EntrustReference = cmdLeg.EntrustReference;
                    field.ConfirmNo = cmdLeg.ConfirmId;
                    field.FundAccount = cmdLeg.FundAccount;
                    field.ExchangeType = cmdLeg.ExchangeType;
                    field.Code = cmdLeg.EntrustCode;
                    field.EntrustBs = (SByte)cmdLeg.EntrustBs;
                    field.EntrustPrice = cmdLeg.EntrustPrice;
                    field.EntrustAmount = cmdLeg.EntrustAmount;
                    // BusinessAmount, WithdrawAmount, ErrorMsg and PositionStr are filled here
                    // although AddTradeCmdOrder sets none of their entity counterparts, so their
                    // values come from whatever the stored record holds.
                    field.BusinessAmount = cmdLeg.BusinessAmount;
                    field.WithdrawAmount = cmdLeg.WithdrawAmount;
                    field.FuturesDirection = (SByte)cmdLeg.EntrustKp;
                    field.HedgeType = (SByte)cmdLeg.Hedge;
                    field.EntrustStatus = (SByte)cmdLeg.EntrustStatus;
                    field.InitDate = cmdLeg.InitDate;
                    field.EntrustTime = cmdLeg.EntrustTime;
                    field.ErrorMsg = cmdLeg.ErrorMessage;
                    field.PositionStr = cmdLeg.PositionStr;

                    list.Add(field);
                }
            }

            return 0;
		}

		/// <summary>
		/// 指令插入
		/// </summary>
		/// <param name="cmdDBField">指令库实体信息</param>
		/// <param name="cmdField">指令实体信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		Int32 CSDBAdapter.TradeCmdInsert(CSSTCmdDBField cmdDBField, CSSTCmdField cmdField)
		{
			// The explicit interface members add no logic, so changes to insert or update
			// behaviour belong in AddTradeCmd, UpdateTradeCmd and AddTradeCmdOrder.
			return AddTradeCmd(cmdDBField, cmdField);
		}

		/// <summary>
		/// 指令更新
		/// </summary>
		/// <param name="cmdDBField">指令库实体信息</param>
		/// <param name="cmdField">指令实体信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		Int32 CSDBAdapter.TradeCmdUpdate(CSSTCmdDBField cmdDBField, CSSTCmdField cmdField)
		{
			return UpdateTradeCmd(cmdDBField, cmdField);
		}

		/// <summary>
		/// 交易指令委托单插入
		/// </summary>
		/// <param name="cmdDBField">指令库实体信息</param>
		/// <param name="cmdOrderField">指令委托实体信息</param>
		/// <returns>小于0：失败；等于0：成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		Int32 CSDBAdapter.TradeCmdOrderInsert(CSSTCmdDBField cmdDBField, CSSTCmdOrderField cmdOrderField)
		{
			return AddTradeCmdOrder(cmdDBField, cmdOrderField);
		}
		#endregion

	}
}
