/*
 * Converts native trading-callback records into managed objects and hands each one to a managed
 * handler. Every method takes a pointer to a native CCLRHSInsTraderSpi_impl plus a pointer to one
 * native record. It builds a matching TALBERIA* object by reading each native field: text through
 * CCLRTools.PtrCharToString, numbers cast to double or int, and flag-like fields assigned as they
 * are. It then reaches the receiver through yj on the address four bytes into spiImpl and calls
 * the On* method of the same name. A null native record is forwarded as a null argument rather
 * than skipped.
 */
using System.Runtime.InteropServices;
using CLRHSInsTraderApi;

internal partial class Module1
{
	/// <summary>
	/// Query response for stop-loss records, and the only method here that also carries response
	/// status, a request id and a last-record flag. It builds up to two managed objects, one for
	/// the status and one for the record, and either may be null. MarshalAs U1 makes bIsLast a
	/// one-byte boolean at the native boundary. A native caller that passes a four-byte value would
	/// not match this signature.
	/// </summary>
	internal static unsafe void InvokeOnRspQryStopLoss(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsStopLossField* pRspQryStopLoss, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		// Declared without a value here. It is set to null further down, before the record is
		// checked, so the call at the end never reads an unassigned local.
		CLRHSInsTraderApi.TALBERIAInsStopLossField TALBERIAInsStopLossField;
		CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
		// Response status is optional. With a null pRspInfo the handler gets a null rspInfo, and
		// only ErrorID and ErrorMsg are carried over when it is present.
		if (pRspInfo != null)
		{
			rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
			rspInfo.ErrorID = (int)pRspInfo->ErrorID;
			rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
		}
		TALBERIAInsStopLossField = null;
		// Each native field is read inside this block only, so a null pRspQryStopLoss is never
		// dereferenced. The handler then receives null for the record but still gets rspInfo,
		// nRequestID and bIsLast.
		if (pRspQryStopLoss != null)
		{
			TALBERIAInsStopLossField = new CLRHSInsTraderApi.TALBERIAInsStopLossField();
			TALBERIAInsStopLossField.AccountID = CCLRTools.PtrCharToString(pRspQryStopLoss->AccountID);
			TALBERIAInsStopLossField.OrderSysID = CCLRTools.PtrCharToString(pRspQryStopLoss->OrderSysID);
			TALBERIAInsStopLossField.ExchangeID = CCLRTools.PtrCharToString(pRspQryStopLoss->ExchangeID);
			TALBERIAInsStopLossField.InstrumentID = CCLRTools.PtrCharToString(pRspQryStopLoss->InstrumentID);
			// Volumes and prices are widened to double for the managed side. Reading a native
			// numeric field as double keeps integer counts exact up to 2^53, so a volume of 100
			// arrives as 100.0.
			TALBERIAInsStopLossField.OrderVolume = (double)pRspQryStopLoss->OrderVolume;
			TALBERIAInsStopLossField.OrderPrice = (double)pRspQryStopLoss->OrderPrice;
			// Direction, offset, hedge and command fields are assigned without conversion, so
			// their managed types must stay assignable from the native field types. Changing
			// either side's type breaks this line at compile time.
			TALBERIAInsStopLossField.Direction = pRspQryStopLoss->Direction;
			TALBERIAInsStopLossField.OffsetFlag = pRspQryStopLoss->OffsetFlag;
			TALBERIAInsStopLossField.HedgeType = pRspQryStopLoss->HedgeType;
			TALBERIAInsStopLossField.OrderCommand = pRspQryStopLoss->OrderCommand;
			TALBERIAInsStopLossField.MinVolume = (double)pRspQryStopLoss->MinVolume;
			TALBERIAInsStopLossField.SpringPrice = (double)pRspQryStopLoss->SpringPrice;
			TALBERIAInsStopLossField.SwapOrderFlag = pRspQryStopLoss->SwapOrderFlag;
			TALBERIAInsStopLossField.StopLossPrice = (double)pRspQryStopLoss->StopLossPrice;
			TALBERIAInsStopLossField.StopProfitPrice = (double)pRspQryStopLoss->StopProfitPrice;
			TALBERIAInsStopLossField.BasePrice = (double)pRspQryStopLoss->BasePrice;
			TALBERIAInsStopLossField.LossFloatTicks = (double)pRspQryStopLoss->LossFloatTicks;
			TALBERIAInsStopLossField.LossPriceType = pRspQryStopLoss->LossPriceType;
			TALBERIAInsStopLossField.LossTimes = (double)pRspQryStopLoss->LossTimes;
			TALBERIAInsStopLossField.ProfitPriceType = pRspQryStopLoss->ProfitPriceType;
			TALBERIAInsStopLossField.ProfitTimes = (double)pRspQryStopLoss->ProfitTimes;
			TALBERIAInsStopLossField.ClosePriceType = (double)pRspQryStopLoss->ClosePriceType;
			TALBERIAInsStopLossField.CloseFloatTicks = (double)pRspQryStopLoss->CloseFloatTicks;
			TALBERIAInsStopLossField.StopType = pRspQryStopLoss->StopType;
			TALBERIAInsStopLossField.StopID = CCLRTools.PtrCharToString(pRspQryStopLoss->StopID);
			TALBERIAInsStopLossField.StopStatus = pRspQryStopLoss->StopStatus;
			// Dates and times are carried as plain ints, not DateTime values. Any parsing of their
			// digits is left to the handler.
			TALBERIAInsStopLossField.InsertDate = (int)pRspQryStopLoss->InsertDate;
			TALBERIAInsStopLossField.InsertTime = (int)pRspQryStopLoss->InsertTime;
			TALBERIAInsStopLossField.ContingentDate = (int)pRspQryStopLoss->ContingentDate;
			TALBERIAInsStopLossField.ContingentTime = (int)pRspQryStopLoss->ContingentTime;
			TALBERIAInsStopLossField.ErrorMsg = CCLRTools.PtrCharToString(pRspQryStopLoss->ErrorMsg);
		}
		// spiImpl is cast to byte* before adding 4, so the offset is four bytes rather than four
		// whole structs. For example, spiImpl at 0x1000 gives 0x1004, which is reinterpreted as
		// hd* and passed to yj. The managed objects built above are the arguments, in the same
		// order as the native parameters.
		yj((hd*)((byte*)spiImpl + 4)).OnRspQryStopLoss(TALBERIAInsStopLossField, rspInfo, nRequestID, bIsLast);
	}

