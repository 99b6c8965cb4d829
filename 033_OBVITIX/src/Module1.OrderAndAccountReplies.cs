/*
 * Turns native reply callbacks into managed objects and passes them on to handlers, covering order
 * entry, order actions, exercise, lock, quote requests, combinations, volume queries, positions
 * and trading accounts. Every method has the same shape: a pointer a, a pointer to a reply record,
 * a pointer to an error record, a request id and a last flag. Each method first builds a
 * TALBERIARspInfoField from the error record, then builds a typed field object from the reply
 * record, and finally calls the matching On method on the object that execthis returns for a.
 * Strings are copied with Marshal.PtrToStringAnsi, flags are cast to char, and numbers are copied
 * by value. No state is kept between calls, and each managed object is new for its call and holds
 * its own copies.
 */
using System;
using System.Runtime.InteropServices;
using OBVITIX;

    partial class Module1
    {
        /// <summary>
        /// Handles an order-insert reply and hands it to OnRspErrorOrderInsert together with the
        /// error record. nRequestID and bIsLast are not read here; they are forwarded unchanged, so
        /// they are the handler's only link between this call and the request that caused it.
        /// </summary>
        unsafe internal static void to(c.s4* a, c.sw* pRspOrderInsert, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            // The info object stays null when the native error pointer is null, so a handler must
            // test for null before it reads ErrorID or ErrorMsg; no empty info object is ever made
            // in its place.
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                // PtrToStringAnsi reads the native text up to its first zero byte and decodes it
                // as ANSI text. The result is a new managed string, so the handler can keep it
                // after the native buffer is reused or freed.
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspOrderInsertField csharpPRspOrderInsert = null;
            // The reply pointer follows the same null rule as the error pointer: null gives the
            // handler a null field object, not one filled with empty strings and zeros. Either
            // object can be null without the other.
            if (pRspOrderInsert != null)
            {
                csharpPRspOrderInsert = new TALBERIARspOrderInsertField();
                csharpPRspOrderInsert.OrderRef = Marshal.PtrToStringAnsi((IntPtr)pRspOrderInsert->OrderRef);
                csharpPRspOrderInsert.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspOrderInsert->ExchangeID);
                csharpPRspOrderInsert.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)pRspOrderInsert->InstrumentID);
                // Each flag is widened with a char cast, so the numeric value becomes the
                // character with that code. For example, a stored 49 arrives as '1', and a stored
                // 0 arrives as '\0' rather than as an empty or missing value.
                csharpPRspOrderInsert.Direction = (char)pRspOrderInsert->Direction;
                csharpPRspOrderInsert.OffsetFlag = (char)pRspOrderInsert->OffsetFlag;
                csharpPRspOrderInsert.HedgeType = (char)pRspOrderInsert->HedgeType;
                // Price and volume are copied by value with no scaling, rounding or range check. A
                // zero or negative native value reaches the handler unchanged.
                csharpPRspOrderInsert.OrderPrice = pRspOrderInsert->OrderPrice;
                csharpPRspOrderInsert.OrderVolume = pRspOrderInsert->OrderVolume;
                // OrderCommand is copied as a number without a char cast, unlike Direction,
                // OffsetFlag and HedgeType. The handler therefore sees its numeric value rather
                // than a character code.
                csharpPRspOrderInsert.OrderCommand = pRspOrderInsert->OrderCommand;
                csharpPRspOrderInsert.MinVolume = pRspOrderInsert->MinVolume;
                csharpPRspOrderInsert.SpringPrice = pRspOrderInsert->SpringPrice;
                csharpPRspOrderInsert.SwapOrderFlag = (char)pRspOrderInsert->SwapOrderFlag;
                csharpPRspOrderInsert.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)pRspOrderInsert->CombPositionID);
            }
            // The reply object goes first and the info object second. This call is made even when
            // both are null, so the handler is always invoked once per native callback.
            execthis(a).OnRspErrorOrderInsert(csharpPRspOrderInsert, csharpPRspInfo, nRequestID, bIsLast);
        }


        /// <summary>
        /// Converts an order-action reply in the same three steps as the insert handler. It
        /// forwards to OnRspOrderAction, whose name carries no Error part, and passes the info
        /// object alongside the action fields.
        /// </summary>
        unsafe internal static void tp(c.s4* a, c.sb* pRspOrderAction, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspOrderActionField csharpPRspOrderAction = null;
            if (pRspOrderAction != null)
            {
                csharpPRspOrderAction = new TALBERIARspOrderActionField();
                csharpPRspOrderAction.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspOrderAction->AccountID);
                csharpPRspOrderAction.OrderSysID = Marshal.PtrToStringAnsi((IntPtr)pRspOrderAction->OrderSysID);
                csharpPRspOrderAction.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspOrderAction->ExchangeID);
                // SessionID and InsertTime are numeric copies, not strings. They keep whatever
                // encoding the native record uses, and no conversion to DateTime is done here.
                csharpPRspOrderAction.SessionID = pRspOrderAction->SessionID;
                csharpPRspOrderAction.OrderRef = Marshal.PtrToStringAnsi((IntPtr)pRspOrderAction->OrderRef);
                // OrderStatus follows the same char-code rule as the other flags; for example, a
                // native 48 becomes '0'.
                csharpPRspOrderAction.OrderStatus = (char)pRspOrderAction->OrderStatus;
                csharpPRspOrderAction.InsertTime = pRspOrderAction->InsertTime;
                csharpPRspOrderAction.OrderActionRef = Marshal.PtrToStringAnsi((IntPtr)pRspOrderAction->OrderActionRef);
            }
            // The action object and the info object are forwarded independently, so the handler
            // may receive one, both or neither as null.
            execthis(a).OnRspOrderAction(csharpPRspOrderAction, csharpPRspInfo, nRequestID, bIsLast);
        }


        /// <summary>
        /// Converts an exercise-insert reply and forwards it to OnRspErrorExerciseOrderInsert. The
        /// error record is converted before the reply record, but neither conversion reads the
        /// other, so swapping the two blocks would not change what the handler receives.
        /// </summary>
        unsafe internal static void tq(c.s4* a, c.sK* pRspExerciseOrderInsert, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspExerciseOrderInsertField csharpPRspExerciseOrderInsert = null;
            if (pRspExerciseOrderInsert != null)
            {
                csharpPRspExerciseOrderInsert = new TALBERIARspExerciseOrderInsertField();
                csharpPRspExerciseOrderInsert.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderInsert->AccountID);
                // SessionID is copied numerically between string fields; only the string fields go
                // through PtrToStringAnsi.
                csharpPRspExerciseOrderInsert.SessionID = pRspExerciseOrderInsert->SessionID;
                csharpPRspExerciseOrderInsert.ExerciseOrderSysID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderInsert->ExerciseOrderSysID);
                csharpPRspExerciseOrderInsert.ExerciseRef = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderInsert->ExerciseRef);
                csharpPRspExerciseOrderInsert.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderInsert->ExchangeID);
                csharpPRspExerciseOrderInsert.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderInsert->InstrumentID);
                csharpPRspExerciseOrderInsert.OrderVolume = pRspExerciseOrderInsert->OrderVolume;
                // ExerciseType, HedgeType, OrderStatus and OffsetFlag each get their own char
                // cast; a native ExerciseType of 50, for example, arrives as '2'.
                csharpPRspExerciseOrderInsert.ExerciseType = (char)pRspExerciseOrderInsert->ExerciseType;
                csharpPRspExerciseOrderInsert.HedgeType = (char)pRspExerciseOrderInsert->HedgeType;
                csharpPRspExerciseOrderInsert.OrderStatus = (char)pRspExerciseOrderInsert->OrderStatus;
                csharpPRspExerciseOrderInsert.InsertTime = pRspExerciseOrderInsert->InsertTime;
                csharpPRspExerciseOrderInsert.OffsetFlag = (char)pRspExerciseOrderInsert->OffsetFlag;
            }
            // The handler receives the exercise object, the info object, the request id and the
            // last flag in that order, matching the argument order used by every other method
            // here.
            execthis(a).OnRspErrorExerciseOrderInsert(csharpPRspExerciseOrderInsert, csharpPRspInfo, nRequestID, bIsLast);
        }

        /// <summary>
        /// Converts an exercise-action reply for OnRspExerciseOrderAction, an action handler
        /// without Error in its name, in the same way tp does for plain order actions.
        /// </summary>
        unsafe internal static void tr(c.s4* a, c.sq* pRspExerciseOrderAction, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspExerciseOrderActionField csharpPRspExerciseOrderAction = null;
            if (pRspExerciseOrderAction != null)
            {
                csharpPRspExerciseOrderAction = new TALBERIARspExerciseOrderActionField();
                csharpPRspExerciseOrderAction.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->AccountID);
                csharpPRspExerciseOrderAction.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->ExchangeID);
                csharpPRspExerciseOrderAction.ExerciseOrderSysID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->ExerciseOrderSysID);
                csharpPRspExerciseOrderAction.ExerciseRef = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->ExerciseRef);
                // SessionID is copied numerically, and OrderStatus on the next line is cast to
                // char, so this record mixes an integer and a flag alongside its string
                // identifiers.
                csharpPRspExerciseOrderAction.SessionID = pRspExerciseOrderAction->SessionID;
                csharpPRspExerciseOrderAction.OrderStatus = (char)pRspExerciseOrderAction->OrderStatus;
                // ExecOrderActionRef and ExerciseRef are copied from separate native fields;
                // neither string is built from the other.
                csharpPRspExerciseOrderAction.ExecOrderActionRef = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->ExecOrderActionRef);
            }
            execthis(a).OnRspExerciseOrderAction(csharpPRspExerciseOrderAction, csharpPRspInfo, nRequestID, bIsLast);
        }

        /// <summary>
        /// Converts a native lock-insert reply into TALBERIARspLockInsertField. The parameter and local
        /// names say ExerciseOrderAction, but the native type is c.s9 and the fields copied are
        /// lock fields.
        /// </summary>
        unsafe internal static void ts(c.s4* a, c.s9* pRspExerciseOrderAction, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            // The error record is converted exactly as in the other methods, and a null pointer
            // again yields a null info object.
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspLockInsertField csharpPRspExerciseOrderAction = null;
            if (pRspExerciseOrderAction != null)
            {
                csharpPRspExerciseOrderAction = new TALBERIARspLockInsertField();
                csharpPRspExerciseOrderAction.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->AccountID);
                csharpPRspExerciseOrderAction.LockOrderSysID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->LockOrderSysID);
                csharpPRspExerciseOrderAction.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->ExchangeID);
                // UnderlyingInstrID and UnderlyingAccountID are read from their own native fields.
                // They are not derived from AccountID or ExchangeID, so all four can differ.
                csharpPRspExerciseOrderAction.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->UnderlyingInstrID);
                csharpPRspExerciseOrderAction.LockType = (char)pRspExerciseOrderAction->LockType;
                // OrderVolume is the only volume value in this record and is copied as is, with no
                // check that it is positive.
                csharpPRspExerciseOrderAction.OrderVolume = pRspExerciseOrderAction->OrderVolume;
                csharpPRspExerciseOrderAction.UnderlyingAccountID = Marshal.PtrToStringAnsi((IntPtr)pRspExerciseOrderAction->UnderlyingAccountID);
                csharpPRspExerciseOrderAction.OrderStatus = (char)pRspExerciseOrderAction->OrderStatus;
                // InsertTime is a numeric copy, as in the order-action and exercise conversions,
                // and no time conversion is applied.
                csharpPRspExerciseOrderAction.InsertTime = pRspExerciseOrderAction->InsertTime;
            }
            // The lock object goes to OnRspErrorLockInsert, an Error-named handler. By contrast,
            // tr sends its result to OnRspExerciseOrderAction.
            execthis(a).OnRspErrorLockInsert(csharpPRspExerciseOrderAction, csharpPRspInfo, nRequestID, bIsLast);
        }


        /// <summary>
        /// Converts a quote-request reply. It copies only account, exchange, instrument and status,
        /// then forwards them to OnRspForQuoteInsert, whose name carries no Error part.
        /// </summary>
        unsafe internal static void tt(c.s4* a, c.sP* pRspForQuoteInsert, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspForQuoteInsertField csharpPRspForQuoteInsert = null;
            if (pRspForQuoteInsert != null)
            {
                csharpPRspForQuoteInsert = new TALBERIARspForQuoteInsertField();
                csharpPRspForQuoteInsert.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspForQuoteInsert->AccountID);
                csharpPRspForQuoteInsert.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspForQuoteInsert->ExchangeID);
                csharpPRspForQuoteInsert.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)pRspForQuoteInsert->InstrumentID);
                // OrderStatus is the only flag in this record; it uses the same char cast as the
                // others, so a native 51 becomes '3'.
                csharpPRspForQuoteInsert.OrderStatus = (char)pRspForQuoteInsert->OrderStatus;
            }
            execthis(a).OnRspForQuoteInsert(csharpPRspForQuoteInsert, csharpPRspInfo, nRequestID, bIsLast);
        }

        /// <summary>
        /// Converts a combination-action reply for OnRspErrorCombActionInsert. It uses the same
        /// null rules as the methods above: either pointer may be null, and the handler is still
        /// called.
        /// </summary>
        unsafe internal static void tu(c.s4* a, c.sg* pRspCombActionInsert, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspCombActionInsertField csharpPRspCombActionInsert = null;
            if (pRspCombActionInsert != null)
            {
                csharpPRspCombActionInsert = new TALBERIARspCombActionInsertField();
                csharpPRspCombActionInsert.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspCombActionInsert->AccountID);
                csharpPRspCombActionInsert.CombOrderSysID = Marshal.PtrToStringAnsi((IntPtr)pRspCombActionInsert->CombOrderSysID);
                csharpPRspCombActionInsert.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspCombActionInsert->ExchangeID);
                csharpPRspCombActionInsert.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)pRspCombActionInsert->InstrumentID);
                // CombStrategyID and CombPositionID are separate zero-terminated string copies,
                // and an empty native string becomes an empty managed string, not null.
                csharpPRspCombActionInsert.CombStrategyID = Marshal.PtrToStringAnsi((IntPtr)pRspCombActionInsert->CombStrategyID);
                csharpPRspCombActionInsert.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)pRspCombActionInsert->CombPositionID);
                // CombDirection and Direction are read from two distinct native fields and cast
                // separately; neither is computed from the other.
                csharpPRspCombActionInsert.CombDirection = (char)pRspCombActionInsert->CombDirection;
                csharpPRspCombActionInsert.OrderVolume = pRspCombActionInsert->OrderVolume;
                csharpPRspCombActionInsert.HedgeType = (char)pRspCombActionInsert->HedgeType;
                csharpPRspCombActionInsert.OrderStatus = (char)pRspCombActionInsert->OrderStatus;
                csharpPRspCombActionInsert.InsertTime = pRspCombActionInsert->InsertTime;
                csharpPRspCombActionInsert.Direction = (char)pRspCombActionInsert->Direction;
            }

            // The converted combination object and the info object are forwarded with the request
            // id and last flag untouched.
            execthis(a).OnRspErrorCombActionInsert(csharpPRspCombActionInsert, csharpPRspInfo, nRequestID, bIsLast);
        }

        /// <summary>
        /// Converts a max-order-volume query reply for OnRspQueryMaxOrderVolume. Along with the
        /// limit values, it copies the order inputs such as price, direction and offset.
        /// </summary>
        unsafe internal static void tv(c.s4* a, c.sf* pRspQueryMaxOrderVolume, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspQueryMaxOrderVolumeField csharpPRspQueryMaxOrderVolume = null;
            if (pRspQueryMaxOrderVolume != null)
            {
                csharpPRspQueryMaxOrderVolume = new TALBERIARspQueryMaxOrderVolumeField();
                csharpPRspQueryMaxOrderVolume.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspQueryMaxOrderVolume->AccountID);
                // MaxOrderVolume and MaxOrderVolumeUnit are copied separately with no arithmetic
                // between them. For example, native 100 and 10 arrive as 100 and 10, with no
                // rounding to a multiple of the unit.
                csharpPRspQueryMaxOrderVolume.MaxOrderVolume = pRspQueryMaxOrderVolume->MaxOrderVolume;
                csharpPRspQueryMaxOrderVolume.MaxOrderVolumeUnit = pRspQueryMaxOrderVolume->MaxOrderVolumeUnit;
                csharpPRspQueryMaxOrderVolume.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspQueryMaxOrderVolume->ExchangeID);
                csharpPRspQueryMaxOrderVolume.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)pRspQueryMaxOrderVolume->InstrumentID);
                // As in the order-insert conversion, OrderCommand is copied as a number while the
                // three fields after it are cast to char.
                csharpPRspQueryMaxOrderVolume.OrderCommand = pRspQueryMaxOrderVolume->OrderCommand;
                csharpPRspQueryMaxOrderVolume.Direction = (char)pRspQueryMaxOrderVolume->Direction;
                csharpPRspQueryMaxOrderVolume.OffsetFlag = (char)pRspQueryMaxOrderVolume->OffsetFlag;
                csharpPRspQueryMaxOrderVolume.HedgeType = (char)pRspQueryMaxOrderVolume->HedgeType;
                csharpPRspQueryMaxOrderVolume.OrderPrice = pRspQueryMaxOrderVolume->OrderPrice;
                // CombPositionID is copied as a string here too.
                csharpPRspQueryMaxOrderVolume.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)pRspQueryMaxOrderVolume->CombPositionID);
            }

            execthis(a).OnRspQueryMaxOrderVolume(csharpPRspQueryMaxOrderVolume, csharpPRspInfo, nRequestID, bIsLast);
        }

        /// <summary>
        /// Converts a lock-volume query reply. It copies account, exchange, underlying instrument,
        /// lock type and available volume, then forwards them to OnRspQryLockVolume.
        /// </summary>
        unsafe internal static void tw(c.s4* a, c.sJ* pRspQryLockVolume, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspQryLockVolumeField csharpPRspQryLockVolume = null;
            if (pRspQryLockVolume != null)
            {
                csharpPRspQryLockVolume = new TALBERIARspQryLockVolumeField();
                csharpPRspQryLockVolume.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspQryLockVolume->AccountID);
                csharpPRspQryLockVolume.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspQryLockVolume->ExchangeID);
                csharpPRspQryLockVolume.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)pRspQryLockVolume->UnderlyingInstrID);
                csharpPRspQryLockVolume.LockType = (char)pRspQryLockVolume->LockType;
                // AvailablePositionVolume is copied as is; a zero value reaches the handler as
                // zero, not as a missing record.
                csharpPRspQryLockVolume.AvailablePositionVolume = pRspQryLockVolume->AvailablePositionVolume;

            }
            execthis(a).OnRspQryLockVolume(csharpPRspQryLockVolume, csharpPRspInfo, nRequestID, bIsLast);
        }


        /// <summary>
        /// Converts an exercise-volume query reply. It copies account, exchange, instrument and
        /// MaxOrderVolumeUnit into a new object for OnRspQueryExerciseVolume.
        /// </summary>
        unsafe internal static void tx(c.s4* a, c.sI* pRspQueryExerciseVolume, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspQueryExerciseVolumeField csharpPQueryExerciseVolume = null;
            if (pRspQueryExerciseVolume != null)
            {
                csharpPQueryExerciseVolume = new TALBERIARspQueryExerciseVolumeField();
                csharpPQueryExerciseVolume.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspQueryExerciseVolume->AccountID);
                // MaxOrderVolumeUnit is copied numerically with no conversion.
                csharpPQueryExerciseVolume.MaxOrderVolumeUnit = pRspQueryExerciseVolume->MaxOrderVolumeUnit;
                csharpPQueryExerciseVolume.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspQueryExerciseVolume->ExchangeID);
                csharpPQueryExerciseVolume.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)pRspQueryExerciseVolume->InstrumentID);
            }
            execthis(a).OnRspQueryExerciseVolume(csharpPQueryExerciseVolume, csharpPRspInfo, nRequestID, bIsLast);
        }

        /// <summary>
        /// Converts one native position record per call. Nothing is accumulated in this class, so
        /// the forwarded nRequestID and bIsLast are the only values that tie together calls from
        /// one query.
        /// </summary>
        unsafe internal static void ty(c.s4* a, c.sa* pRspQryPosition, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspQryPositionField csharpPRspQryPosition = null;
            if (pRspQryPosition != null)
            {
                csharpPRspQryPosition = new TALBERIARspQryPositionField();
                csharpPRspQryPosition.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspQryPosition->AccountID);
                csharpPRspQryPosition.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspQryPosition->ExchangeID);
                csharpPRspQryPosition.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)pRspQryPosition->InstrumentID);
                csharpPRspQryPosition.Direction = (char)pRspQryPosition->Direction;
                csharpPRspQryPosition.HedgeType = (char)pRspQryPosition->HedgeType;
                // The volume fields are copied independently, with no check that yesterday's and
                // today's volumes add up to PositionVolume. Values such as 3, 10 and 5 pass
                // through unchanged.
                csharpPRspQryPosition.YdPositionVolume = pRspQryPosition->YdPositionVolume;
                csharpPRspQryPosition.PositionVolume = pRspQryPosition->PositionVolume;
                csharpPRspQryPosition.TodayPositionVolume = pRspQryPosition->TodayPositionVolume;
                csharpPRspQryPosition.AvailablePositionVolume = pRspQryPosition->AvailablePositionVolume;
                csharpPRspQryPosition.TodayAvailablePositionVolume = pRspQryPosition->TodayAvailablePositionVolume;
                // Margin, premium and commission amounts are copied by value with no sign or range
                // check.
                csharpPRspQryPosition.PositionMargin = pRspQryPosition->PositionMargin;
                csharpPRspQryPosition.Premium = pRspQryPosition->Premium;
                csharpPRspQryPosition.Commission = pRspQryPosition->Commission;
                csharpPRspQryPosition.OpenFrozenVolume = pRspQryPosition->OpenFrozenVolume;
                csharpPRspQryPosition.CloseFrozenVolume = pRspQryPosition->CloseFrozenVolume;
                csharpPRspQryPosition.CombVolume = pRspQryPosition->CombVolume;
                csharpPRspQryPosition.FrozenMargin = pRspQryPosition->FrozenMargin;
                csharpPRspQryPosition.ExerciseFrozenMargin = pRspQryPosition->ExerciseFrozenMargin;
                csharpPRspQryPosition.FrozenPremium = pRspQryPosition->FrozenPremium;
                csharpPRspQryPosition.FrozenCommission = pRspQryPosition->FrozenCommission;
                csharpPRspQryPosition.OpenVolume = pRspQryPosition->OpenVolume;
                csharpPRspQryPosition.CloseVolume = pRspQryPosition->CloseVolume;
                // Balance, cost and profit amounts are copied as stored; no cost or profit is
                // recomputed from volumes and prices here.
                csharpPRspQryPosition.OpenBalance = pRspQryPosition->OpenBalance;
                csharpPRspQryPosition.CloseBalance = pRspQryPosition->CloseBalance;
                csharpPRspQryPosition.OpenCost = pRspQryPosition->OpenCost;
                csharpPRspQryPosition.PositionCost = pRspQryPosition->PositionCost;
                csharpPRspQryPosition.PositionProfit = pRspQryPosition->PositionProfit;
                csharpPRspQryPosition.CloseProfit = pRspQryPosition->CloseProfit;
                csharpPRspQryPosition.OptionsMarketValue = pRspQryPosition->OptionsMarketValue;
                // UnderlyingInstrID is the one string read after the volume and money fields,
                // using the same zero-terminated copy as AccountID.
                csharpPRspQryPosition.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)pRspQryPosition->UnderlyingInstrID);
            }
            // The position object is handed to OnRspQryPosition; when the native reply pointer was
            // null, the handler gets null here rather than an object of zeros.
            execthis(a).OnRspQryPosition(csharpPRspQryPosition, csharpPRspInfo, nRequestID, bIsLast);
        }



        /// <summary>
        /// Converts a trading-account query reply for OnRspQryTradingAccount. It copies balances,
        /// margins, premiums, commissions, profits, deposits and risk figures into one new object.
        /// </summary>
        unsafe internal static void tz(c.s4* a, c.st* pRspQryTradingAccount, c.Z7* pRspInfo, int nRequestID, bool bIsLast)
        {
            TALBERIARspInfoField csharpPRspInfo = null;
            if (pRspInfo != null)
            {
                csharpPRspInfo = new TALBERIARspInfoField();
                csharpPRspInfo.ErrorID = pRspInfo->ErrorID;
                csharpPRspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)pRspInfo->ErrorMsg);
            }

            TALBERIARspQryTradingAccountField csharpPRspPRspQryTradingAccount = null;
            if (pRspQryTradingAccount != null)
            {
                csharpPRspPRspQryTradingAccount = new TALBERIARspQryTradingAccountField();
                csharpPRspPRspQryTradingAccount.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspQryTradingAccount->AccountID);
                // The balance and equity fields are copied as stored, so any relation between
                // YdBalance, FundEquity and Equity comes from the native values and is not
                // recomputed here.
                csharpPRspPRspQryTradingAccount.YdBalance = pRspQryTradingAccount->YdBalance;
                csharpPRspPRspQryTradingAccount.YdPositionMargin = pRspQryTradingAccount->YdPositionMargin;
                csharpPRspPRspQryTradingAccount.YdFundEquity = pRspQryTradingAccount->YdFundEquity;
                csharpPRspPRspQryTradingAccount.FundEquity = pRspQryTradingAccount->FundEquity;
                csharpPRspPRspQryTradingAccount.OptionsMarketValue = pRspQryTradingAccount->OptionsMarketValue;
                csharpPRspPRspQryTradingAccount.Equity = pRspQryTradingAccount->Equity;
                csharpPRspPRspQryTradingAccount.AvailableBalance = pRspQryTradingAccount->AvailableBalance;
                csharpPRspPRspQryTradingAccount.WithdrawBalance = pRspQryTradingAccount->WithdrawBalance;
                csharpPRspPRspQryTradingAccount.Margin = pRspQryTradingAccount->Margin;
                csharpPRspPRspQryTradingAccount.FrozenMargin = pRspQryTradingAccount->FrozenMargin;
                csharpPRspPRspQryTradingAccount.ExerciseFrozenMargin = pRspQryTradingAccount->ExerciseFrozenMargin;
                // RiskDegree and HedgeRiskDegree are copied as stored; no ratio is computed here
                // from Margin and Equity.
                csharpPRspPRspQryTradingAccount.RiskDegree = pRspQryTradingAccount->RiskDegree;
                csharpPRspPRspQryTradingAccount.Premium = pRspQryTradingAccount->Premium;
                csharpPRspPRspQryTradingAccount.FrozenPremium = pRspQryTradingAccount->FrozenPremium;
                csharpPRspPRspQryTradingAccount.Commission = pRspQryTradingAccount->Commission;
                csharpPRspPRspQryTradingAccount.FrozenCommission = pRspQryTradingAccount->FrozenCommission;
                csharpPRspPRspQryTradingAccount.CloseProfit = pRspQryTradingAccount->CloseProfit;
                csharpPRspPRspQryTradingAccount.PositionProfit = pRspQryTradingAccount->PositionProfit;
                // The by-date profit fields are copied next to CloseProfit and PositionProfit and
                // are not derived from them.
                csharpPRspPRspQryTradingAccount.CloseProfitByDate = pRspQryTradingAccount->CloseProfitByDate;
                csharpPRspPRspQryTradingAccount.PositionProfitByDate = pRspQryTradingAccount->PositionProfitByDate;
                csharpPRspPRspQryTradingAccount.Deposit = pRspQryTradingAccount->Deposit;
                csharpPRspPRspQryTradingAccount.Withdraw = pRspQryTradingAccount->Withdraw;
                csharpPRspPRspQryTradingAccount.FundMortgage = pRspQryTradingAccount->FundMortgage;
                csharpPRspPRspQryTradingAccount.WarrantMortgage = pRspQryTradingAccount->WarrantMortgage;
                csharpPRspPRspQryTradingAccount.FrozenBalance = pRspQryTradingAccount->FrozenBalance;
                csharpPRspPRspQryTradingAccount.UnFrozenBalance = pRspQryTradingAccount->UnFrozenBalance;
                csharpPRspPRspQryTradingAccount.HedgeRiskDegree = pRspQryTradingAccount->HedgeRiskDegree;
                // CurrencyID is cast to a single char rather than read as a string, unlike
                // AccountID; a native 49 becomes '1'.
                csharpPRspPRspQryTradingAccount.CurrencyID = (char)pRspQryTradingAccount->CurrencyID;
            }
            // The account object and the info object are forwarded together, with nRequestID and
            // bIsLast passed through unchanged.
            execthis(a).OnRspQryTradingAccount(csharpPRspPRspQryTradingAccount, csharpPRspInfo, nRequestID, bIsLast);
        }
    
    }
