/*
 * Turns native trader query replies into managed objects and passes them to a managed callback
 * interface. Each of the ten static methods takes a CCLRHSInsTraderSpi_impl pointer, one native
 * record, a native response-info record, a request ID and a last-item flag. It first builds a
 * TALBERIAInsRspInfoField from the info pointer, then a managed record of the matching TALBERIA
 * type. Text fields are copied through CCLRTools.PtrCharToString and all other fields by direct
 * assignment. A null native pointer becomes a null managed object, and every method ends by
 * calling the matching On* method on c->m_pISpi.
 */
using System.Runtime.InteropServices;
using CLRHSInsTraderApi;

internal partial class Module1
{
    /// <summary>
    /// Handles one reply to an order query. It converts a native CHSInsOrderField and its response
    /// info, then passes both to OnRspQryOrder. The U1 marshalling attribute gives bIsLast a
    /// one-byte form at the native boundary. The method keeps no state of its own, and the only
    /// shared object it reaches is the callback target behind c-&gt;m_pISpi. So c must point to a
    /// live implementation object whose m_pISpi is set before this runs, because neither is checked
    /// here.
    /// </summary>
    unsafe internal static void wa(CCLRHSInsTraderSpi_impl* c, CHSInsOrderField* pRspQryOrder, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsOrderField _pRspQryOrder;
        // Starting at null means a missing info pointer gives a null managed object; the two
        // branches below only make that choice explicit.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            // Only the error code and message are carried over. ErrorID is copied as the same
            // number, so a native 12 arrives as 12, while ErrorMsg becomes a managed string
            // through PtrCharToString.
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // A null record pointer becomes a null order, not an empty object, so the callback can
        // tell that no row came from a row whose fields hold default values. For example,
        // pRspQryOrder null with pRspInfo set delivers (null, info, nRequestID, bIsLast).
        _pRspQryOrder = null;
        if ((pRspQryOrder == null))
        {
            _pRspQryOrder = null;
        }
        else
        {
            _pRspQryOrder = new TALBERIAInsOrderField();
            // Character-array fields such as AccountID, OrderSysID, BrokerOrderID and OrderRef go
            // through PtrCharToString; every field not wrapped in that call is assigned straight
            // across.
            _pRspQryOrder.AccountID = CCLRTools.PtrCharToString(pRspQryOrder->AccountID);
            _pRspQryOrder.OrderSysID = CCLRTools.PtrCharToString(pRspQryOrder->OrderSysID);
            _pRspQryOrder.BrokerOrderID = CCLRTools.PtrCharToString(pRspQryOrder->BrokerOrderID);
            _pRspQryOrder.SessionID = pRspQryOrder->SessionID;
            _pRspQryOrder.OrderRef = CCLRTools.PtrCharToString(pRspQryOrder->OrderRef);
            _pRspQryOrder.ExchangeID = CCLRTools.PtrCharToString(pRspQryOrder->ExchangeID);
            _pRspQryOrder.InstrumentID = CCLRTools.PtrCharToString(pRspQryOrder->InstrumentID);
            // Direction, OffsetFlag, HedgeType and OrderStatus are copied with no translation, so
            // on the managed side they carry exactly the values the native record held.
            _pRspQryOrder.Direction = pRspQryOrder->Direction;
            _pRspQryOrder.OffsetFlag = pRspQryOrder->OffsetFlag;
            _pRspQryOrder.HedgeType = pRspQryOrder->HedgeType;
            _pRspQryOrder.OrderPrice = pRspQryOrder->OrderPrice;
            _pRspQryOrder.OrderVolume = pRspQryOrder->OrderVolume;
            _pRspQryOrder.OrderStatus = pRspQryOrder->OrderStatus;
            _pRspQryOrder.TradeVolume = pRspQryOrder->TradeVolume;
            _pRspQryOrder.CancelVolume = pRspQryOrder->CancelVolume;
            _pRspQryOrder.TradePrice = pRspQryOrder->TradePrice;
            // TradingDay, InsertDate, InsertTime and ReportTime are assigned directly instead of
            // converted as text, so they arrive in the same non-string form the native fields
            // have.
            _pRspQryOrder.TradingDay = pRspQryOrder->TradingDay;
            _pRspQryOrder.InsertDate = pRspQryOrder->InsertDate;
            _pRspQryOrder.InsertTime = pRspQryOrder->InsertTime;
            _pRspQryOrder.ReportTime = pRspQryOrder->ReportTime;
            _pRspQryOrder.OrderCommand = pRspQryOrder->OrderCommand;
            _pRspQryOrder.MinVolume = pRspQryOrder->MinVolume;
            _pRspQryOrder.SpringPrice = pRspQryOrder->SpringPrice;
            _pRspQryOrder.SwapOrderFlag = pRspQryOrder->SwapOrderFlag;
            _pRspQryOrder.ForceCloseReason = pRspQryOrder->ForceCloseReason;
            // This ErrorMsg belongs to the order record itself and is separate from the ErrorMsg
            // of the response info converted above.
            _pRspQryOrder.ErrorMsg = CCLRTools.PtrCharToString(pRspQryOrder->ErrorMsg);
            _pRspQryOrder.UnderlyingInstrID = CCLRTools.PtrCharToString(pRspQryOrder->UnderlyingInstrID);
            _pRspQryOrder.OrderSource = pRspQryOrder->OrderSource;
            _pRspQryOrder.CombPositionID = CCLRTools.PtrCharToString(pRspQryOrder->CombPositionID);
            _pRspQryOrder.ExchangeAccountID = CCLRTools.PtrCharToString(pRspQryOrder->ExchangeAccountID);
            _pRspQryOrder.ProxyOperatorID = CCLRTools.PtrCharToString(pRspQryOrder->ProxyOperatorID);
            _pRspQryOrder.ProjectID = CCLRTools.PtrCharToString(pRspQryOrder->ProjectID);
            _pRspQryOrder.StrategyID = CCLRTools.PtrCharToString(pRspQryOrder->StrategyID);
        }
        // Runs only after both objects are fully built, so the callback never receives a
        // half-filled record. nRequestID and bIsLast pass through untouched; a call with request 5
        // and bIsLast true reaches OnRspQryOrder as 5 and true. Nothing here catches exceptions,
        // so a failure in a string conversion or in the callback leaves this method.
        c->m_pISpi.OnRspQryOrder(_pRspQryOrder,_pRspInfo,nRequestID,bIsLast);
    }