	/// <summary>
	/// Order status push. It copies the native order into a new TALBERIAInsOrderField and forwards
	/// it, with no request id or last flag, because a push has no matching request.
	/// </summary>
	internal static unsafe void InvokeOnRtnOrder(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsOrderField* pOrder)
	{
		// Starts as null so that a null pOrder still reaches the handler as a null argument
		// instead of being dropped.
		CLRHSInsTraderApi.TALBERIAInsOrderField TALBERIAInsOrderField = null;
		if (pOrder != null)
		{
			TALBERIAInsOrderField = new CLRHSInsTraderApi.TALBERIAInsOrderField();
			// Identifier and text fields, such as account, order and exchange ids, each go through
			// PtrCharToString, so the managed object holds strings and not pointers into native
			// memory.
			TALBERIAInsOrderField.AccountID = CCLRTools.PtrCharToString(pOrder->AccountID);
			TALBERIAInsOrderField.OrderSysID = CCLRTools.PtrCharToString(pOrder->OrderSysID);
			TALBERIAInsOrderField.BrokerOrderID = CCLRTools.PtrCharToString(pOrder->BrokerOrderID);
			// SessionID is read as int. Together with OrderRef, it is one of the fields copied
			// here that a handler can use to link this order to the request that created it.
			TALBERIAInsOrderField.SessionID = (int)pOrder->SessionID;
			TALBERIAInsOrderField.OrderRef = CCLRTools.PtrCharToString(pOrder->OrderRef);
			TALBERIAInsOrderField.ExchangeID = CCLRTools.PtrCharToString(pOrder->ExchangeID);
			TALBERIAInsOrderField.InstrumentID = CCLRTools.PtrCharToString(pOrder->InstrumentID);
			TALBERIAInsOrderField.Direction = pOrder->Direction;
			TALBERIAInsOrderField.OffsetFlag = pOrder->OffsetFlag;
			TALBERIAInsOrderField.HedgeType = pOrder->HedgeType;
			TALBERIAInsOrderField.OrderPrice = (double)pOrder->OrderPrice;
			TALBERIAInsOrderField.OrderVolume = (double)pOrder->OrderVolume;
			TALBERIAInsOrderField.OrderStatus = pOrder->OrderStatus;
			// Traded, cancelled and ordered volumes are copied separately. The handler can compare
			// TradeVolume plus CancelVolume with OrderVolume; for example, 3 traded and 2
			// cancelled of 5 ordered leaves 0 open.
			TALBERIAInsOrderField.TradeVolume = (double)pOrder->TradeVolume;
			TALBERIAInsOrderField.CancelVolume = (double)pOrder->CancelVolume;
			TALBERIAInsOrderField.TradePrice = (double)pOrder->TradePrice;
			TALBERIAInsOrderField.TradingDay = (int)pOrder->TradingDay;
			TALBERIAInsOrderField.InsertDate = (int)pOrder->InsertDate;
			TALBERIAInsOrderField.InsertTime = (int)pOrder->InsertTime;
			TALBERIAInsOrderField.ReportTime = (int)pOrder->ReportTime;
			TALBERIAInsOrderField.OrderCommand = pOrder->OrderCommand;
			TALBERIAInsOrderField.MinVolume = (double)pOrder->MinVolume;
			TALBERIAInsOrderField.SpringPrice = (double)pOrder->SpringPrice;
			TALBERIAInsOrderField.SwapOrderFlag = pOrder->SwapOrderFlag;
			TALBERIAInsOrderField.ForceCloseReason = pOrder->ForceCloseReason;
			TALBERIAInsOrderField.ErrorMsg = CCLRTools.PtrCharToString(pOrder->ErrorMsg);
			TALBERIAInsOrderField.UnderlyingInstrID = CCLRTools.PtrCharToString(pOrder->UnderlyingInstrID);
			TALBERIAInsOrderField.OrderSource = pOrder->OrderSource;
			TALBERIAInsOrderField.CombPositionID = CCLRTools.PtrCharToString(pOrder->CombPositionID);
			TALBERIAInsOrderField.ExchangeAccountID = CCLRTools.PtrCharToString(pOrder->ExchangeAccountID);
			TALBERIAInsOrderField.ProxyOperatorID = CCLRTools.PtrCharToString(pOrder->ProxyOperatorID);
			TALBERIAInsOrderField.ProjectID = CCLRTools.PtrCharToString(pOrder->ProjectID);
			TALBERIAInsOrderField.StrategyID = CCLRTools.PtrCharToString(pOrder->StrategyID);
		}
		// Dispatch is synchronous. The handler runs on the thread that called this method, and the
		// method returns only after OnRtnOrder returns.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnOrder(TALBERIAInsOrderField);
	}

