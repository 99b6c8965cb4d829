/*
 * Turns native reply callbacks into managed objects and forwards them. The replies covered are
 * delivery, exercise, lock and combination-action history queries, plus condition and stop-loss
 * order replies. Each method reads an optional error block and an optional reply struct field by
 * field at fixed byte offsets and fills the matching TALBERIA* object. It then passes both
 * objects, the request ID and the last flag to one On... method of the object that yj returns for
 * the address four bytes into c. A null native pointer becomes a null managed argument, and the
 * forwarding call is made either way. The methods keep no state of their own and act only on their
 * arguments.
 */
using System;
using System.Runtime.InteropServices;
using CLRHSInsTraderApi;

internal partial class Module1
{
	/// <summary>
	/// Handles delivery replies and forwards them to OnRspQryHisDeliver. bIsLast arrives as a
	/// one-byte boolean (UnmanagedType.U1). c, the reply struct and the error block are raw native
	/// pointers that must stay valid until this method returns, because every field is read from
	/// them directly.
	/// </summary>
	internal static unsafe void xj(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryHisDeliverField* pRspQryHisDeliver, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		// The error block is optional: when pRspInfo is null the callback gets null, not an empty
		// error object, so receivers must test for null before reading ErrorID.
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			// ErrorID is the int at byte 0 of the error block and ErrorMsg is the text starting at
			// byte 4, right after it; every method here repeats these two reads.
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		// Stays null when pRspQryHisDeliver is null, and the forwarding call below still runs.
		TALBERIAInsRspQryHisDeliverField value = null;
		if (pRspQryHisDeliver != null)
		{
			value = new TALBERIAInsRspQryHisDeliverField();
			// Offsets are added to an IntPtr, so they count bytes, not struct elements. AccountID
			// starts at byte 0 and TradeID at 19, which leaves 19 bytes for the account text.
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQryHisDeliver);
			// Each text field's room is the gap to the next offset: TradeID, OrderSysID and
			// BrokerOrderID start 32 bytes apart (19, 51, 83), ExchangeID gets 5 bytes (115 to
			// 119) and InstrumentID 81 (120 to 200).
			value.TradeID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 19)));
			value.OrderSysID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 51)));
			value.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 83)));
			value.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 115)));
			value.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 120)));
			value.InstrumentName = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 201)));
			// The four codes at 330 to 333 are single bytes, read as sbyte and stored without
			// translation.
			value.Direction = *(sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 330));
			value.OffsetFlag = *(sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 331));
			value.PositionType = *(sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 332));
			value.HedgeType = *(sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 333));
			// Bytes 334 to 399 hold BusinessName and any padding, so the first double starts at
			// 400, a multiple of 8.
			value.BusinessName = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 334)));
			// Volumes are read as doubles, like the prices and amounts, not as integers.
			value.TradeVolume = *(double*)((void*)((IntPtr)pRspQryHisDeliver + 400));
			value.TradePrice = *(double*)((void*)((IntPtr)pRspQryHisDeliver + 408));
			// TradingDay and ReportTime are two ints packed into the eight bytes between
			// TradePrice (408 to 415) and TradeBalance (424). After TradeTime at 432, bytes 436 to
			// 439 are left unread so that PostBalance sits at 440.
			value.TradingDay = *(int*)((void*)((IntPtr)pRspQryHisDeliver + 416));
			value.ReportTime = *(int*)((void*)((IntPtr)pRspQryHisDeliver + 420));
			value.TradeBalance = *(double*)((void*)((IntPtr)pRspQryHisDeliver + 424));
			value.TradeTime = *(int*)((void*)((IntPtr)pRspQryHisDeliver + 432));
			value.PostBalance = *(double*)((void*)((IntPtr)pRspQryHisDeliver + 440));
			value.PostVolume = *(double*)((void*)((IntPtr)pRspQryHisDeliver + 448));
			value.Commission = *(double*)((void*)((IntPtr)pRspQryHisDeliver + 456));
			value.StampDuty = *(double*)((void*)((IntPtr)pRspQryHisDeliver + 464));
			value.TransferFee = *(double*)((void*)((IntPtr)pRspQryHisDeliver + 472));
			value.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisDeliver + 480)));
		}
		// Both managed arguments are fully built before this call, and only managed objects, the
		// request ID and the flag are passed on. The address given to yj is four bytes past the
		// start of c, counted in bytes through IntPtr.
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspQryHisDeliver(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles exercise replies for OnRspQryHisExercise. Its layout is its own even for shared
	/// names: ExchangeID is at 89 here but at 115 in the delivery record, so offsets cannot be
	/// copied between methods.
	/// </summary>
	internal static unsafe void xk(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryHisExerciseField* pRspQryHisExercise, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsRspQryHisExerciseField value = null;
		if (pRspQryHisExercise != null)
		{
			value = new TALBERIAInsRspQryHisExerciseField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQryHisExercise);
			value.ExerciseOrderSysID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisExercise + 19)));
			// SessionID is an int at 52, a four-byte boundary, so bytes 19 to 51 hold
			// ExerciseOrderSysID and any padding.
			value.SessionID = *(int*)((void*)((IntPtr)pRspQryHisExercise + 52));
			value.ExerciseRef = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisExercise + 56)));
			value.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisExercise + 89)));
			value.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisExercise + 94)));
			// InstrumentID spans 94 to 174, 81 bytes as in the delivery record. HedgeType and
			// ExerciseType follow as single bytes, and bytes 177 to 183 are skipped so that
			// OrderVolume lands on 184.
			value.HedgeType = *(sbyte*)((void*)((IntPtr)pRspQryHisExercise + 175));
			value.ExerciseType = *(sbyte*)((void*)((IntPtr)pRspQryHisExercise + 176));
			value.OrderVolume = *(double*)((void*)((IntPtr)pRspQryHisExercise + 184));
			// OrderStatus at 192 is followed by three unread bytes, and InsertDate begins at 196.
			value.OrderStatus = *(sbyte*)((void*)((IntPtr)pRspQryHisExercise + 192));
			value.InsertDate = *(int*)((void*)((IntPtr)pRspQryHisExercise + 196));
			value.InsertTime = *(int*)((void*)((IntPtr)pRspQryHisExercise + 200));
			// The record's own ErrorMsg runs from 204 to 459, 256 bytes. It is separate from the
			// ErrorMsg in pRspInfo, and the two are read independently.
			value.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisExercise + 204)));
			value.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisExercise + 460)));
			// The three flags at 541 to 543 come directly after the 81-byte UnderlyingInstrID (460
			// to 540).
			value.OrderSource = *(sbyte*)((void*)((IntPtr)pRspQryHisExercise + 541));
			value.CloseFlag = *(sbyte*)((void*)((IntPtr)pRspQryHisExercise + 542));
			value.OffsetFlag = *(sbyte*)((void*)((IntPtr)pRspQryHisExercise + 543));
		}
		// Runs even when one or both native pointers were null, passing null for each missing
		// part.
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspQryHisExercise(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles lock replies for OnRspQryHisLock, with the same error-block handling and forwarding
	/// pattern as the methods above.
	/// </summary>
	internal static unsafe void xl(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryHisLockField* pRspQryHisLock, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsRspQryHisLockField value = null;
		if (pRspQryHisLock != null)
		{
			value = new TALBERIAInsRspQryHisLockField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQryHisLock);
			value.LockOrderSysID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisLock + 19)));
			value.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisLock + 51)));
			// UnderlyingInstrID takes 81 bytes (56 to 136). LockType is the byte at 137, and bytes
			// 138 to 143 are left unread so that OrderVolume sits on 144.
			value.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisLock + 56)));
			value.LockType = *(sbyte*)((void*)((IntPtr)pRspQryHisLock + 137));
			value.OrderVolume = *(double*)((void*)((IntPtr)pRspQryHisLock + 144));
			value.OrderStatus = *(sbyte*)((void*)((IntPtr)pRspQryHisLock + 152));
			// After the two ints at 156 and 160, the record's ErrorMsg fills 164 to 419 (256
			// bytes), and OrderSource is the single byte at 420.
			value.TradingDay = *(int*)((void*)((IntPtr)pRspQryHisLock + 156));
			value.InsertTime = *(int*)((void*)((IntPtr)pRspQryHisLock + 160));
			value.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisLock + 164)));
			value.OrderSource = *(sbyte*)((void*)((IntPtr)pRspQryHisLock + 420));
		}
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspQryHisLock(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles combination-action replies for OnRspQryHisCombAction.
	/// </summary>
	internal static unsafe void xm(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryHisCombActionField* pRspQryHisCombAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsRspQryHisCombActionField value = null;
		if (pRspQryHisCombAction != null)
		{
			value = new TALBERIAInsRspQryHisCombActionField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQryHisCombAction);
			value.CombOrderSysID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 19)));
			// CombPositionID is given 33 bytes (51 to 83), one more than CombOrderSysID's 32 (19
			// to 50), before ExchangeID at 84.
			value.CombPositionID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 51)));
			value.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 84)));
			value.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 89)));
			// CombStrategyID spans 170 to 178, 9 bytes. The three codes at 179 to 181 follow, then
			// bytes 182 and 183 are skipped to align OrderVolume at 184.
			value.CombStrategyID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 170)));
			value.Direction = *(sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 179));
			value.CombDirection = *(sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 180));
			value.HedgeType = *(sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 181));
			value.OrderVolume = *(double*)((void*)((IntPtr)pRspQryHisCombAction + 184));
			// OrderStatus at 192 is followed by three unread bytes. Then come three consecutive
			// ints: TradingDay, InsertDate and InsertTime at 196, 200 and 204.
			value.OrderStatus = *(sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 192));
			value.TradingDay = *(int*)((void*)((IntPtr)pRspQryHisCombAction + 196));
			value.InsertDate = *(int*)((void*)((IntPtr)pRspQryHisCombAction + 200));
			value.InsertTime = *(int*)((void*)((IntPtr)pRspQryHisCombAction + 204));
			value.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 208)));
			// OrderSource is the byte right after the 256-byte ErrorMsg (208 to 463).
			value.OrderSource = *(sbyte*)((void*)((IntPtr)pRspQryHisCombAction + 464));
		}
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspQryHisCombAction(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles condition-insert replies for OnRspConditionInsert. Here ExchangeID follows AccountID
	/// directly at 19, and no order system ID is read.
	/// </summary>
	internal static unsafe void xn(CCLRHSInsTraderSpi_impl* c, CHSInsRspConditionInsertField* pRspConditionInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsRspConditionInsertField value = null;
		if (pRspConditionInsert != null)
		{
			value = new TALBERIAInsRspConditionInsertField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspConditionInsert);
			value.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspConditionInsert + 19)));
			// Bytes 24 to 111 hold InstrumentID and any padding; OrderVolume then starts on the
			// eight-byte boundary at 112.
			value.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspConditionInsert + 24)));
			value.OrderVolume = *(double*)((void*)((IntPtr)pRspConditionInsert + 112));
			value.OrderPrice = *(double*)((void*)((IntPtr)pRspConditionInsert + 120));
			value.Direction = *(sbyte*)((void*)((IntPtr)pRspConditionInsert + 128));
			value.OffsetFlag = *(sbyte*)((void*)((IntPtr)pRspConditionInsert + 129));
			value.HedgeType = *(sbyte*)((void*)((IntPtr)pRspConditionInsert + 130));
			// OrderCommand is an int at 132, after the three flag bytes at 128 to 130 and one
			// skipped byte.
			value.OrderCommand = *(int*)((void*)((IntPtr)pRspConditionInsert + 132));
			value.MinVolume = *(double*)((void*)((IntPtr)pRspConditionInsert + 136));
			value.SpringPrice = *(double*)((void*)((IntPtr)pRspConditionInsert + 144));
			value.SwapOrderFlag = *(sbyte*)((void*)((IntPtr)pRspConditionInsert + 152));
			// SwapOrderFlag and the three Contingent* codes fill bytes 152 to 155. Bytes 156 to
			// 159 are unread so that ContingentPrice starts at 160.
			value.ContingentConditionType = *(sbyte*)((void*)((IntPtr)pRspConditionInsert + 153));
			value.ContingentPriceType = *(sbyte*)((void*)((IntPtr)pRspConditionInsert + 154));
			value.ContingentType = *(sbyte*)((void*)((IntPtr)pRspConditionInsert + 155));
			value.ContingentPrice = *(double*)((void*)((IntPtr)pRspConditionInsert + 160));
			value.ContingentTimes = *(double*)((void*)((IntPtr)pRspConditionInsert + 168));
			// OrderPriceType is read as an eight-byte double, not a one-byte code. The next field
			// starts 8 bytes later at 184, which matches that width.
			value.OrderPriceType = *(double*)((void*)((IntPtr)pRspConditionInsert + 176));
			value.PriceFloatTicks = *(double*)((void*)((IntPtr)pRspConditionInsert + 184));
			value.ActiveDate = *(int*)((void*)((IntPtr)pRspConditionInsert + 192));
			// ConditionID takes 32 bytes (196 to 227). ConditionStatus is the byte at 228, and
			// three skipped bytes come before the ints at 232 and 236.
			value.ConditionID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspConditionInsert + 196)));
			value.ConditionStatus = *(sbyte*)((void*)((IntPtr)pRspConditionInsert + 228));
			value.InsertDate = *(int*)((void*)((IntPtr)pRspConditionInsert + 232));
			value.InsertTime = *(int*)((void*)((IntPtr)pRspConditionInsert + 236));
		}
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspConditionInsert(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles condition status-action replies. The record is small: AccountID at 0, a status byte
	/// at 19 and ConditionID from 20. The status comes before the ID here, the reverse of the
	/// insert record.
	/// </summary>
	internal static unsafe void xo(CCLRHSInsTraderSpi_impl* c, CHSInsRspConditionStatusActionField* pRspConditionStatusAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsRspConditionStatusActionField value = null;
		if (pRspConditionStatusAction != null)
		{
			value = new TALBERIAInsRspConditionStatusActionField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspConditionStatusAction);
			value.ConditionStatus = *(sbyte*)((void*)((IntPtr)pRspConditionStatusAction + 19));
			value.ConditionID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspConditionStatusAction + 20)));
		}
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspConditionStatusAction(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles condition-action replies. No exchange or instrument is read; bytes 19 to 23 are
	/// skipped and OrderVolume starts at 24, followed by OrderPrice at 32.
	/// </summary>
	internal static unsafe void xp(CCLRHSInsTraderSpi_impl* c, CHSInsRspConditionActionField* pRspConditionAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsRspConditionActionField value = null;
		if (pRspConditionAction != null)
		{
			value = new TALBERIAInsRspConditionActionField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspConditionAction);
			value.OrderVolume = *(double*)((void*)((IntPtr)pRspConditionAction + 24));
			value.OrderPrice = *(double*)((void*)((IntPtr)pRspConditionAction + 32));
			// ConditionID spans 40 to 71. The three contingent codes sit at 72 to 74, and bytes 75
			// to 79 are skipped before ContingentPrice at 80.
			value.ConditionID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspConditionAction + 40)));
			value.ContingentConditionType = *(sbyte*)((void*)((IntPtr)pRspConditionAction + 72));
			value.ContingentPriceType = *(sbyte*)((void*)((IntPtr)pRspConditionAction + 73));
			value.ContingentType = *(sbyte*)((void*)((IntPtr)pRspConditionAction + 74));
			value.ContingentPrice = *(double*)((void*)((IntPtr)pRspConditionAction + 80));
			value.ContingentTimes = *(double*)((void*)((IntPtr)pRspConditionAction + 88));
			value.OrderPriceType = *(double*)((void*)((IntPtr)pRspConditionAction + 96));
			value.PriceFloatTicks = *(double*)((void*)((IntPtr)pRspConditionAction + 104));
			value.ActiveDate = *(int*)((void*)((IntPtr)pRspConditionAction + 112));
			// ConditionStatus is the byte at 116, after the int ActiveDate at 112; three skipped
			// bytes follow before InsertDate at 120.
			value.ConditionStatus = *(sbyte*)((void*)((IntPtr)pRspConditionAction + 116));
			value.InsertDate = *(int*)((void*)((IntPtr)pRspConditionAction + 120));
			value.InsertTime = *(int*)((void*)((IntPtr)pRspConditionAction + 124));
		}
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspConditionAction(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles condition query results. The record holds every field of the condition-insert reply
	/// plus OrderSysID, ContingentDate, ContingentTime and ErrorMsg. Because OrderSysID is inserted
	/// at 19, each shared field after AccountID sits exactly 32 bytes later: ExchangeID 51 versus
	/// 19, OrderVolume 144 versus 112, InsertTime 268 versus 236.
	/// </summary>
	internal static unsafe void xq(CCLRHSInsTraderSpi_impl* c, CHSInsConditionField* pRspQryCondition, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsConditionField value = null;
		if (pRspQryCondition != null)
		{
			value = new TALBERIAInsConditionField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspQryCondition);
			// InstrumentID starts at 56, and bytes up to 143 hold it and any padding.
			value.OrderSysID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryCondition + 19)));
			value.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryCondition + 51)));
			value.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryCondition + 56)));
			value.OrderVolume = *(double*)((void*)((IntPtr)pRspQryCondition + 144));
			value.OrderPrice = *(double*)((void*)((IntPtr)pRspQryCondition + 152));
			value.Direction = *(sbyte*)((void*)((IntPtr)pRspQryCondition + 160));
			value.OffsetFlag = *(sbyte*)((void*)((IntPtr)pRspQryCondition + 161));
			value.HedgeType = *(sbyte*)((void*)((IntPtr)pRspQryCondition + 162));
			value.OrderCommand = *(int*)((void*)((IntPtr)pRspQryCondition + 164));
			value.MinVolume = *(double*)((void*)((IntPtr)pRspQryCondition + 168));
			value.SpringPrice = *(double*)((void*)((IntPtr)pRspQryCondition + 176));
			value.SwapOrderFlag = *(sbyte*)((void*)((IntPtr)pRspQryCondition + 184));
			value.ContingentConditionType = *(sbyte*)((void*)((IntPtr)pRspQryCondition + 185));
			value.ContingentPriceType = *(sbyte*)((void*)((IntPtr)pRspQryCondition + 186));
			value.ContingentType = *(sbyte*)((void*)((IntPtr)pRspQryCondition + 187));
			value.ContingentPrice = *(double*)((void*)((IntPtr)pRspQryCondition + 192));
			value.ContingentTimes = *(double*)((void*)((IntPtr)pRspQryCondition + 200));
			value.OrderPriceType = *(double*)((void*)((IntPtr)pRspQryCondition + 208));
			value.PriceFloatTicks = *(double*)((void*)((IntPtr)pRspQryCondition + 216));
			value.ActiveDate = *(int*)((void*)((IntPtr)pRspQryCondition + 224));
			value.ConditionID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryCondition + 228)));
			value.ConditionStatus = *(sbyte*)((void*)((IntPtr)pRspQryCondition + 260));
			value.InsertDate = *(int*)((void*)((IntPtr)pRspQryCondition + 264));
			value.InsertTime = *(int*)((void*)((IntPtr)pRspQryCondition + 268));
			// ContingentDate and ContingentTime are the ints at 272 and 276, and the record's
			// ErrorMsg begins at 280, the last field read.
			value.ContingentDate = *(int*)((void*)((IntPtr)pRspQryCondition + 272));
			value.ContingentTime = *(int*)((void*)((IntPtr)pRspQryCondition + 276));
			value.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspQryCondition + 280)));
		}
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspQryCondition(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles stop-loss insert replies. Fields up to SwapOrderFlag at 152 have the same offsets as
	/// in the condition-insert reply; from 160 on, the stop-loss prices take their place.
	/// </summary>
	internal static unsafe void xr(CCLRHSInsTraderSpi_impl* c, CHSInsRspStopLossInsertField* pRspStopLossInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsRspStopLossInsertField value = null;
		if (pRspStopLossInsert != null)
		{
			value = new TALBERIAInsRspStopLossInsertField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspStopLossInsert);
			value.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspStopLossInsert + 19)));
			value.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspStopLossInsert + 24)));
			value.OrderVolume = *(double*)((void*)((IntPtr)pRspStopLossInsert + 112));
			value.OrderPrice = *(double*)((void*)((IntPtr)pRspStopLossInsert + 120));
			value.Direction = *(sbyte*)((void*)((IntPtr)pRspStopLossInsert + 128));
			value.OffsetFlag = *(sbyte*)((void*)((IntPtr)pRspStopLossInsert + 129));
			value.HedgeType = *(sbyte*)((void*)((IntPtr)pRspStopLossInsert + 130));
			value.OrderCommand = *(int*)((void*)((IntPtr)pRspStopLossInsert + 132));
			value.MinVolume = *(double*)((void*)((IntPtr)pRspStopLossInsert + 136));
			value.SpringPrice = *(double*)((void*)((IntPtr)pRspStopLossInsert + 144));
			value.SwapOrderFlag = *(sbyte*)((void*)((IntPtr)pRspStopLossInsert + 152));
			value.StopLossPrice = *(double*)((void*)((IntPtr)pRspStopLossInsert + 160));
			value.StopProfitPrice = *(double*)((void*)((IntPtr)pRspStopLossInsert + 168));
			value.BasePrice = *(double*)((void*)((IntPtr)pRspStopLossInsert + 176));
			value.LossFloatTicks = *(double*)((void*)((IntPtr)pRspStopLossInsert + 184));
			// LossPriceType and ProfitPriceType are single-byte codes, each followed by seven
			// unread bytes, so that LossTimes (200) and ProfitTimes (216) stay on eight-byte
			// boundaries.
			value.LossPriceType = *(sbyte*)((void*)((IntPtr)pRspStopLossInsert + 192));
			value.LossTimes = *(double*)((void*)((IntPtr)pRspStopLossInsert + 200));
			value.ProfitPriceType = *(sbyte*)((void*)((IntPtr)pRspStopLossInsert + 208));
			value.ProfitTimes = *(double*)((void*)((IntPtr)pRspStopLossInsert + 216));
			// ClosePriceType is read as a double at 224, like CloseFloatTicks at 232.
			value.ClosePriceType = *(double*)((void*)((IntPtr)pRspStopLossInsert + 224));
			value.CloseFloatTicks = *(double*)((void*)((IntPtr)pRspStopLossInsert + 232));
			value.StopType = *(sbyte*)((void*)((IntPtr)pRspStopLossInsert + 240));
			// StopID starts at 241, directly after the StopType byte at 240 with no alignment gap,
			// and spans 32 bytes up to StopStatus at 273.
			value.StopID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspStopLossInsert + 241)));
			value.StopStatus = *(sbyte*)((void*)((IntPtr)pRspStopLossInsert + 273));
		}
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspStopLossInsert(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles stop-loss status-action replies: AccountID, then StopID from 19 to 50, then the
	/// StopStatus byte at 51.
	/// </summary>
	internal static unsafe void xs(CCLRHSInsTraderSpi_impl* c, CHSInsRspStopLossStatusActionField* pRspStopLossStatusAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsRspStopLossStatusActionField value = null;
		if (pRspStopLossStatusAction != null)
		{
			value = new TALBERIAInsRspStopLossStatusActionField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspStopLossStatusAction);
			value.StopID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspStopLossStatusAction + 19)));
			value.StopStatus = *(sbyte*)((void*)((IntPtr)pRspStopLossStatusAction + 51));
		}
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspStopLossStatusAction(value, chsinsRspInfoField, nRequestID, bIsLast);
	}

	/// <summary>
	/// Handles stop-loss action replies. The header matches the condition-action reply: bytes 19 to
	/// 23 are skipped, OrderVolume is at 24, OrderPrice at 32 and StopID at 40.
	/// </summary>
	internal static unsafe void xt(CCLRHSInsTraderSpi_impl* c, CHSInsRspStopLossActionField* pRspStopLossAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		TALBERIAInsRspInfoField chsinsRspInfoField = null;
		if (pRspInfo != null)
		{
			chsinsRspInfoField = new TALBERIAInsRspInfoField();
			chsinsRspInfoField.ErrorID = *(int*)pRspInfo;
			chsinsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)((void*)pRspInfo) + 4)));
		}
		TALBERIAInsRspStopLossActionField value = null;
		if (pRspStopLossAction != null)
		{
			value = new TALBERIAInsRspStopLossActionField();
			value.AccountID = CCLRTools.PtrCharToString((sbyte*)pRspStopLossAction);
			value.OrderVolume = *(double*)((void*)((IntPtr)pRspStopLossAction + 24));
			value.OrderPrice = *(double*)((void*)((IntPtr)pRspStopLossAction + 32));
			value.StopID = CCLRTools.PtrCharToString((sbyte*)((void*)((IntPtr)pRspStopLossAction + 40)));
			// From here the stop-loss fields appear in the same order as in the stop-loss insert
			// reply, each exactly 88 bytes earlier: StopLossPrice 72 versus 160, LossPriceType 104
			// versus 192, StopType 152 versus 240.
			value.StopLossPrice = *(double*)((void*)((IntPtr)pRspStopLossAction + 72));
			value.StopProfitPrice = *(double*)((void*)((IntPtr)pRspStopLossAction + 80));
			value.BasePrice = *(double*)((void*)((IntPtr)pRspStopLossAction + 88));
			value.LossFloatTicks = *(double*)((void*)((IntPtr)pRspStopLossAction + 96));
			value.LossPriceType = *(sbyte*)((void*)((IntPtr)pRspStopLossAction + 104));
			value.LossTimes = *(double*)((void*)((IntPtr)pRspStopLossAction + 112));
			value.ProfitPriceType = *(sbyte*)((void*)((IntPtr)pRspStopLossAction + 120));
			value.ProfitTimes = *(double*)((void*)((IntPtr)pRspStopLossAction + 128));
			value.ClosePriceType = *(double*)((void*)((IntPtr)pRspStopLossAction + 136));
			value.CloseFloatTicks = *(double*)((void*)((IntPtr)pRspStopLossAction + 144));
			value.StopType = *(sbyte*)((void*)((IntPtr)pRspStopLossAction + 152));
		}
		// No StopStatus is read for this reply, so the forwarded object's StopStatus is whatever
		// TALBERIAInsRspStopLossActionField leaves by default.
		yj((hd*)((void*)((IntPtr)((void*)c) + 4))).OnRspStopLossAction(value, chsinsRspInfoField, nRequestID, bIsLast);
	}
}