    /// <summary>
    /// Handles one reply to a trade query. It converts a native CHSInsTradeField and its response
    /// info, then passes both to OnRspQryTrade, following the same info-first, record-second order
    /// as the order handler.
    /// </summary>
    unsafe internal static void wb(CCLRHSInsTraderSpi_impl* c, CHSInsTradeField* pRspQryTrade, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsTradeField _pRspQryTrade;
        // Null stays null, so a reply carrying only a record, and no info, reaches the callback
        // with a null info argument.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        _pRspQryTrade = null;
        if ((pRspQryTrade == null))
        {
            _pRspQryTrade = null;
        }
        else
        {
            // The trade record is built field by field on a fresh object; it shares nothing with
            // the object built for any earlier reply.
            _pRspQryTrade = new TALBERIAInsTradeField();
            _pRspQryTrade.AccountID = CCLRTools.PtrCharToString(pRspQryTrade->AccountID);
            // TradeID and OrderSysID are both converted, so one trade row names both the fill and
            // the order it belongs to.
            _pRspQryTrade.TradeID = CCLRTools.PtrCharToString(pRspQryTrade->TradeID);
            _pRspQryTrade.OrderSysID = CCLRTools.PtrCharToString(pRspQryTrade->OrderSysID);
            _pRspQryTrade.BrokerOrderID = CCLRTools.PtrCharToString(pRspQryTrade->BrokerOrderID);
            _pRspQryTrade.SessionID = pRspQryTrade->SessionID;
            _pRspQryTrade.OrderRef = CCLRTools.PtrCharToString(pRspQryTrade->OrderRef);
            _pRspQryTrade.ExchangeID = CCLRTools.PtrCharToString(pRspQryTrade->ExchangeID);
            _pRspQryTrade.InstrumentID = CCLRTools.PtrCharToString(pRspQryTrade->InstrumentID);
            _pRspQryTrade.Direction = pRspQryTrade->Direction;
            _pRspQryTrade.OffsetFlag = pRspQryTrade->OffsetFlag;
            _pRspQryTrade.HedgeType = pRspQryTrade->HedgeType;
            _pRspQryTrade.TradeVolume = pRspQryTrade->TradeVolume;
            _pRspQryTrade.TradePrice = pRspQryTrade->TradePrice;
            _pRspQryTrade.TradingDay = pRspQryTrade->TradingDay;
            // TotalTradeVolume is copied next to TradeVolume and is not computed here; if the
            // native value is 10 while TradeVolume is 4, the managed record holds exactly 10 and
            // 4.
            _pRspQryTrade.TotalTradeVolume = pRspQryTrade->TotalTradeVolume;
            _pRspQryTrade.OrderPrice = pRspQryTrade->OrderPrice;
            _pRspQryTrade.OrderVolume = pRspQryTrade->OrderVolume;
            _pRspQryTrade.OrderStatus = pRspQryTrade->OrderStatus;
            // TradeDate and TradeTime, like TradingDay above, are assigned directly rather than
            // parsed from text.
            _pRspQryTrade.TradeDate = pRspQryTrade->TradeDate;
            _pRspQryTrade.TradeTime = pRspQryTrade->TradeTime;
            // Commission, CloseProfit and CloseProfitByDate are copied unchanged; this code does
            // no rounding or recalculation of any amount.
            _pRspQryTrade.Commission = pRspQryTrade->Commission;
            _pRspQryTrade.UnderlyingInstrID = CCLRTools.PtrCharToString(pRspQryTrade->UnderlyingInstrID);
            _pRspQryTrade.CombPositionID = CCLRTools.PtrCharToString(pRspQryTrade->CombPositionID);
            _pRspQryTrade.ExchangeAccountID = CCLRTools.PtrCharToString(pRspQryTrade->ExchangeAccountID);
            _pRspQryTrade.CloseProfit = pRspQryTrade->CloseProfit;
            _pRspQryTrade.CloseProfitByDate = pRspQryTrade->CloseProfitByDate;
            _pRspQryTrade.ProxyOperatorID = CCLRTools.PtrCharToString(pRspQryTrade->ProxyOperatorID);
            _pRspQryTrade.ProjectID = CCLRTools.PtrCharToString(pRspQryTrade->ProjectID);
            _pRspQryTrade.StrategyID = CCLRTools.PtrCharToString(pRspQryTrade->StrategyID);
        }
        // Forwards the trade row and info with the original request ID and last-item flag, so the
        // receiver can match this reply to its query and see when the sequence ends.
        c->m_pISpi.OnRspQryTrade(_pRspQryTrade,_pRspInfo,nRequestID,bIsLast);
    }