	/// <summary>
	/// Trade push. It builds a TALBERIAInsTradeField from the native record and forwards it through
	/// the same offset-four receiver lookup used by every method in this file.
	/// </summary>
	internal static unsafe void InvokeOnRtnTrade(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsTradeField* pTrade)
	{
		CLRHSInsTraderApi.TALBERIAInsTradeField TALBERIAInsTradeField = null;
		if (pTrade != null)
		{
			// The object is created only for a non-null pTrade. Otherwise the null from the
			// declaration above is passed on.
			TALBERIAInsTradeField = new CLRHSInsTraderApi.TALBERIAInsTradeField();
			TALBERIAInsTradeField.AccountID = CCLRTools.PtrCharToString(pTrade->AccountID);
			TALBERIAInsTradeField.TradeID = CCLRTools.PtrCharToString(pTrade->TradeID);
			TALBERIAInsTradeField.OrderSysID = CCLRTools.PtrCharToString(pTrade->OrderSysID);
			TALBERIAInsTradeField.BrokerOrderID = CCLRTools.PtrCharToString(pTrade->BrokerOrderID);
			TALBERIAInsTradeField.SessionID = (int)pTrade->SessionID;
			TALBERIAInsTradeField.OrderRef = CCLRTools.PtrCharToString(pTrade->OrderRef);
			TALBERIAInsTradeField.ExchangeID = CCLRTools.PtrCharToString(pTrade->ExchangeID);
			TALBERIAInsTradeField.InstrumentID = CCLRTools.PtrCharToString(pTrade->InstrumentID);
			TALBERIAInsTradeField.Direction = pTrade->Direction;
			TALBERIAInsTradeField.OffsetFlag = pTrade->OffsetFlag;
			TALBERIAInsTradeField.HedgeType = pTrade->HedgeType;
			// TradeVolume is this fill's quantity and TotalTradeVolume is a separate field, both
			// widened to double. For example, a second fill of 2 on a 5-lot order could arrive as
			// 2.0 and 4.0 if the native side reports it that way.
			TALBERIAInsTradeField.TradeVolume = (double)pTrade->TradeVolume;
			TALBERIAInsTradeField.TradePrice = (double)pTrade->TradePrice;
			TALBERIAInsTradeField.TradingDay = (int)pTrade->TradingDay;
			TALBERIAInsTradeField.TotalTradeVolume = (double)pTrade->TotalTradeVolume;
			TALBERIAInsTradeField.OrderPrice = (double)pTrade->OrderPrice;
			TALBERIAInsTradeField.OrderVolume = (double)pTrade->OrderVolume;
			TALBERIAInsTradeField.OrderStatus = pTrade->OrderStatus;
			TALBERIAInsTradeField.TradeDate = (int)pTrade->TradeDate;
			TALBERIAInsTradeField.TradeTime = (int)pTrade->TradeTime;
			// Commission and the two close-profit fields are money amounts copied as double, with
			// no rounding applied here.
			TALBERIAInsTradeField.Commission = (double)pTrade->Commission;
			TALBERIAInsTradeField.UnderlyingInstrID = CCLRTools.PtrCharToString(pTrade->UnderlyingInstrID);
			TALBERIAInsTradeField.CombPositionID = CCLRTools.PtrCharToString(pTrade->CombPositionID);
			TALBERIAInsTradeField.ExchangeAccountID = CCLRTools.PtrCharToString(pTrade->ExchangeAccountID);
			TALBERIAInsTradeField.CloseProfit = (double)pTrade->CloseProfit;
			TALBERIAInsTradeField.CloseProfitByDate = (double)pTrade->CloseProfitByDate;
			TALBERIAInsTradeField.ProxyOperatorID = CCLRTools.PtrCharToString(pTrade->ProxyOperatorID);
			TALBERIAInsTradeField.ProjectID = CCLRTools.PtrCharToString(pTrade->ProjectID);
			TALBERIAInsTradeField.StrategyID = CCLRTools.PtrCharToString(pTrade->StrategyID);
		}
		// Forwards the trade object, or null, to OnRtnTrade.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnTrade(TALBERIAInsTradeField);
	}

	/// <summary>
	/// Exercise push. It maps a native exercise record into a TALBERIAInsExerciseField and forwards
	/// it to OnRtnExercise.
	/// </summary>
	internal static unsafe void InvokeOnRtnExercise(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsExerciseField* pExercise)
	{
		CLRHSInsTraderApi.TALBERIAInsExerciseField TALBERIAInsExerciseField = null;
		if (pExercise != null)
		{
			TALBERIAInsExerciseField = new CLRHSInsTraderApi.TALBERIAInsExerciseField();
			TALBERIAInsExerciseField.AccountID = CCLRTools.PtrCharToString(pExercise->AccountID);
			TALBERIAInsExerciseField.ExerciseOrderSysID = CCLRTools.PtrCharToString(pExercise->ExerciseOrderSysID);
			TALBERIAInsExerciseField.BrokerOrderID = CCLRTools.PtrCharToString(pExercise->BrokerOrderID);
			TALBERIAInsExerciseField.SessionID = (int)pExercise->SessionID;
			// ExerciseRef and SessionID are copied next to each other, so a handler can match this
			// push to an exercise request it sent.
			TALBERIAInsExerciseField.ExerciseRef = CCLRTools.PtrCharToString(pExercise->ExerciseRef);
			TALBERIAInsExerciseField.ExchangeID = CCLRTools.PtrCharToString(pExercise->ExchangeID);
			TALBERIAInsExerciseField.InstrumentID = CCLRTools.PtrCharToString(pExercise->InstrumentID);
			TALBERIAInsExerciseField.HedgeType = pExercise->HedgeType;
			TALBERIAInsExerciseField.ExerciseType = pExercise->ExerciseType;
			TALBERIAInsExerciseField.OrderVolume = (double)pExercise->OrderVolume;
			TALBERIAInsExerciseField.OrderStatus = pExercise->OrderStatus;
			TALBERIAInsExerciseField.InsertDate = (int)pExercise->InsertDate;
			TALBERIAInsExerciseField.InsertTime = (int)pExercise->InsertTime;
			TALBERIAInsExerciseField.ErrorMsg = CCLRTools.PtrCharToString(pExercise->ErrorMsg);
			TALBERIAInsExerciseField.UnderlyingInstrID = CCLRTools.PtrCharToString(pExercise->UnderlyingInstrID);
			TALBERIAInsExerciseField.OrderSource = pExercise->OrderSource;
			TALBERIAInsExerciseField.CloseFlag = pExercise->CloseFlag;
			TALBERIAInsExerciseField.OffsetFlag = pExercise->OffsetFlag;
			// Pre-frozen margin and commission are copied as double amounts, unchanged.
			TALBERIAInsExerciseField.ExercisePreFrozenMargin = (double)pExercise->ExercisePreFrozenMargin;
			TALBERIAInsExerciseField.ExercisePreFrozenCommission = (double)pExercise->ExercisePreFrozenCommission;
		}
		// Null pExercise results in a null argument here, as in the other methods.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnExercise(TALBERIAInsExerciseField);
	}

