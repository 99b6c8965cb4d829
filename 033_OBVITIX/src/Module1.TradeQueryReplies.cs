/*
 * Converts native query-reply records, received as raw pointers, into managed TALBERIA field
 * objects and forwards each one to a handler object. Every method here follows the same path: it
 * copies the optional error record into a TALBERIARspInfoField, copies the optional data record
 * field by field from fixed byte offsets, and then calls the matching OnRsp method on the handler
 * found through xc at 4 bytes past a. Strings are rebuilt as new managed strings and numbers are
 * copied by value, so the resulting objects do not point into the native buffers after the call
 * returns. The offsets hard-code the native struct layout, so any change on the native side must
 * be matched here byte for byte.
 */
using System;
using System.Runtime.InteropServices;
using OBVITIX;

internal partial class Module1
{
	 /// <summary>
	 /// Translates a native order-query reply into a managed TALBERIAOrderField and forwards it with
	 /// the error info. The callback is always invoked, even when both pointers are null, so the
	 /// receiver still sees nRequestID and bIsLast and can tell when the reply list has ended.
	 /// </summary>
	 internal static unsafe void ua(c.s4* a, c.s0* pRspQryOrder, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 // Stays null when no error record is supplied, and the handler then receives null rather
		 // than an empty info object, so receivers must null-check before reading ErrorID.
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         // The error record begins with a 4-byte int ErrorID, and the message text starts
		         // right after it at offset 4; the same two reads appear in every method below.
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 // Stays null when no order record is supplied, so the handler can see an end-of-list or
		 // error reply that carries no data.
		 TALBERIAOrderField order = null;
		 if (pRspQryOrder!=null)
                     {
                       // vo is called with a and the raw record before any field is copied; of the
                       // methods here, only ua and ub make such a call, ub doing it with vp.
                       vo(a,pRspQryOrder);
                       order = new TALBERIAOrderField();
		         // AccountID sits at offset 0, and every string read stops at the first zero byte,
		         // so a field whose first byte is zero yields an empty string rather than null.
		         order.AccountID      = Marshal.PtrToStringAnsi((IntPtr)pRspQryOrder);	       
		         // Offsets are absolute from the start of the record, not running totals;
		         // OrderSysID at 19 and BrokerOrderID at 51 leave 32 bytes for OrderSysID, so
		         // widening a native field means shifting every later offset by hand.
		         order.OrderSysID     = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOrder+19));	       
		         order.BrokerOrderID  = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOrder+51)); 
		         order.SessionID      = *(int*)((byte*)pRspQryOrder+84);      
		         order.OrderRef       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOrder+88));	       
		         order.ExchangeID     = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOrder+121));	       
		         order.InstrumentID   = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOrder+126));	       
		         // Single-byte code fields are read as sbyte and then cast to char, so an ASCII
		         // byte such as 0x31 arrives as '1', while a byte above 0x7F sign-extends, e.g.
		         // 0xB0 reads as -80 and becomes the char U+FFB0.
		         order.Direction      = (char)(*(sbyte*)((byte*)pRspQryOrder+158));     
		         order.OffsetFlag     = (char)(*(sbyte*)((byte*)pRspQryOrder+159));    
		         order.HedgeType      = (char)(*(sbyte*)((byte*)pRspQryOrder+160));     
		         // Prices and volumes are 8-byte doubles read in place; OrderPrice at 164 and
		         // OrderVolume at 172 are back to back, and a 3-byte gap separates HedgeType at
		         // 160 from OrderPrice.
		         order.OrderPrice     = *(double*)((byte*)pRspQryOrder+164);  
		         order.OrderVolume    = *(double*)((byte*)pRspQryOrder+172);  
		         order.OrderStatus    = (char)(*(sbyte*)((byte*)pRspQryOrder+180));  
		         order.TradeVolume    = *(double*)((byte*)pRspQryOrder+184);  
		         order.CancelVolume   = *(double*)((byte*)pRspQryOrder+192);  
		         order.TradePrice     = *(double*)((byte*)pRspQryOrder+200);  
		         // Day and time values are raw 32-bit ints copied unchanged; no date parsing
		         // happens here, so the handler gets exactly the integers the native side wrote.
		         order.TradingDay     = *(int*)((byte*)pRspQryOrder+208);      
		         order.InsertDate     = *(int*)((byte*)pRspQryOrder+212);      
		         order.InsertTime     = *(int*)((byte*)pRspQryOrder+216);      
		         order.ReportTime     = *(int*)((byte*)pRspQryOrder+220);      
		         order.OrderCommand   = *(int*)((byte*)pRspQryOrder+224);      
		         order.MinVolume      = *(double*)((byte*)pRspQryOrder+228);  
		         order.SpringPrice    = *(double*)((byte*)pRspQryOrder+236);  
		         order.SwapOrderFlag  = (char)(*(sbyte*)((byte*)pRspQryOrder+244));
		         order.ForceCloseReason = (char)(*(sbyte*)((byte*)pRspQryOrder+245));
		         // ErrorMsg is the widest field read here: it starts at 246 and UnderlyingInstrID
		         // starts at 502, which leaves 256 bytes for the message text.
		         order.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOrder+246));	       
		         order.UnderlyingInstrID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOrder+502));	       
		         order.OrderSource    = (char)(*(sbyte*)((byte*)pRspQryOrder+534));  
		         order.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOrder+535));	       
		     }
	        // The handler is located by stepping 4 bytes past a, casting that address to dk* and
	        // passing it to xc; each method in this file uses this same lookup.
	        xc((dk*)((byte*)a+4)).OnRspQryOrder(order, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts a trade reply into a TALBERIATradeField in the same way as ua, and forwards it
	 /// with the error info, nRequestID and bIsLast to OnRspQryTrade, passing null for any record
	 /// pointer that was null.
	 /// </summary>
	 internal static unsafe void ub(c.s4* a, c.sS* pRspQryTrade, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIATradeField trade = null;
		 if (pRspQryTrade!=null)
                     {
                       // vp gets the raw record before the copy, in the same position as the vo
                       // call in ua.
                       vp(a,pRspQryTrade);
                       trade = new TALBERIATradeField();
		         trade.AccountID      = Marshal.PtrToStringAnsi((IntPtr)pRspQryTrade);	       
		         // The trade layout shares AccountID at offset 0 with the order layout, but
		         // TradeID is inserted at 19, so every later field sits 32 bytes further on than
		         // in ua; for example SessionID moves from 84 to 116 and Direction moves from 158
		         // to 190.
		         trade.TradeID        = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryTrade+19));	       
		         trade.OrderSysID     = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryTrade+51));	       
		         trade.BrokerOrderID  = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryTrade+83)); 
		         trade.SessionID      = *(int*)((byte*)pRspQryTrade+116);      
		         trade.OrderRef       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryTrade+120));	       
		         trade.ExchangeID     = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryTrade+153));	       
		         trade.InstrumentID   = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryTrade+158));	       
		         trade.Direction      = (char)(*(sbyte*)((byte*)pRspQryTrade+190));     
		         trade.OffsetFlag     = (char)(*(sbyte*)((byte*)pRspQryTrade+191));    
		         trade.HedgeType      = (char)(*(sbyte*)((byte*)pRspQryTrade+192));     
		         // TradeVolume and TradePrice are consecutive doubles at 196 and 204, followed by
		         // TradingDay and TradeTime as raw ints at 212 and 216.
		         trade.TradeVolume    = *(double*)((byte*)pRspQryTrade+196);  
		         trade.TradePrice     = *(double*)((byte*)pRspQryTrade+204);  
		         trade.TradingDay     = *(int*)((byte*)pRspQryTrade+212);     
		         trade.TradeTime      = *(int*)((byte*)pRspQryTrade+216);     
		         // UnderlyingInstrID and CombPositionID end the record, and nothing beyond the
		         // string that starts at 252 is read.
		         trade.UnderlyingInstrID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryTrade+220));	       
		         trade.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryTrade+252));	       
		     }
	        xc((dk*)((byte*)a+4)).OnRspQryTrade(trade, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts an exercise reply into a TALBERIAExerciseField and forwards it with the error info
	 /// to OnRspQryExercise; unlike ua and ub, it calls no helper on the raw record before copying.
	 /// </summary>
	 internal static unsafe void uc(c.s4* a, c.s7* pRspQryExercise, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIAExerciseField exercise = null;
		 if (pRspQryExercise!=null)
                     {
                       exercise = new TALBERIAExerciseField();
		         exercise.AccountID    = Marshal.PtrToStringAnsi((IntPtr)pRspQryExercise);	       
		         exercise.ExerciseOrderSysID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryExercise+19));	       
		         // SessionID is an int at 52, placed between the ExerciseOrderSysID string at 19
		         // and the ExerciseRef string at 56.
		         exercise.SessionID    = *(int*)((byte*)pRspQryExercise+52);  
		         exercise.ExerciseRef  = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryExercise+56));	       
		         exercise.ExchangeID   = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryExercise+89));	       
		         exercise.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryExercise+94));	       
		         exercise.HedgeType    = (char)(*(sbyte*)((byte*)pRspQryExercise+126));  
		         exercise.ExerciseType = (char)(*(sbyte*)((byte*)pRspQryExercise+127)); 
		         // OrderVolume is the only double in this record, and OrderStatus follows it at
		         // 136, exactly 8 bytes later.
		         exercise.OrderVolume  = *(double*)((byte*)pRspQryExercise+128);  
		         exercise.OrderStatus  = (char)(*(sbyte*)((byte*)pRspQryExercise+136)); 
		         exercise.InsertDate   = *(int*)((byte*)pRspQryExercise+140);  
		         exercise.InsertTime   = *(int*)((byte*)pRspQryExercise+144);  
		         // ErrorMsg spans 148 to 404, the same 256-byte width it has in ua.
		         exercise.ErrorMsg     = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryExercise+148));	       
		         exercise.UnderlyingInstrID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryExercise+404));	       
		         exercise.OrderSource  = (char)(*(sbyte*)((byte*)pRspQryExercise+436)); 
		         // The record ends with three adjacent code bytes, OrderSource, CloseFlag and
		         // OffsetFlag, at 436, 437 and 438, each cast from sbyte to char as in ua.
		         exercise.CloseFlag    = (char)(*(sbyte*)((byte*)pRspQryExercise+437));  
		         exercise.OffsetFlag   = (char)(*(sbyte*)((byte*)pRspQryExercise+438)); 
		     }
	        xc((dk*)((byte*)a+4)).OnRspQryExercise(exercise, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts a lock reply into a TALBERIALockField and forwards it with the error info to
	 /// OnRspQryLock; the local is named lockField because lock is a C# keyword.
	 /// </summary>
	 internal static unsafe void ud(c.s4* a, c.sr* pRspQryLock, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIALockField lockField = null;
		 if (pRspQryLock!=null)
                     {
                       lockField = new TALBERIALockField();
		         lockField.AccountID    = Marshal.PtrToStringAnsi((IntPtr)pRspQryLock);	       
		         lockField.LockOrderSysID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryLock+19));	       
		         lockField.ExchangeID   = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryLock+51));	       
		         // UnderlyingInstrID at 56 follows ExchangeID at 51, giving ExchangeID 5 bytes,
		         // the same width it has in ua (121 to 126).
		         lockField.UnderlyingInstrID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryLock+56));	       
		         lockField.LockType     = (char)(*(sbyte*)((byte*)pRspQryLock+88));  
		         lockField.OrderVolume  = *(double*)((byte*)pRspQryLock+92);  
		         lockField.OrderStatus  = (char)(*(sbyte*)((byte*)pRspQryLock+100)); 
		         // TradingDay and InsertTime are copied as raw ints, and this record carries no
		         // InsertDate.
		         lockField.TradingDay   = *(int*)((byte*)pRspQryLock+104);  
		         lockField.InsertTime   = *(int*)((byte*)pRspQryLock+108);  
		         // ErrorMsg again spans 256 bytes, from 112 to 368, with the OrderSource code byte
		         // directly after it.
		         lockField.ErrorMsg     = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryLock+112));	       
		         lockField.OrderSource  = (char)(*(sbyte*)((byte*)pRspQryLock+368)); 
		     }
	        xc((dk*)((byte*)a+4)).OnRspQryLock(lockField, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts a combination-action reply into a TALBERIACombActionField and forwards it with the
	 /// error info to OnRspQryCombAction.
	 /// </summary>
	 internal static unsafe void ue(c.s4* a, c.sy* pRspQryCombAction, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIACombActionField combAction = null;
		 if (pRspQryCombAction!=null)
                     {
                       combAction = new TALBERIACombActionField();
		         combAction.AccountID  = Marshal.PtrToStringAnsi((IntPtr)pRspQryCombAction);	       
		         combAction.CombOrderSysID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombAction+19));	       
		         combAction.CombPositionID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombAction+51));	       
		         combAction.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombAction+83));	       
		         combAction.InstrumentID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombAction+88));	       
		         combAction.CombOrderSysID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombAction+19));	       
		         // CombStrategyID starts at 120 and the Direction byte at 129, so the strategy
		         // string has 9 bytes before the next field.
		         combAction.CombStrategyID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombAction+120));	       
		         combAction.Direction  = (char)(*(sbyte*)((byte*)pRspQryCombAction+129)); 
		         // Direction, CombDirection and HedgeType are three adjacent code bytes at 129,
		         // 130 and 131, and OrderVolume starts right after them at 132.
		         combAction.CombDirection = (char)(*(sbyte*)((byte*)pRspQryCombAction+130)); 
		         combAction.HedgeType  = (char)(*(sbyte*)((byte*)pRspQryCombAction+131)); 
		         combAction.OrderVolume = *(double*)((byte*)pRspQryCombAction+132);  
		         combAction.OrderStatus = (char)(*(sbyte*)((byte*)pRspQryCombAction+140)); 
		         // TradingDay, InsertDate and InsertTime are consecutive raw ints at 144, 148 and
		         // 152, then ErrorMsg fills 156 to 412.
		         combAction.TradingDay = *(int*)((byte*)pRspQryCombAction+144);  
		         combAction.InsertDate = *(int*)((byte*)pRspQryCombAction+148);  
		         combAction.InsertTime = *(int*)((byte*)pRspQryCombAction+152);  
		         combAction.ErrorMsg   = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombAction+156));	       
		         combAction.OrderSource = (char)(*(sbyte*)((byte*)pRspQryCombAction+412)); 
		     }
	        xc((dk*)((byte*)a+4)).OnRspQryCombAction(combAction, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts a combination-volume reply into a TALBERIARspQryCombVolumeField and forwards it
	 /// with the error info to OnRspQryCombVolume.
	 /// </summary>
	 internal static unsafe void uf(c.s4* a, c.sG* pRspQryCombVolume, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIARspQryCombVolumeField combVolume = null;
		 if (pRspQryCombVolume!=null)
                     {
                       combVolume = new TALBERIARspQryCombVolumeField();
		         combVolume.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspQryCombVolume);	       
		         // Assignment order here does not follow memory order: CombPositionID is read from
		         // 65, after ExchangeID (19), InstrumentID (24) and CombStrategyID (56) in the
		         // record, so statements may be reordered but each offset must stay with its
		         // field.
		         combVolume.CombPositionID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombVolume+65));	       
		         combVolume.ExchangeID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombVolume+19));	       
		         combVolume.InstrumentID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombVolume+24));	       
		         combVolume.CombStrategyID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCombVolume+56));	       
		         combVolume.CombDirection = (char)(*(sbyte*)((byte*)pRspQryCombVolume+97)); 
		         // MaxOrderVolumeUnit is the only numeric field, a double at 100 that follows the
		         // CombDirection code byte at 97.
		         combVolume.MaxOrderVolumeUnit = *(double*)((byte*)pRspQryCombVolume+100);  
		     }
	        xc((dk*)((byte*)a+4)).OnRspQryCombVolume(combVolume, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts a position-combination detail reply into a
	 /// TALBERIARspQryPositionCombineDetailField and forwards it with the error info to
	 /// OnRspQryPositionCombineDetail.
	 /// </summary>
	 internal static unsafe void ug(c.s4* a, c.so* pRspQryPositionCombineDetail, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIARspQryPositionCombineDetailField combineDetail = null;
		 if (pRspQryPositionCombineDetail!=null)
                     {
                       combineDetail = new TALBERIARspQryPositionCombineDetailField();
		         combineDetail.AccountID   = Marshal.PtrToStringAnsi((IntPtr)pRspQryPositionCombineDetail);	       
		         combineDetail.CombPositionID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryPositionCombineDetail+19));	       
		         combineDetail.ExchangeID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryPositionCombineDetail+51));	       
		         combineDetail.InstrumentID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryPositionCombineDetail+56));	       
		         combineDetail.CombStrategyID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryPositionCombineDetail+88));	       
		         // HedgeType is at 97 and Direction at 98, the reverse of ua, where Direction
		         // comes before HedgeType.
		         combineDetail.HedgeType  = (char)(*(sbyte*)((byte*)pRspQryPositionCombineDetail+97)); 
		         combineDetail.Direction  = (char)(*(sbyte*)((byte*)pRspQryPositionCombineDetail+98)); 
		         // Five doubles follow at 8-byte steps from 100 to 132, ending with
		         // PositionMargin, and OpenDate comes after them as a raw int at 140.
		         combineDetail.YdPositionVolume  = *(double*)((byte*)pRspQryPositionCombineDetail+100);  
		         combineDetail.AvailablePositionVolume  = *(double*)((byte*)pRspQryPositionCombineDetail+108);  
		         combineDetail.TotalCombVolume  = *(double*)((byte*)pRspQryPositionCombineDetail+116);  
		         combineDetail.TotalSplitVolume  = *(double*)((byte*)pRspQryPositionCombineDetail+124);  
		         combineDetail.PositionMargin  = *(double*)((byte*)pRspQryPositionCombineDetail+132);  
		         combineDetail.OpenDate  = *(int*)((byte*)pRspQryPositionCombineDetail+140);  
		     }
	        xc((dk*)((byte*)a+4)).OnRspQryPositionCombineDetail(combineDetail, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts an instrument reply into a TALBERIARspQryInstrumentField and forwards it with the
	 /// error info to OnRspQryInstrument; unlike the other records here, this one starts with
	 /// ExchangeID rather than AccountID.
	 /// </summary>
	 internal static unsafe void uh(c.s4* a, c.s6* pRspQryInstrument, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIARspQryInstrumentField instrument = null;
		 if (pRspQryInstrument!=null)
                     {
                       instrument = new TALBERIARspQryInstrumentField();
		         instrument.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspQryInstrument);	       
		         // ExchangeID takes bytes 0 to 5, the same 5-byte width it has in the other
		         // layouts in this file.
		         instrument.InstrumentID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryInstrument+5));	       
		         instrument.InstrumentName= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryInstrument+37));	       
		         instrument.InstrumentEngName= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryInstrument+69));	       
		         instrument.ProductID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryInstrument+101));	       
		         // ProductType is a single byte at 105, right after the 4 bytes that ProductID
		         // takes from 101.
		         instrument.ProductType  = (char)(*(sbyte*)((byte*)pRspQryInstrument+105)); 
		         // Six doubles from 108 to 148 hold the order-size limits, VolumeMultiple and
		         // PriceTick; they are copied unchanged, so a zero value reaches the handler as
		         // zero.
		         instrument.MaxMarketOrderVolume  = *(double*)((byte*)pRspQryInstrument+108);  
		         instrument.MinMarketOrderVolume  = *(double*)((byte*)pRspQryInstrument+116);  
		         instrument.MaxLimitOrderVolume  = *(double*)((byte*)pRspQryInstrument+124);  
		         instrument.MinLimitOrderVolume  = *(double*)((byte*)pRspQryInstrument+132);  
		         instrument.VolumeMultiple  = *(double*)((byte*)pRspQryInstrument+140);  
		         instrument.PriceTick  = *(double*)((byte*)pRspQryInstrument+148);  
		         instrument.UnderlyingInstrID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryInstrument+156));	       
		         instrument.ExercisePrice  = *(double*)((byte*)pRspQryInstrument+188);  
		         instrument.OptionsType  = (char)(*(sbyte*)((byte*)pRspQryInstrument+196)); 
		         instrument.TradingFlag  = (char)(*(sbyte*)((byte*)pRspQryInstrument+197)); 
		         // Six raw ints from 200 to 220 hold the market, expiry, exercise-window and
		         // delivery-window dates without conversion.
		         instrument.MarketDate = *(int*)((byte*)pRspQryInstrument+200);  
		         instrument.ExpireDate = *(int*)((byte*)pRspQryInstrument+204);  
		         instrument.BeginExerciseDate = *(int*)((byte*)pRspQryInstrument+208);  
		         instrument.EndExerciseDate = *(int*)((byte*)pRspQryInstrument+212);  
		         instrument.BeginDeliveryDate = *(int*)((byte*)pRspQryInstrument+216);  
		         instrument.EndDeliveryDate = *(int*)((byte*)pRspQryInstrument+220);  
		         // CurrencyID is a single code byte cast to char here, not a string, and CombType
		         // is the last byte read at 225.
		         instrument.CurrencyID  = (char)(*(sbyte*)((byte*)pRspQryInstrument+224)); 
		         instrument.CombType  = (char)(*(sbyte*)((byte*)pRspQryInstrument+225)); 
		     }
	        xc((dk*)((byte*)a+4)).OnRspQryInstrument(instrument, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts a covered-short reply into a TALBERIARspQryCoveredShortField and forwards it with
	 /// the error info to OnRspQryCoveredShort.
	 /// </summary>
	 internal static unsafe void ui(c.s4* a, c.sU* pRspQryCoveredShort, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIARspQryCoveredShortField coveredShort = null;
		 if (pRspQryCoveredShort!=null)
                     {
                       coveredShort = new TALBERIARspQryCoveredShortField();
		         coveredShort.AccountID= Marshal.PtrToStringAnsi((IntPtr)pRspQryCoveredShort);	       
		         coveredShort.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCoveredShort+19));	       
		         coveredShort.UnderlyingInstrID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCoveredShort+24));	       
		         // Three doubles at 56, 64 and 72 are copied unchanged, and MsgContent at 80 is
		         // the last field, read up to its first zero byte.
		         coveredShort.CoveredLockVolume  = *(double*)((byte*)pRspQryCoveredShort+56);  
		         coveredShort.CoveredShortVolume  = *(double*)((byte*)pRspQryCoveredShort+64);  
		         coveredShort.CoveredEstimateShortVolume  = *(double*)((byte*)pRspQryCoveredShort+72);  
		         coveredShort.MsgContent = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryCoveredShort+80));	       
		     }
	        xc((dk*)((byte*)a+4)).OnRspQryCoveredShort(coveredShort, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts an exercise-assignment reply into a TALBERIARspQryExerciseAssignField and forwards
	 /// it with the error info to OnRspQryExerciseAssign.
	 /// </summary>
	 internal static unsafe void uj(c.s4* a, c.sR* pRspQryExerciseAssign, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIARspQryExerciseAssignField exerciseAssign = null;
		 if (pRspQryExerciseAssign!=null)
                     {
                       exerciseAssign = new TALBERIARspQryExerciseAssignField();
		         exerciseAssign.AccountID= Marshal.PtrToStringAnsi((IntPtr)pRspQryExerciseAssign);	       
		         exerciseAssign.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryExerciseAssign+19));	       
		         exerciseAssign.UnderlyingInstrID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryExerciseAssign+24));	       
		         exerciseAssign.InstrumentID= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryExerciseAssign+56));	       
		         exerciseAssign.PositionType  = (char)(*(sbyte*)((byte*)pRspQryExerciseAssign+88)); 
		         exerciseAssign.OptionsType  = (char)(*(sbyte*)((byte*)pRspQryExerciseAssign+89)); 
		         // Five doubles from 92 to 124 follow the two code bytes at 88 and 89, with a
		         // 2-byte gap before the first one.
		         exerciseAssign.ExercisePrice  = *(double*)((byte*)pRspQryExerciseAssign+92);  
		         exerciseAssign.ExerciseVolume  = *(double*)((byte*)pRspQryExerciseAssign+100);  
		         exerciseAssign.DeliveryVolume  = *(double*)((byte*)pRspQryExerciseAssign+108);  
		         exerciseAssign.ExerciseFrozenBalance  = *(double*)((byte*)pRspQryExerciseAssign+116);  
		         exerciseAssign.SettlementBalance  = *(double*)((byte*)pRspQryExerciseAssign+124);  
		     }
	        xc((dk*)((byte*)a+4)).OnRspQryExerciseAssign(exerciseAssign, rspInfo, nRequestID, bIsLast);
         }

	 /// <summary>
	 /// Converts a transfer reply into a TALBERIARspTransferField and forwards it with the error
	 /// info to OnRspTransfer; this record starts with an int serial rather than a string.
	 /// </summary>
	 internal static unsafe void uk(c.s4* a, c.sL* pRspTransfer, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
         {	
		 TALBERIARspInfoField rspInfo = null; 
		 if (pRspInfo!=null)
		 {
                       rspInfo = new TALBERIARspInfoField();
		         rspInfo.ErrorID        =*(int*)(pRspInfo);       
		         rspInfo.ErrorMsg       = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo+4));       
		 }
		 TALBERIARspTransferField transfer = null;
		 if (pRspTransfer!=null)
                     {
                       transfer = new TALBERIARspTransferField();
		         transfer.TransferSerialID = *(int*)(pRspTransfer);      
		         // BankID starts at 4 and TransferType at 12, which leaves 8 bytes for BankID.
		         transfer.BankID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspTransfer+4));	       
		         transfer.TransferSerialID = *(int*)(pRspTransfer);      
		         transfer.TransferType  = (char)(*(sbyte*)((byte*)pRspTransfer+12)); 
		         // OccurBalance is a double at 16, and the CurrencyID code byte and the
		         // TransferOccasion string follow at 24 and 25.
		         transfer.OccurBalance = *(double*)((byte*)pRspTransfer+16);  
		         transfer.CurrencyID  = (char)(*(sbyte*)((byte*)pRspTransfer+24)); 
		         transfer.TransferOccasion= Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspTransfer+25));	       
		     }
	        // Uses the same a plus 4 handler lookup as ua, so transfer replies reach the same
	        // handler object as the query replies.
	        xc((dk*)((byte*)a+4)).OnRspTransfer(transfer, rspInfo, nRequestID, bIsLast);
         }
}