    /// <summary>
    /// Handles one reply to a position-detail query. It converts a native
    /// CHSInsRspQryPositionDetailField and its response info, then passes both to
    /// OnRspQryPositionDetail.
    /// </summary>
    unsafe internal static void wc(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryPositionDetailField* pRspQryPositionDetail, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsRspQryPositionDetailField _pRspQryPositionDetail;
        // The info conversion is identical in every handler here: a non-null pointer gives a new
        // object holding ErrorID and the converted ErrorMsg.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        _pRspQryPositionDetail = null;
        if ((pRspQryPositionDetail == null))
        {
            _pRspQryPositionDetail = null;
        }
        else
        {
            // Each non-null detail pointer produces its own new managed object, so rows delivered
            // across repeated calls never alias one another.
            _pRspQryPositionDetail = new TALBERIAInsRspQryPositionDetailField();
            _pRspQryPositionDetail.AccountID = CCLRTools.PtrCharToString(pRspQryPositionDetail->AccountID);
            // SerialID is assigned directly, while TradeID just below is converted as text; the
            // two identifiers take different paths because only TradeID is wrapped in
            // PtrCharToString.
            _pRspQryPositionDetail.SerialID = pRspQryPositionDetail->SerialID;
            _pRspQryPositionDetail.TradeID = CCLRTools.PtrCharToString(pRspQryPositionDetail->TradeID);
            _pRspQryPositionDetail.OpenDate = pRspQryPositionDetail->OpenDate;
            _pRspQryPositionDetail.ExchangeID = CCLRTools.PtrCharToString(pRspQryPositionDetail->ExchangeID);
            _pRspQryPositionDetail.InstrumentID = CCLRTools.PtrCharToString(pRspQryPositionDetail->InstrumentID);
            _pRspQryPositionDetail.Direction = pRspQryPositionDetail->Direction;
            _pRspQryPositionDetail.HedgeType = pRspQryPositionDetail->HedgeType;
            // YdPositionVolume, CurrentPositionVolume, TradeVolume and TodayCloseVolume are copied
            // one by one, with no totals derived here; native values of 3 and 7 arrive as 3 and 7,
            // not as a sum.
            _pRspQryPositionDetail.YdPositionVolume = pRspQryPositionDetail->YdPositionVolume;
            _pRspQryPositionDetail.CurrentPositionVolume = pRspQryPositionDetail->CurrentPositionVolume;
            _pRspQryPositionDetail.TradeVolume = pRspQryPositionDetail->TradeVolume;
            _pRspQryPositionDetail.PositionPrice = pRspQryPositionDetail->PositionPrice;
            _pRspQryPositionDetail.Margin = pRspQryPositionDetail->Margin;
            _pRspQryPositionDetail.CloseProfitByDate = pRspQryPositionDetail->CloseProfitByDate;
            _pRspQryPositionDetail.TodayCloseVolume = pRspQryPositionDetail->TodayCloseVolume;
            // ArbitPositionID and CombStrategyID are text, while LegID between them is assigned as
            // a plain value.
            _pRspQryPositionDetail.ArbitPositionID = CCLRTools.PtrCharToString(pRspQryPositionDetail->ArbitPositionID);
            _pRspQryPositionDetail.LegID = pRspQryPositionDetail->LegID;
            _pRspQryPositionDetail.CombStrategyID = CCLRTools.PtrCharToString(pRspQryPositionDetail->CombStrategyID);
            _pRspQryPositionDetail.SettlementPrice = pRspQryPositionDetail->SettlementPrice;
        }
        // Delivers the detail row together with its info, request ID and flag in one call.
        c->m_pISpi.OnRspQryPositionDetail(_pRspQryPositionDetail,_pRspInfo,nRequestID,bIsLast);
    }