	/// <summary>
	/// Combination action push. It maps a native record into a TALBERIAInsCombActionField and calls
	/// OnRtnCombAction.
	/// </summary>
	internal static unsafe void InvokeOnRtnCombAction(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsCombActionField* pCombAction)
	{
		CLRHSInsTraderApi.TALBERIAInsCombActionField TALBERIAInsCombActionField = null;
		if (pCombAction != null)
		{
			TALBERIAInsCombActionField = new CLRHSInsTraderApi.TALBERIAInsCombActionField();
			TALBERIAInsCombActionField.AccountID = CCLRTools.PtrCharToString(pCombAction->AccountID);
			TALBERIAInsCombActionField.SessionID = (int)pCombAction->SessionID;
			// The native field ComOrderRef is copied into a managed member of the same name, so
			// any rename must change both sides together.
			TALBERIAInsCombActionField.ComOrderRef = CCLRTools.PtrCharToString(pCombAction->ComOrderRef);
			TALBERIAInsCombActionField.CombOrderSysID = CCLRTools.PtrCharToString(pCombAction->CombOrderSysID);
			TALBERIAInsCombActionField.CombPositionID = CCLRTools.PtrCharToString(pCombAction->CombPositionID);
			TALBERIAInsCombActionField.ExchangeID = CCLRTools.PtrCharToString(pCombAction->ExchangeID);
			TALBERIAInsCombActionField.InstrumentID = CCLRTools.PtrCharToString(pCombAction->InstrumentID);
			TALBERIAInsCombActionField.CombStrategyID = CCLRTools.PtrCharToString(pCombAction->CombStrategyID);
			TALBERIAInsCombActionField.Direction = pCombAction->Direction;
			TALBERIAInsCombActionField.CombDirection = pCombAction->CombDirection;
			TALBERIAInsCombActionField.HedgeType = pCombAction->HedgeType;
			TALBERIAInsCombActionField.OrderVolume = (double)pCombAction->OrderVolume;
			TALBERIAInsCombActionField.PositionMargin = (double)pCombAction->PositionMargin;
			TALBERIAInsCombActionField.OrderStatus = pCombAction->OrderStatus;
			TALBERIAInsCombActionField.TradingDay = (int)pCombAction->TradingDay;
			TALBERIAInsCombActionField.InsertDate = (int)pCombAction->InsertDate;
			TALBERIAInsCombActionField.InsertTime = (int)pCombAction->InsertTime;
			TALBERIAInsCombActionField.ErrorMsg = CCLRTools.PtrCharToString(pCombAction->ErrorMsg);
			TALBERIAInsCombActionField.OrderSource = pCombAction->OrderSource;
			// SecondHedgeType is copied next to HedgeType, so the managed object carries two hedge
			// values.
			TALBERIAInsCombActionField.SecondHedgeType = pCombAction->SecondHedgeType;
		}
		// Forwards the combination action object, or null, to OnRtnCombAction.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnCombAction(TALBERIAInsCombActionField);
	}

	/// <summary>
	/// Lock push. It copies the lock order fields of a native lock record into a
	/// TALBERIAInsLockField and calls OnRtnLock.
	/// </summary>
	internal static unsafe void InvokeOnRtnLock(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsLockField* pLock)
	{
		CLRHSInsTraderApi.TALBERIAInsLockField TALBERIAInsLockField = null;
		if (pLock != null)
		{
			TALBERIAInsLockField = new CLRHSInsTraderApi.TALBERIAInsLockField();
			TALBERIAInsLockField.AccountID = CCLRTools.PtrCharToString(pLock->AccountID);
			TALBERIAInsLockField.LockOrderSysID = CCLRTools.PtrCharToString(pLock->LockOrderSysID);
			TALBERIAInsLockField.SessionID = (int)pLock->SessionID;
			TALBERIAInsLockField.LockRef = CCLRTools.PtrCharToString(pLock->LockRef);
			TALBERIAInsLockField.ExchangeID = CCLRTools.PtrCharToString(pLock->ExchangeID);
			// Only UnderlyingInstrID is copied. This record has no InstrumentID field here, unlike
			// the order and trade records.
			TALBERIAInsLockField.UnderlyingInstrID = CCLRTools.PtrCharToString(pLock->UnderlyingInstrID);
			TALBERIAInsLockField.LockType = pLock->LockType;
			TALBERIAInsLockField.OrderVolume = (double)pLock->OrderVolume;
			TALBERIAInsLockField.OrderStatus = pLock->OrderStatus;
			TALBERIAInsLockField.TradingDay = (int)pLock->TradingDay;
			// Only TradingDay and InsertTime are copied as ints. No insert date is carried for
			// locks.
			TALBERIAInsLockField.InsertTime = (int)pLock->InsertTime;
			TALBERIAInsLockField.ErrorMsg = CCLRTools.PtrCharToString(pLock->ErrorMsg);
			TALBERIAInsLockField.OrderSource = pLock->OrderSource;
		}
		// Forwards the lock object, or null, to OnRtnLock.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnLock(TALBERIAInsLockField);
	}

	/// <summary>
	/// Instrument status push with five fields: three identifiers and two status values, passed to
	/// OnRtnInstrumentStatus.
	/// </summary>
	internal static unsafe void InvokeOnRtnInstrumentStatus(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsInstrumentStatusField* pInstrumentStatus)
	{
		CLRHSInsTraderApi.TALBERIAInsInstrumentStatusField TALBERIAInsInstrumentStatusField = null;
		if (pInstrumentStatus != null)
		{
			TALBERIAInsInstrumentStatusField = new CLRHSInsTraderApi.TALBERIAInsInstrumentStatusField();
			TALBERIAInsInstrumentStatusField.ExchangeID = CCLRTools.PtrCharToString(pInstrumentStatus->ExchangeID);
			TALBERIAInsInstrumentStatusField.ProductID = CCLRTools.PtrCharToString(pInstrumentStatus->ProductID);
			TALBERIAInsInstrumentStatusField.InstrumentID = CCLRTools.PtrCharToString(pInstrumentStatus->InstrumentID);
			// The trade status and trading flag are assigned directly, with no mapping or
			// validation of their values.
			TALBERIAInsInstrumentStatusField.InstrumentTradeStatus = pInstrumentStatus->InstrumentTradeStatus;
			TALBERIAInsInstrumentStatusField.TradingFlag = pInstrumentStatus->TradingFlag;
		}
		// The handler receives null when the native pointer is null.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnInstrumentStatus(TALBERIAInsInstrumentStatusField);
	}

	/// <summary>
	/// Transfer push. It maps a native transfer record into a TALBERIAInsTransferField and calls
	/// OnRtnTransfer.
	/// </summary>
	internal static unsafe void InvokeOnRtnTransfer(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsTransferField* pTransfer)
	{
		CLRHSInsTraderApi.TALBERIAInsTransferField TALBERIAInsTransferField = null;
		if (pTransfer != null)
		{
			TALBERIAInsTransferField = new CLRHSInsTraderApi.TALBERIAInsTransferField();
			TALBERIAInsTransferField.AccountID = CCLRTools.PtrCharToString(pTransfer->AccountID);
			TALBERIAInsTransferField.TransferSerialID = (int)pTransfer->TransferSerialID;
			// CurrencyID is assigned directly rather than through PtrCharToString, so its native
			// field is not treated as a char pointer here.
			TALBERIAInsTransferField.CurrencyID = pTransfer->CurrencyID;
			TALBERIAInsTransferField.BankID = CCLRTools.PtrCharToString(pTransfer->BankID);
			TALBERIAInsTransferField.BankName = CCLRTools.PtrCharToString(pTransfer->BankName);
			TALBERIAInsTransferField.BusinessName = CCLRTools.PtrCharToString(pTransfer->BusinessName);
			// OccurBalance and PostBalance are copied as double as they are. No check ties
			// PostBalance to OccurBalance.
			TALBERIAInsTransferField.OccurBalance = (double)pTransfer->OccurBalance;
			TALBERIAInsTransferField.PostBalance = (double)pTransfer->PostBalance;
			TALBERIAInsTransferField.TransferTime = (int)pTransfer->TransferTime;
			TALBERIAInsTransferField.TransferStatus = pTransfer->TransferStatus;
			TALBERIAInsTransferField.TransferSource = pTransfer->TransferSource;
			TALBERIAInsTransferField.Remarks = CCLRTools.PtrCharToString(pTransfer->Remarks);
			TALBERIAInsTransferField.TradingDay = (int)pTransfer->TradingDay;
			// TransferOccasion is converted as text even though it is listed after the numeric
			// TradingDay, so its managed type is string.
			TALBERIAInsTransferField.TransferOccasion = CCLRTools.PtrCharToString(pTransfer->TransferOccasion);
		}
		// Forwards the transfer object, or null, to OnRtnTransfer.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnTransfer(TALBERIAInsTransferField);
	}

	/// <summary>
	/// Client notice push. It converts the message title, body, type and timestamp and calls
	/// OnRtnClientNotice.
	/// </summary>
	internal static unsafe void InvokeOnRtnClientNotice(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsClientNoticeField* pClientNotice)
	{
		CLRHSInsTraderApi.TALBERIAInsClientNoticeField TALBERIAInsClientNoticeField = null;
		if (pClientNotice != null)
		{
			TALBERIAInsClientNoticeField = new CLRHSInsTraderApi.TALBERIAInsClientNoticeField();
			TALBERIAInsClientNoticeField.AccountID = CCLRTools.PtrCharToString(pClientNotice->AccountID);
			// MsgBody and MsgTitle are converted with the same helper as short identifiers. No
			// length limit is applied in this method.
			TALBERIAInsClientNoticeField.MsgBody = CCLRTools.PtrCharToString(pClientNotice->MsgBody);
			TALBERIAInsClientNoticeField.MsgTitle = CCLRTools.PtrCharToString(pClientNotice->MsgTitle);
			TALBERIAInsClientNoticeField.MsgType = pClientNotice->MsgType;
			TALBERIAInsClientNoticeField.MsgDate = (int)pClientNotice->MsgDate;
			TALBERIAInsClientNoticeField.MsgTime = (int)pClientNotice->MsgTime;
		}
		// Forwards the notice object, or null, to OnRtnClientNotice.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnClientNotice(TALBERIAInsClientNoticeField);
	}