    /// <summary>
    /// Handles one reply to an exercise query. It converts a native CHSInsExerciseField and its
    /// response info, then passes both to OnRspQryExercise.
    /// </summary>
    unsafe internal static void wd(CCLRHSInsTraderSpi_impl* c, CHSInsExerciseField* pRspQryExercise, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsExerciseField _pRspQryExercise;
        // Info is converted before the record, the same order as in every handler in this class.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        _pRspQryExercise = null;
        if ((pRspQryExercise == null))
        {
            _pRspQryExercise = null;
        }
        else
        {
            // An exercise row has ExerciseOrderSysID and ExerciseRef where an order row has
            // OrderSysID and OrderRef; they are converted the same way, as text.
            _pRspQryExercise = new TALBERIAInsExerciseField();
            _pRspQryExercise.AccountID = CCLRTools.PtrCharToString(pRspQryExercise->AccountID);
            _pRspQryExercise.ExerciseOrderSysID = CCLRTools.PtrCharToString(pRspQryExercise->ExerciseOrderSysID);
            _pRspQryExercise.BrokerOrderID = CCLRTools.PtrCharToString(pRspQryExercise->BrokerOrderID);
            _pRspQryExercise.SessionID = pRspQryExercise->SessionID;
            _pRspQryExercise.ExerciseRef = CCLRTools.PtrCharToString(pRspQryExercise->ExerciseRef);
            _pRspQryExercise.ExchangeID = CCLRTools.PtrCharToString(pRspQryExercise->ExchangeID);
            _pRspQryExercise.InstrumentID = CCLRTools.PtrCharToString(pRspQryExercise->InstrumentID);
            _pRspQryExercise.HedgeType = pRspQryExercise->HedgeType;
            // ExerciseType is copied as a value; this code keeps no mapping or table of its
            // possible values.
            _pRspQryExercise.ExerciseType = pRspQryExercise->ExerciseType;
            _pRspQryExercise.OrderVolume = pRspQryExercise->OrderVolume;
            _pRspQryExercise.OrderStatus = pRspQryExercise->OrderStatus;
            _pRspQryExercise.InsertDate = pRspQryExercise->InsertDate;
            _pRspQryExercise.InsertTime = pRspQryExercise->InsertTime;
            _pRspQryExercise.ErrorMsg = CCLRTools.PtrCharToString(pRspQryExercise->ErrorMsg);
            _pRspQryExercise.UnderlyingInstrID = CCLRTools.PtrCharToString(pRspQryExercise->UnderlyingInstrID);
            _pRspQryExercise.OrderSource = pRspQryExercise->OrderSource;
            // CloseFlag and OffsetFlag are two separate fields, each copied as-is.
            _pRspQryExercise.CloseFlag = pRspQryExercise->CloseFlag;
            _pRspQryExercise.OffsetFlag = pRspQryExercise->OffsetFlag;
            // ExercisePreFrozenMargin and ExercisePreFrozenCommission are copied with no
            // arithmetic applied.
            _pRspQryExercise.ExercisePreFrozenMargin = pRspQryExercise->ExercisePreFrozenMargin;
            _pRspQryExercise.ExercisePreFrozenCommission = pRspQryExercise->ExercisePreFrozenCommission;
        }
        // Passes the exercise row, info, request ID and last flag to the callback, with nothing
        // buffered or reordered.
        c->m_pISpi.OnRspQryExercise(_pRspQryExercise,_pRspInfo,nRequestID,bIsLast);
    }