	/// <summary>
	/// Option offset serial push. It copies nine fields into a TALBERIAInsOptOffsetSerialField and
	/// calls OnRtnOptOffsetSerial.
	/// </summary>
	internal static unsafe void InvokeOnRtnOptOffsetSerial(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsOptOffsetSerialField* pOptOffsetSerial)
	{
		CLRHSInsTraderApi.TALBERIAInsOptOffsetSerialField TALBERIAInsOptOffsetSerialField = null;
		if (pOptOffsetSerial != null)
		{
			TALBERIAInsOptOffsetSerialField = new CLRHSInsTraderApi.TALBERIAInsOptOffsetSerialField();
			TALBERIAInsOptOffsetSerialField.AccountID = CCLRTools.PtrCharToString(pOptOffsetSerial->AccountID);
			TALBERIAInsOptOffsetSerialField.ExchangeID = CCLRTools.PtrCharToString(pOptOffsetSerial->ExchangeID);
			TALBERIAInsOptOffsetSerialField.InstrumentID = CCLRTools.PtrCharToString(pOptOffsetSerial->InstrumentID);
			TALBERIAInsOptOffsetSerialField.OrderVolume = (double)pOptOffsetSerial->OrderVolume;
			// SelfCloseType and SetSelfCloseType are two distinct native fields, and both are
			// copied directly.
			TALBERIAInsOptOffsetSerialField.SelfCloseType = pOptOffsetSerial->SelfCloseType;
			TALBERIAInsOptOffsetSerialField.OrderStatus = pOptOffsetSerial->OrderStatus;
			TALBERIAInsOptOffsetSerialField.SetSelfCloseType = pOptOffsetSerial->SetSelfCloseType;
			TALBERIAInsOptOffsetSerialField.MsgContent = CCLRTools.PtrCharToString(pOptOffsetSerial->MsgContent);
			TALBERIAInsOptOffsetSerialField.OrderSysID = CCLRTools.PtrCharToString(pOptOffsetSerial->OrderSysID);
		}
		// Forwards the object, or null, to OnRtnOptOffsetSerial.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnOptOffsetSerial(TALBERIAInsOptOffsetSerialField);
	}

	/// <summary>
	/// Quote push. It copies shared identifiers plus bid-side and ask-side order details into one
	/// TALBERIAInsQuoteField and calls OnRtnQuote.
	/// </summary>
	internal static unsafe void InvokeOnRtnQuote(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsQuoteField* pQuote)
	{
		CLRHSInsTraderApi.TALBERIAInsQuoteField TALBERIAInsQuoteField = null;
		if (pQuote != null)
		{
			TALBERIAInsQuoteField = new CLRHSInsTraderApi.TALBERIAInsQuoteField();
			TALBERIAInsQuoteField.AccountID = CCLRTools.PtrCharToString(pQuote->AccountID);
			TALBERIAInsQuoteField.ExchangeID = CCLRTools.PtrCharToString(pQuote->ExchangeID);
			TALBERIAInsQuoteField.InstrumentID = CCLRTools.PtrCharToString(pQuote->InstrumentID);
			TALBERIAInsQuoteField.QuoteBrokerID = CCLRTools.PtrCharToString(pQuote->QuoteBrokerID);
			TALBERIAInsQuoteField.OrderStatus = pQuote->OrderStatus;
			// The bid and ask sides are copied as parallel groups of offset, hedge, price and
			// volume. A field added to one side needs its pair added to the other to keep the
			// object symmetric.
			TALBERIAInsQuoteField.BidOffsetFlag = pQuote->BidOffsetFlag;
			TALBERIAInsQuoteField.BidHedgeType = pQuote->BidHedgeType;
			TALBERIAInsQuoteField.BidOrderPrice = (double)pQuote->BidOrderPrice;
			TALBERIAInsQuoteField.BidOrderVolume = (double)pQuote->BidOrderVolume;
			TALBERIAInsQuoteField.AskOffsetFlag = pQuote->AskOffsetFlag;
			TALBERIAInsQuoteField.AskHedgeType = pQuote->AskHedgeType;
			TALBERIAInsQuoteField.AskOrderPrice = (double)pQuote->AskOrderPrice;
			TALBERIAInsQuoteField.AskOrderVolume = (double)pQuote->AskOrderVolume;
			TALBERIAInsQuoteField.QuoteRef = CCLRTools.PtrCharToString(pQuote->QuoteRef);
			TALBERIAInsQuoteField.ForQuoteSysID = CCLRTools.PtrCharToString(pQuote->ForQuoteSysID);
			TALBERIAInsQuoteField.ErrorMsg = CCLRTools.PtrCharToString(pQuote->ErrorMsg);
			TALBERIAInsQuoteField.QuoteSysID = CCLRTools.PtrCharToString(pQuote->QuoteSysID);
			// Each side's exchange order id, broker order id and order reference are copied
			// separately, so the handler can follow either leg by itself.
			TALBERIAInsQuoteField.BidOrderSysID = CCLRTools.PtrCharToString(pQuote->BidOrderSysID);
			TALBERIAInsQuoteField.AskOrderSysID = CCLRTools.PtrCharToString(pQuote->AskOrderSysID);
			TALBERIAInsQuoteField.BidBrokerOrderID = CCLRTools.PtrCharToString(pQuote->BidBrokerOrderID);
			TALBERIAInsQuoteField.AskBrokerOrderID = CCLRTools.PtrCharToString(pQuote->AskBrokerOrderID);
			TALBERIAInsQuoteField.BidOrderRef = CCLRTools.PtrCharToString(pQuote->BidOrderRef);
			TALBERIAInsQuoteField.AskOrderRef = CCLRTools.PtrCharToString(pQuote->AskOrderRef);
			TALBERIAInsQuoteField.SessionID = (int)pQuote->SessionID;
			TALBERIAInsQuoteField.TradingDay = (int)pQuote->TradingDay;
			TALBERIAInsQuoteField.InsertDate = (int)pQuote->InsertDate;
			TALBERIAInsQuoteField.InsertTime = (int)pQuote->InsertTime;
			TALBERIAInsQuoteField.ReportTime = (int)pQuote->ReportTime;
			TALBERIAInsQuoteField.TopOrderType = pQuote->TopOrderType;
		}
		// Forwards the quote object, or null, to OnRtnQuote.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnQuote(TALBERIAInsQuoteField);
	}

	/// <summary>
	/// Account risk push. It copies identifiers, risk flags and risk text into a
	/// TALBERIAInsTradingAccountRiskField and calls OnRtnTradingAccountRisk.
	/// </summary>
	internal static unsafe void InvokeOnRtnTradingAccountRisk(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsTradingAccountRiskField* pTradingAccountRisk)
	{
		CLRHSInsTraderApi.TALBERIAInsTradingAccountRiskField TALBERIAInsTradingAccountRiskField = null;
		if (pTradingAccountRisk != null)
		{
			TALBERIAInsTradingAccountRiskField = new CLRHSInsTraderApi.TALBERIAInsTradingAccountRiskField();
			TALBERIAInsTradingAccountRiskField.AccountID = CCLRTools.PtrCharToString(pTradingAccountRisk->AccountID);
			TALBERIAInsTradingAccountRiskField.ExchangeID = CCLRTools.PtrCharToString(pTradingAccountRisk->ExchangeID);
			TALBERIAInsTradingAccountRiskField.InstrumentID = CCLRTools.PtrCharToString(pTradingAccountRisk->InstrumentID);
			TALBERIAInsTradingAccountRiskField.ProductID = CCLRTools.PtrCharToString(pTradingAccountRisk->ProductID);
			TALBERIAInsTradingAccountRiskField.TradingRiskID = CCLRTools.PtrCharToString(pTradingAccountRisk->TradingRiskID);
			TALBERIAInsTradingAccountRiskField.RiskFlag = pTradingAccountRisk->RiskFlag;
			TALBERIAInsTradingAccountRiskField.TradingRiskType = pTradingAccountRisk->TradingRiskType;
			// RiskContent is converted to a managed string like the identifiers above.
			TALBERIAInsTradingAccountRiskField.RiskContent = CCLRTools.PtrCharToString(pTradingAccountRisk->RiskContent);
		}
		// Forwards the risk object, or null, to OnRtnTradingAccountRisk.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnTradingAccountRisk(TALBERIAInsTradingAccountRiskField);
	}

	/// <summary>
	/// Extended quote push. Unlike the plain quote above, it also carries traded and cancelled
	/// volume and a separate order status for each side, then calls OnRtnQuoteEx.
	/// </summary>
	internal static unsafe void InvokeOnRtnQuoteEx(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsQuoteExField* pQuoteEx)
	{
		CLRHSInsTraderApi.TALBERIAInsQuoteExField TALBERIAInsQuoteExField = null;
		if (pQuoteEx != null)
		{
			TALBERIAInsQuoteExField = new CLRHSInsTraderApi.TALBERIAInsQuoteExField();
			TALBERIAInsQuoteExField.AccountID = CCLRTools.PtrCharToString(pQuoteEx->AccountID);
			TALBERIAInsQuoteExField.ExchangeID = CCLRTools.PtrCharToString(pQuoteEx->ExchangeID);
			TALBERIAInsQuoteExField.InstrumentID = CCLRTools.PtrCharToString(pQuoteEx->InstrumentID);
			TALBERIAInsQuoteExField.QuoteBrokerID = CCLRTools.PtrCharToString(pQuoteEx->QuoteBrokerID);
			TALBERIAInsQuoteExField.BidOffsetFlag = pQuoteEx->BidOffsetFlag;
			TALBERIAInsQuoteExField.BidOrderPrice = (double)pQuoteEx->BidOrderPrice;
			TALBERIAInsQuoteExField.BidOrderVolume = (double)pQuoteEx->BidOrderVolume;
			// For each side, the trade price, trade volume and cancel volume are copied next to
			// the order volume. For example, 10 ordered with 4 traded and 6 cancelled arrives as
			// 10.0, 4.0 and 6.0.
			TALBERIAInsQuoteExField.BidTradePrice = (double)pQuoteEx->BidTradePrice;
			TALBERIAInsQuoteExField.BidTradeVolume = (double)pQuoteEx->BidTradeVolume;
			TALBERIAInsQuoteExField.BidCancelVolume = (double)pQuoteEx->BidCancelVolume;
			TALBERIAInsQuoteExField.BidBrokerOrderID = CCLRTools.PtrCharToString(pQuoteEx->BidBrokerOrderID);
			TALBERIAInsQuoteExField.BidOrderStatus = pQuoteEx->BidOrderStatus;
			TALBERIAInsQuoteExField.AskOffsetFlag = pQuoteEx->AskOffsetFlag;
			TALBERIAInsQuoteExField.AskOrderPrice = (double)pQuoteEx->AskOrderPrice;
			TALBERIAInsQuoteExField.AskOrderVolume = (double)pQuoteEx->AskOrderVolume;
			TALBERIAInsQuoteExField.AskTradePrice = (double)pQuoteEx->AskTradePrice;
			TALBERIAInsQuoteExField.AskTradeVolume = (double)pQuoteEx->AskTradeVolume;
			TALBERIAInsQuoteExField.AskCancelVolume = (double)pQuoteEx->AskCancelVolume;
			TALBERIAInsQuoteExField.AskOrderStatus = pQuoteEx->AskOrderStatus;
			TALBERIAInsQuoteExField.AskBrokerOrderID = CCLRTools.PtrCharToString(pQuoteEx->AskBrokerOrderID);
			TALBERIAInsQuoteExField.ErrorMsg = CCLRTools.PtrCharToString(pQuoteEx->ErrorMsg);
			TALBERIAInsQuoteExField.TradingDay = (int)pQuoteEx->TradingDay;
			TALBERIAInsQuoteExField.InsertDate = (int)pQuoteEx->InsertDate;
			TALBERIAInsQuoteExField.InsertTime = (int)pQuoteEx->InsertTime;
			TALBERIAInsQuoteExField.ReportTime = (int)pQuoteEx->ReportTime;
			// SessionID is copied after the time fields. The order of assignments does not affect
			// the result, because each reads a different native field.
			TALBERIAInsQuoteExField.SessionID = (int)pQuoteEx->SessionID;
			TALBERIAInsQuoteExField.UnderlyingInstrID = CCLRTools.PtrCharToString(pQuoteEx->UnderlyingInstrID);
		}
		// Forwards the extended quote, or null, to OnRtnQuoteEx.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnQuoteEx(TALBERIAInsQuoteExField);
	}