    /// <summary>
    /// Handles one reply to a lock query. It converts a native CHSInsLockField and its response
    /// info, then passes both to OnRspQryLock.
    /// </summary>
    unsafe internal static void we(CCLRHSInsTraderSpi_impl* c, CHSInsLockField* pRspQryLock, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsLockField _pRspQryLock;
        // A null info pointer leaves this null, which the callback receives unchanged.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        _pRspQryLock = null;
        if ((pRspQryLock == null))
        {
            _pRspQryLock = null;
        }
        else
        {
            // The lock record is smaller than an order record: it has no InstrumentID or
            // BrokerOrderID, and identifies the instrument only through UnderlyingInstrID.
            _pRspQryLock = new TALBERIAInsLockField();
            _pRspQryLock.AccountID = CCLRTools.PtrCharToString(pRspQryLock->AccountID);
            _pRspQryLock.LockOrderSysID = CCLRTools.PtrCharToString(pRspQryLock->LockOrderSysID);
            // SessionID is assigned directly, while LockRef next to it is converted as text; the
            // two are kept as separate fields.
            _pRspQryLock.SessionID = pRspQryLock->SessionID;
            _pRspQryLock.LockRef = CCLRTools.PtrCharToString(pRspQryLock->LockRef);
            _pRspQryLock.ExchangeID = CCLRTools.PtrCharToString(pRspQryLock->ExchangeID);
            _pRspQryLock.UnderlyingInstrID = CCLRTools.PtrCharToString(pRspQryLock->UnderlyingInstrID);
            // LockType, OrderVolume and OrderStatus are copied unchanged; this code does not
            // validate them.
            _pRspQryLock.LockType = pRspQryLock->LockType;
            _pRspQryLock.OrderVolume = pRspQryLock->OrderVolume;
            _pRspQryLock.OrderStatus = pRspQryLock->OrderStatus;
            _pRspQryLock.TradingDay = pRspQryLock->TradingDay;
            // Only InsertTime is copied here, along with TradingDay above; the lock record has no
            // InsertDate field.
            _pRspQryLock.InsertTime = pRspQryLock->InsertTime;
            _pRspQryLock.ErrorMsg = CCLRTools.PtrCharToString(pRspQryLock->ErrorMsg);
            _pRspQryLock.OrderSource = pRspQryLock->OrderSource;
        }
        // Delivers the lock row and info to the callback with the caller's request ID and flag.
        c->m_pISpi.OnRspQryLock(_pRspQryLock,_pRspInfo,nRequestID,bIsLast);
    }

    /// <summary>
    /// Handles one reply to a combination-action query. It converts a native CHSInsCombActionField
    /// and its response info, then passes both to OnRspQryCombAction.
    /// </summary>
    unsafe internal static void wf(CCLRHSInsTraderSpi_impl* c, CHSInsCombActionField* pRspQryCombAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsCombActionField _pRspQryCombAction;
        // The same two-field info conversion as the other handlers.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        _pRspQryCombAction = null;
        if ((pRspQryCombAction == null))
        {
            _pRspQryCombAction = null;
        }
        else
        {
            // Fills a new managed comb-action record from the native one.
            _pRspQryCombAction = new TALBERIAInsCombActionField();
            _pRspQryCombAction.AccountID = CCLRTools.PtrCharToString(pRspQryCombAction->AccountID);
            _pRspQryCombAction.SessionID = pRspQryCombAction->SessionID;
            // ComOrderRef is copied under that exact name on both sides; the source and target
            // fields match one to one.
            _pRspQryCombAction.ComOrderRef = CCLRTools.PtrCharToString(pRspQryCombAction->ComOrderRef);
            _pRspQryCombAction.CombOrderSysID = CCLRTools.PtrCharToString(pRspQryCombAction->CombOrderSysID);
            _pRspQryCombAction.CombPositionID = CCLRTools.PtrCharToString(pRspQryCombAction->CombPositionID);
            _pRspQryCombAction.ExchangeID = CCLRTools.PtrCharToString(pRspQryCombAction->ExchangeID);
            _pRspQryCombAction.InstrumentID = CCLRTools.PtrCharToString(pRspQryCombAction->InstrumentID);
            _pRspQryCombAction.CombStrategyID = CCLRTools.PtrCharToString(pRspQryCombAction->CombStrategyID);
            // Direction and CombDirection are separate fields, each assigned without translation.
            _pRspQryCombAction.Direction = pRspQryCombAction->Direction;
            _pRspQryCombAction.CombDirection = pRspQryCombAction->CombDirection;
            _pRspQryCombAction.HedgeType = pRspQryCombAction->HedgeType;
            _pRspQryCombAction.OrderVolume = pRspQryCombAction->OrderVolume;
            // PositionMargin is copied as-is; this method computes no margin.
            _pRspQryCombAction.PositionMargin = pRspQryCombAction->PositionMargin;
            _pRspQryCombAction.OrderStatus = pRspQryCombAction->OrderStatus;
            _pRspQryCombAction.TradingDay = pRspQryCombAction->TradingDay;
            _pRspQryCombAction.InsertDate = pRspQryCombAction->InsertDate;
            _pRspQryCombAction.InsertTime = pRspQryCombAction->InsertTime;
            _pRspQryCombAction.ErrorMsg = CCLRTools.PtrCharToString(pRspQryCombAction->ErrorMsg);
            _pRspQryCombAction.OrderSource = pRspQryCombAction->OrderSource;
            // SecondHedgeType is a second hedge field copied next to HedgeType and is not derived
            // from it.
            _pRspQryCombAction.SecondHedgeType = pRspQryCombAction->SecondHedgeType;
        }
        // Forwards the action row and info with the request ID and flag unchanged.
        c->m_pISpi.OnRspQryCombAction(_pRspQryCombAction,_pRspInfo,nRequestID,bIsLast);
    }