	/// <summary>
	/// Conditional order push. It copies the order fields, the trigger settings, the condition id
	/// and status, and the timestamps into a TALBERIAInsConditionField, then calls OnRtnCondition.
	/// </summary>
	internal static unsafe void InvokeOnRtnCondition(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* spiImpl, CHSInsConditionField* pCondition)
	{
		CLRHSInsTraderApi.TALBERIAInsConditionField TALBERIAInsConditionField = null;
		if (pCondition != null)
		{
			TALBERIAInsConditionField = new CLRHSInsTraderApi.TALBERIAInsConditionField();
			TALBERIAInsConditionField.AccountID = CCLRTools.PtrCharToString(pCondition->AccountID);
			TALBERIAInsConditionField.OrderSysID = CCLRTools.PtrCharToString(pCondition->OrderSysID);
			TALBERIAInsConditionField.ExchangeID = CCLRTools.PtrCharToString(pCondition->ExchangeID);
			TALBERIAInsConditionField.InstrumentID = CCLRTools.PtrCharToString(pCondition->InstrumentID);
			TALBERIAInsConditionField.Direction = pCondition->Direction;
			TALBERIAInsConditionField.OffsetFlag = pCondition->OffsetFlag;
			TALBERIAInsConditionField.HedgeType = pCondition->HedgeType;
			TALBERIAInsConditionField.OrderPrice = (double)pCondition->OrderPrice;
			TALBERIAInsConditionField.OrderVolume = (double)pCondition->OrderVolume;
			TALBERIAInsConditionField.OrderCommand = pCondition->OrderCommand;
			TALBERIAInsConditionField.MinVolume = (double)pCondition->MinVolume;
			TALBERIAInsConditionField.SpringPrice = (double)pCondition->SpringPrice;
			TALBERIAInsConditionField.SwapOrderFlag = pCondition->SwapOrderFlag;
			// The trigger settings are copied field by field: three type values assigned directly,
			// with price and times widened to double.
			TALBERIAInsConditionField.ContingentConditionType = pCondition->ContingentConditionType;
			TALBERIAInsConditionField.ContingentPriceType = pCondition->ContingentPriceType;
			TALBERIAInsConditionField.ContingentType = pCondition->ContingentType;
			TALBERIAInsConditionField.ContingentPrice = (double)pCondition->ContingentPrice;
			TALBERIAInsConditionField.ContingentTimes = (double)pCondition->ContingentTimes;
			TALBERIAInsConditionField.OrderPriceType = (double)pCondition->OrderPriceType;
			TALBERIAInsConditionField.PriceFloatTicks = (double)pCondition->PriceFloatTicks;
			// ActiveDate is copied as an int like the insert and contingent dates and times below.
			TALBERIAInsConditionField.ActiveDate = (int)pCondition->ActiveDate;
			TALBERIAInsConditionField.ConditionID = CCLRTools.PtrCharToString(pCondition->ConditionID);
			TALBERIAInsConditionField.ConditionStatus = pCondition->ConditionStatus;
			TALBERIAInsConditionField.InsertDate = (int)pCondition->InsertDate;
			TALBERIAInsConditionField.InsertTime = (int)pCondition->InsertTime;
			TALBERIAInsConditionField.ContingentDate = (int)pCondition->ContingentDate;
			TALBERIAInsConditionField.ContingentTime = (int)pCondition->ContingentTime;
			TALBERIAInsConditionField.ErrorMsg = CCLRTools.PtrCharToString(pCondition->ErrorMsg);
		}
		// Forwards the condition object, or null, to OnRtnCondition. This is the last dispatch in
		// this class part.
		yj((hd*)((byte*)spiImpl + 4)).OnRtnCondition(TALBERIAInsConditionField);
	}
}