    /// <summary>
    /// Handles one reply to a combination-position query. It converts a native
    /// CHSInsRspQryCombActionPositionField and its response info, then passes both to
    /// OnRspQryCombActionPosition.
    /// </summary>
    unsafe internal static void wg(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryCombActionPositionField* pRspQryCombActionPosition, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsRspQryCombActionPositionField _pRspQryCombActionPosition;
        // The info object is built only when the native pointer is non-null.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        _pRspQryCombActionPosition = null;
        if ((pRspQryCombActionPosition == null))
        {
            _pRspQryCombActionPosition = null;
        }
        else
        {
            // This record carries no SessionID and no ErrorMsg. Its only text fields are the
            // identifiers AccountID, CombPositionID, ExchangeID, InstrumentID and CombStrategyID.
            _pRspQryCombActionPosition = new TALBERIAInsRspQryCombActionPositionField();
            _pRspQryCombActionPosition.AccountID = CCLRTools.PtrCharToString(pRspQryCombActionPosition->AccountID);
            _pRspQryCombActionPosition.CombPositionID = CCLRTools.PtrCharToString(pRspQryCombActionPosition->CombPositionID);
            _pRspQryCombActionPosition.ExchangeID = CCLRTools.PtrCharToString(pRspQryCombActionPosition->ExchangeID);
            _pRspQryCombActionPosition.InstrumentID = CCLRTools.PtrCharToString(pRspQryCombActionPosition->InstrumentID);
            _pRspQryCombActionPosition.CombStrategyID = CCLRTools.PtrCharToString(pRspQryCombActionPosition->CombStrategyID);
            _pRspQryCombActionPosition.HedgeType = pRspQryCombActionPosition->HedgeType;
            _pRspQryCombActionPosition.Direction = pRspQryCombActionPosition->Direction;
            // YdPositionVolume, AvailablePositionVolume, TotalCombVolume and TotalSplitVolume are
            // copied separately. No relation between them is enforced or recomputed here.
            _pRspQryCombActionPosition.YdPositionVolume = pRspQryCombActionPosition->YdPositionVolume;
            _pRspQryCombActionPosition.AvailablePositionVolume = pRspQryCombActionPosition->AvailablePositionVolume;
            _pRspQryCombActionPosition.TotalCombVolume = pRspQryCombActionPosition->TotalCombVolume;
            _pRspQryCombActionPosition.TotalSplitVolume = pRspQryCombActionPosition->TotalSplitVolume;
            _pRspQryCombActionPosition.PositionMargin = pRspQryCombActionPosition->PositionMargin;
            // OpenDate is assigned directly, like the other date fields in this class.
            _pRspQryCombActionPosition.OpenDate = pRspQryCombActionPosition->OpenDate;
            _pRspQryCombActionPosition.SecondHedgeType = pRspQryCombActionPosition->SecondHedgeType;
        }
        // Delivers the position row and info to the callback.
        c->m_pISpi.OnRspQryCombActionPosition(_pRspQryCombActionPosition,_pRspInfo,nRequestID,bIsLast);
    }

    /// <summary>
    /// Handles one reply to a quote query. It converts a native CHSInsQuoteField and its response
    /// info, then passes both to OnRspQryQuote.
    /// </summary>
    unsafe internal static void wh(CCLRHSInsTraderSpi_impl* c, CHSInsQuoteField* pRspQryQuote, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsQuoteField _pRspQryQuote;
        // The info conversion comes first, as in the other handlers.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        _pRspQryQuote = null;
        if ((pRspQryQuote == null))
        {
            _pRspQryQuote = null;
        }
        else
        {
            // A quote has a bid side and an ask side, so the record holds paired fields that are
            // copied side by side.
            _pRspQryQuote = new TALBERIAInsQuoteField();
            _pRspQryQuote.AccountID = CCLRTools.PtrCharToString(pRspQryQuote->AccountID);
            _pRspQryQuote.ExchangeID = CCLRTools.PtrCharToString(pRspQryQuote->ExchangeID);
            _pRspQryQuote.InstrumentID = CCLRTools.PtrCharToString(pRspQryQuote->InstrumentID);
            _pRspQryQuote.QuoteBrokerID = CCLRTools.PtrCharToString(pRspQryQuote->QuoteBrokerID);
            _pRspQryQuote.OrderStatus = pRspQryQuote->OrderStatus;
            // The bid side's offset flag, hedge type, price and volume are assigned directly, in
            // the same order as the ask side below.
            _pRspQryQuote.BidOffsetFlag = pRspQryQuote->BidOffsetFlag;
            _pRspQryQuote.BidHedgeType = pRspQryQuote->BidHedgeType;
            _pRspQryQuote.BidOrderPrice = pRspQryQuote->BidOrderPrice;
            _pRspQryQuote.BidOrderVolume = pRspQryQuote->BidOrderVolume;
            _pRspQryQuote.AskOffsetFlag = pRspQryQuote->AskOffsetFlag;
            _pRspQryQuote.AskHedgeType = pRspQryQuote->AskHedgeType;
            _pRspQryQuote.AskOrderPrice = pRspQryQuote->AskOrderPrice;
            _pRspQryQuote.AskOrderVolume = pRspQryQuote->AskOrderVolume;
            // QuoteRef, ForQuoteSysID, QuoteSysID and the per-side order IDs and refs are all
            // converted as text.
            _pRspQryQuote.QuoteRef = CCLRTools.PtrCharToString(pRspQryQuote->QuoteRef);
            _pRspQryQuote.ForQuoteSysID = CCLRTools.PtrCharToString(pRspQryQuote->ForQuoteSysID);
            _pRspQryQuote.ErrorMsg = CCLRTools.PtrCharToString(pRspQryQuote->ErrorMsg);
            _pRspQryQuote.QuoteSysID = CCLRTools.PtrCharToString(pRspQryQuote->QuoteSysID);
            _pRspQryQuote.BidOrderSysID = CCLRTools.PtrCharToString(pRspQryQuote->BidOrderSysID);
            _pRspQryQuote.AskOrderSysID = CCLRTools.PtrCharToString(pRspQryQuote->AskOrderSysID);
            _pRspQryQuote.BidBrokerOrderID = CCLRTools.PtrCharToString(pRspQryQuote->BidBrokerOrderID);
            _pRspQryQuote.AskBrokerOrderID = CCLRTools.PtrCharToString(pRspQryQuote->AskBrokerOrderID);
            _pRspQryQuote.BidOrderRef = CCLRTools.PtrCharToString(pRspQryQuote->BidOrderRef);
            _pRspQryQuote.AskOrderRef = CCLRTools.PtrCharToString(pRspQryQuote->AskOrderRef);
            // SessionID and the day and time fields are assigned directly.
            _pRspQryQuote.SessionID = pRspQryQuote->SessionID;
            _pRspQryQuote.TradingDay = pRspQryQuote->TradingDay;
            _pRspQryQuote.InsertDate = pRspQryQuote->InsertDate;
            _pRspQryQuote.InsertTime = pRspQryQuote->InsertTime;
            _pRspQryQuote.ReportTime = pRspQryQuote->ReportTime;
            // TopOrderType is copied as a plain value with no interpretation.
            _pRspQryQuote.TopOrderType = pRspQryQuote->TopOrderType;
        }
        // Passes the quote row and info to the callback with the request ID and flag.
        c->m_pISpi.OnRspQryQuote(_pRspQryQuote,_pRspInfo,nRequestID,bIsLast);
    }

    /// <summary>
    /// Handles one reply to the extended quote query. It converts a native CHSInsQuoteExField and
    /// its response info, then passes both to OnRspQryQuoteEx.
    /// </summary>
    unsafe internal static void wi(CCLRHSInsTraderSpi_impl* c, CHSInsQuoteExField* pRspQryQuoteEx, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsQuoteExField _pRspQryQuoteEx;
        // Null info stays null; otherwise it gets a fresh object.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        _pRspQryQuoteEx = null;
        if ((pRspQryQuoteEx == null))
        {
            _pRspQryQuoteEx = null;
        }
        else
        {
            // The extended quote record adds per-side trade and cancel data, and this copy keeps
            // the bid and ask fields apart.
            _pRspQryQuoteEx = new TALBERIAInsQuoteExField();
            _pRspQryQuoteEx.AccountID = CCLRTools.PtrCharToString(pRspQryQuoteEx->AccountID);
            _pRspQryQuoteEx.ExchangeID = CCLRTools.PtrCharToString(pRspQryQuoteEx->ExchangeID);
            _pRspQryQuoteEx.InstrumentID = CCLRTools.PtrCharToString(pRspQryQuoteEx->InstrumentID);
            _pRspQryQuoteEx.QuoteBrokerID = CCLRTools.PtrCharToString(pRspQryQuoteEx->QuoteBrokerID);
            _pRspQryQuoteEx.BidOffsetFlag = pRspQryQuoteEx->BidOffsetFlag;
            _pRspQryQuoteEx.BidOrderPrice = pRspQryQuoteEx->BidOrderPrice;
            _pRspQryQuoteEx.BidOrderVolume = pRspQryQuoteEx->BidOrderVolume;
            // BidTradePrice, BidTradeVolume and BidCancelVolume are copied as given; no remaining
            // volume is derived from them.
            _pRspQryQuoteEx.BidTradePrice = pRspQryQuoteEx->BidTradePrice;
            _pRspQryQuoteEx.BidTradeVolume = pRspQryQuoteEx->BidTradeVolume;
            _pRspQryQuoteEx.BidCancelVolume = pRspQryQuoteEx->BidCancelVolume;
            _pRspQryQuoteEx.BidBrokerOrderID = CCLRTools.PtrCharToString(pRspQryQuoteEx->BidBrokerOrderID);
            // Each side has its own status, BidOrderStatus and AskOrderStatus, and there is no
            // combined OrderStatus in this record.
            _pRspQryQuoteEx.BidOrderStatus = pRspQryQuoteEx->BidOrderStatus;
            _pRspQryQuoteEx.AskOffsetFlag = pRspQryQuoteEx->AskOffsetFlag;
            _pRspQryQuoteEx.AskOrderPrice = pRspQryQuoteEx->AskOrderPrice;
            _pRspQryQuoteEx.AskOrderVolume = pRspQryQuoteEx->AskOrderVolume;
            _pRspQryQuoteEx.AskTradePrice = pRspQryQuoteEx->AskTradePrice;
            _pRspQryQuoteEx.AskTradeVolume = pRspQryQuoteEx->AskTradeVolume;
            _pRspQryQuoteEx.AskCancelVolume = pRspQryQuoteEx->AskCancelVolume;
            _pRspQryQuoteEx.AskOrderStatus = pRspQryQuoteEx->AskOrderStatus;
            _pRspQryQuoteEx.AskBrokerOrderID = CCLRTools.PtrCharToString(pRspQryQuoteEx->AskBrokerOrderID);
            // This ErrorMsg is the quote record's own text, separate from the response info
            // message.
            _pRspQryQuoteEx.ErrorMsg = CCLRTools.PtrCharToString(pRspQryQuoteEx->ErrorMsg);
            _pRspQryQuoteEx.TradingDay = pRspQryQuoteEx->TradingDay;
            _pRspQryQuoteEx.InsertDate = pRspQryQuoteEx->InsertDate;
            _pRspQryQuoteEx.InsertTime = pRspQryQuoteEx->InsertTime;
            _pRspQryQuoteEx.ReportTime = pRspQryQuoteEx->ReportTime;
            _pRspQryQuoteEx.SessionID = pRspQryQuoteEx->SessionID;
            _pRspQryQuoteEx.UnderlyingInstrID = CCLRTools.PtrCharToString(pRspQryQuoteEx->UnderlyingInstrID);
        }
        // Forwards the extended quote row and info, with the request ID and flag passed through
        // unchanged.
        c->m_pISpi.OnRspQryQuoteEx(_pRspQryQuoteEx,_pRspInfo,nRequestID,bIsLast);
    }

    /// <summary>
    /// Handles one reply to a covered-short query. It converts a native
    /// CHSInsRspQryCoveredShortField and its response info, then passes both to
    /// OnRspQryCoveredShort.
    /// </summary>
    unsafe internal static void wj(CCLRHSInsTraderSpi_impl* c, CHSInsRspQryCoveredShortField* pRspQryCoveredShort, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAsAttribute(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIAInsRspQryCoveredShortField _pRspQryCoveredShort;
        // Converted exactly as in the other handlers.
        TALBERIAInsRspInfoField _pRspInfo = null;
        if ((pRspInfo == null))
        {
            _pRspInfo = null;
        }
        else
        {
            _pRspInfo = new TALBERIAInsRspInfoField();
            _pRspInfo.ErrorID = pRspInfo->ErrorID;
            _pRspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        _pRspQryCoveredShort = null;
        if ((pRspQryCoveredShort == null))
        {
            _pRspQryCoveredShort = null;
        }
        else
        {
            // Covered-short records carry account, exchange and underlying identifiers, three
            // volumes and a message.
            _pRspQryCoveredShort = new TALBERIAInsRspQryCoveredShortField();
            _pRspQryCoveredShort.AccountID = CCLRTools.PtrCharToString(pRspQryCoveredShort->AccountID);
            _pRspQryCoveredShort.ExchangeID = CCLRTools.PtrCharToString(pRspQryCoveredShort->ExchangeID);
            _pRspQryCoveredShort.UnderlyingInstrID = CCLRTools.PtrCharToString(pRspQryCoveredShort->UnderlyingInstrID);
            // CoveredLockVolume, CoveredShortVolume and CoveredEstimateShortVolume are copied
            // separately; a native 2, 5 and 6 arrive as 2, 5 and 6, with nothing computed between
            // them.
            _pRspQryCoveredShort.CoveredLockVolume = pRspQryCoveredShort->CoveredLockVolume;
            _pRspQryCoveredShort.CoveredShortVolume = pRspQryCoveredShort->CoveredShortVolume;
            _pRspQryCoveredShort.CoveredEstimateShortVolume = pRspQryCoveredShort->CoveredEstimateShortVolume;
            // MsgContent is converted as text like the identifiers above it.
            _pRspQryCoveredShort.MsgContent = CCLRTools.PtrCharToString(pRspQryCoveredShort->MsgContent);
        }
        // Delivers the covered-short row and info to the callback, ending this handler the same
        // way as the nine before it.
        c->m_pISpi.OnRspQryCoveredShort(_pRspQryCoveredShort,_pRspInfo,nRequestID,bIsLast);
    }

}
