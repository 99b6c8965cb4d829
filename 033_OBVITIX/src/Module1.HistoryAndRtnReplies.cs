using OBVITIX;
using std;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

internal partial class Module1
{
    /// <summary>
    /// Converts one native option-underlying query reply into managed objects and raises
    /// OnRspQryOptUnderly. A null record or null error pointer becomes a null managed argument, and
    /// the callback is still raised, so the handler runs once per native callback whatever arrives.
    /// nRequestID and bIsLast pass through unchanged, which lets the handler match rows to its
    /// request and see when a multi-row reply has ended.
    /// </summary>
    internal static unsafe void va(c.s4* self, c.sA* pRspQryOptUnderly, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspInfoField rspInfo;
        // A null info pointer means the reply carries no error block, so the handler receives null
        // rather than an object with ErrorID 0.
        if (pRspInfo == null)
        {
            rspInfo = null;
        }
        else
        {
            rspInfo = new TALBERIARspInfoField();
            // The error block begins with a 4-byte int code, so the text starts at offset 4. It is
            // read as a zero-terminated ANSI string in the process's default code page.
            rspInfo.ErrorID = *(int*)pRspInfo;
            rspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo + 4));
        }
        TALBERIARspQryOptUnderlyField field;
        if (pRspQryOptUnderly == null)
        {
            field = null;
        }
        else
        {
            field = new TALBERIARspQryOptUnderlyField();
            // Each string is read from a fixed offset up to its first zero byte. ExchangeID starts
            // at 0 and UnderlyingInstrID at 5, which leaves 5 bytes for the exchange code,
            // terminator included.
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspQryOptUnderly);
            field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOptUnderly + 5));
            field.UnderlyingType = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOptUnderly + 37));
            // Single-byte flags are read as sbyte and widened to char. Bytes 0 to 127 keep their
            // character, while a byte such as 0x80 becomes -128 and then char U+FF80.
            field.CurrencyID = (char)*(sbyte*)((byte*)pRspQryOptUnderly + 42);
            field.UnderlyingStatus = (char)*(sbyte*)((byte*)pRspQryOptUnderly + 43);
            // Numeric fields are read in place with no conversion. This double begins right after
            // the two flag bytes at 42 and 43, with no gap.
            field.UpperLimitPrice = *(double*)((byte*)pRspQryOptUnderly + 44);
            field.LowerLimitPrice = *(double*)((byte*)pRspQryOptUnderly + 52);
            field.UnderlyingHighAmount = *(double*)((byte*)pRspQryOptUnderly + 60);
            field.UnderlyingLowAmount = *(double*)((byte*)pRspQryOptUnderly + 68);
            field.VolumeMultiple = *(double*)((byte*)pRspQryOptUnderly + 76);
            field.BuyUnit = *(int*)((byte*)pRspQryOptUnderly + 84);
            field.SellUnit = *(int*)((byte*)pRspQryOptUnderly + 88);
            field.PriceStep = *(int*)((byte*)pRspQryOptUnderly + 92);
            // Dates arrive as plain ints and are copied unchanged, with no parsing or validation.
            // A zero or malformed date reaches the handler as is.
            field.MarketDate = *(int*)((byte*)pRspQryOptUnderly + 96);
            field.DelistDate = *(int*)((byte*)pRspQryOptUnderly + 100);
            field.UnderlyingMarketHighAmount = *(double*)((byte*)pRspQryOptUnderly + 104);
            field.UnderlyingMarketLowAmount = *(double*)((byte*)pRspQryOptUnderly + 112);
            // UnderlyingName starts at 120, after the numeric block, and the next field read
            // begins at 152, 32 bytes later.
            field.UnderlyingName = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryOptUnderly + 120));
            field.MarketBuyUnit = *(int*)((byte*)pRspQryOptUnderly + 152);
            field.MarketSellUnit = *(int*)((byte*)pRspQryOptUnderly + 156);
            field.UnderlyingValidDate = *(int*)((byte*)pRspQryOptUnderly + 160);
            field.UpdateType = *(int*)((byte*)pRspQryOptUnderly + 164);
        }
        // The built objects, either of which may be null, go to OnRspQryOptUnderly on the object
        // xc returns for the address 4 bytes past self. An exception thrown by the handler
        // propagates out of va.
        xc((dk*)((byte*)self + 4)).OnRspQryOptUnderly(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Follows the same pattern as va for a depth-market query reply. Null info or record pointers
    /// yield null arguments; otherwise each field is copied from its fixed offset before the
    /// callback is raised.
    /// </summary>
    internal static unsafe void vb(c.s4* self, c.su* pRspQrySecuDepthMarket, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspInfoField rspInfo;
        if (pRspInfo == null)
        {
            rspInfo = null;
        }
        else
        {
            rspInfo = new TALBERIARspInfoField();
            rspInfo.ErrorID = *(int*)pRspInfo;
            rspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo + 4));
        }
        TALBERIARspQrySecuDepthMarketField field;
        if (pRspQrySecuDepthMarket == null)
        {
            field = null;
        }
        else
        {
            field = new TALBERIARspQrySecuDepthMarketField();
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)pRspQrySecuDepthMarket);
            field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQrySecuDepthMarket + 5));
            // The name starts at 37, and LastPrice is read at 72, 35 bytes later. Nothing between
            // the end of the name text and 72 is read.
            field.UnderlyingName = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQrySecuDepthMarket + 37));
            field.LastPrice = *(double*)((byte*)pRspQrySecuDepthMarket + 72);
            field.OpenPrice = *(double*)((byte*)pRspQrySecuDepthMarket + 80);
            field.UnderlyingPreClosePrice = *(double*)((byte*)pRspQrySecuDepthMarket + 88);
            field.HighestPrice = *(double*)((byte*)pRspQrySecuDepthMarket + 96);
            field.LowestPrice = *(double*)((byte*)pRspQrySecuDepthMarket + 104);
            field.TradeBalance = *(double*)((byte*)pRspQrySecuDepthMarket + 112);
            // Volumes are doubles like the prices, so fractional values pass through unrounded.
            field.TradeVolume = *(double*)((byte*)pRspQrySecuDepthMarket + 120);
            // Five price levels follow, each a 32-byte group of bid price, bid volume, ask price
            // and ask volume. Level n starts at 128 + 32 × (n − 1): level 2 at 160, level 5 at
            // 256, ending with AskVolume5 at 280.
            field.BidPrice1 = *(double*)((byte*)pRspQrySecuDepthMarket + 128);
            field.BidVolume1 = *(double*)((byte*)pRspQrySecuDepthMarket + 136);
            field.AskPrice1 = *(double*)((byte*)pRspQrySecuDepthMarket + 144);
            field.AskVolume1 = *(double*)((byte*)pRspQrySecuDepthMarket + 152);
            field.BidPrice2 = *(double*)((byte*)pRspQrySecuDepthMarket + 160);
            field.BidVolume2 = *(double*)((byte*)pRspQrySecuDepthMarket + 168);
            field.AskPrice2 = *(double*)((byte*)pRspQrySecuDepthMarket + 176);
            field.AskVolume2 = *(double*)((byte*)pRspQrySecuDepthMarket + 184);
            field.BidPrice3 = *(double*)((byte*)pRspQrySecuDepthMarket + 192);
            field.BidVolume3 = *(double*)((byte*)pRspQrySecuDepthMarket + 200);
            field.AskPrice3 = *(double*)((byte*)pRspQrySecuDepthMarket + 208);
            field.AskVolume3 = *(double*)((byte*)pRspQrySecuDepthMarket + 216);
            field.BidPrice4 = *(double*)((byte*)pRspQrySecuDepthMarket + 224);
            field.BidVolume4 = *(double*)((byte*)pRspQrySecuDepthMarket + 232);
            field.AskPrice4 = *(double*)((byte*)pRspQrySecuDepthMarket + 240);
            field.AskVolume4 = *(double*)((byte*)pRspQrySecuDepthMarket + 248);
            field.BidPrice5 = *(double*)((byte*)pRspQrySecuDepthMarket + 256);
            field.BidVolume5 = *(double*)((byte*)pRspQrySecuDepthMarket + 264);
            field.AskPrice5 = *(double*)((byte*)pRspQrySecuDepthMarket + 272);
            field.AskVolume5 = *(double*)((byte*)pRspQrySecuDepthMarket + 280);
        }
        xc((dk*)((byte*)self + 4)).OnRspQrySecuDepthMarket(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a historical order record into TALBERIAOrderField. The offsets match those vf uses
    /// for order notices, so a change to the native order layout has to be made in both methods
    /// together.
    /// </summary>
    internal static unsafe void vc(c.s4* self, c.s0* pRspQryHistOrder, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspInfoField rspInfo;
        if (pRspInfo == null)
        {
            rspInfo = null;
        }
        else
        {
            rspInfo = new TALBERIARspInfoField();
            rspInfo.ErrorID = *(int*)pRspInfo;
            rspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo + 4));
        }
        TALBERIAOrderField field;
        if (pRspQryHistOrder == null)
        {
            field = null;
        }
        else
        {
            field = new TALBERIAOrderField();
            field.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspQryHistOrder);
            field.OrderSysID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistOrder + 19));
            field.BrokerOrderID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistOrder + 51));
            // SessionID at 84 follows BrokerOrderID at 51, which leaves 33 bytes for that id.
            field.SessionID = *(int*)((byte*)pRspQryHistOrder + 84);
            field.OrderRef = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistOrder + 88));
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistOrder + 121));
            field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistOrder + 126));
            // Direction, OffsetFlag and HedgeType are three consecutive bytes at 158 to 160.
            // OrderPrice then begins at 164, the next multiple of 4, so bytes 161 to 163 are not
            // read.
            field.Direction = (char)*(sbyte*)((byte*)pRspQryHistOrder + 158);
            field.OffsetFlag = (char)*(sbyte*)((byte*)pRspQryHistOrder + 159);
            field.HedgeType = (char)*(sbyte*)((byte*)pRspQryHistOrder + 160);
            field.OrderPrice = *(double*)((byte*)pRspQryHistOrder + 164);
            field.OrderVolume = *(double*)((byte*)pRspQryHistOrder + 172);
            // OrderStatus is the single byte at 180, and the three bytes after it are skipped
            // before TradeVolume at 184.
            field.OrderStatus = (char)*(sbyte*)((byte*)pRspQryHistOrder + 180);
            field.TradeVolume = *(double*)((byte*)pRspQryHistOrder + 184);
            field.CancelVolume = *(double*)((byte*)pRspQryHistOrder + 192);
            field.TradePrice = *(double*)((byte*)pRspQryHistOrder + 200);
            field.TradingDay = *(int*)((byte*)pRspQryHistOrder + 208);
            field.InsertDate = *(int*)((byte*)pRspQryHistOrder + 212);
            field.InsertTime = *(int*)((byte*)pRspQryHistOrder + 216);
            field.ReportTime = *(int*)((byte*)pRspQryHistOrder + 220);
            field.OrderCommand = *(int*)((byte*)pRspQryHistOrder + 224);
            // MinVolume begins at 228, directly after the OrderCommand int at 224 with no gap. Its
            // offset is a multiple of 4 but not of 8.
            field.MinVolume = *(double*)((byte*)pRspQryHistOrder + 228);
            field.SpringPrice = *(double*)((byte*)pRspQryHistOrder + 236);
            field.SwapOrderFlag = (char)*(sbyte*)((byte*)pRspQryHistOrder + 244);
            field.ForceCloseReason = (char)*(sbyte*)((byte*)pRspQryHistOrder + 245);
            // ErrorMsg is read from 246, and UnderlyingInstrID starts 256 bytes later at 502.
            field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistOrder + 246));
            field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistOrder + 502));
            field.OrderSource = (char)*(sbyte*)((byte*)pRspQryHistOrder + 534);
            // CombPositionID at 535 is the last field read; nothing after it is copied.
            field.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistOrder + 535));
        }
        // The reply is raised through OnRspQryHistOrder with the same null and pass-through rules
        // as va.
        xc((dk*)((byte*)self + 4)).OnRspQryHistOrder(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a historical trade record. Its leading fields mirror the order record, but TradeID
    /// sits at 19, so each later identifier moves by 32 bytes: OrderSysID from 19 to 51 and
    /// SessionID from 84 to 116.
    /// </summary>
    internal static unsafe void vd(c.s4* self, c.sS* pRspQryHistTrade, c.Z7* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspInfoField rspInfo;
        if (pRspInfo == null)
        {
            rspInfo = null;
        }
        else
        {
            rspInfo = new TALBERIARspInfoField();
            rspInfo.ErrorID = *(int*)pRspInfo;
            rspInfo.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspInfo + 4));
        }
        TALBERIATradeField field;
        if (pRspQryHistTrade == null)
        {
            field = null;
        }
        else
        {
            field = new TALBERIATradeField();
            field.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRspQryHistTrade);
            field.TradeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistTrade + 19));
            field.OrderSysID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistTrade + 51));
            field.BrokerOrderID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistTrade + 83));
            field.SessionID = *(int*)((byte*)pRspQryHistTrade + 116);
            field.OrderRef = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistTrade + 120));
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistTrade + 153));
            field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistTrade + 158));
            field.Direction = (char)*(sbyte*)((byte*)pRspQryHistTrade + 190);
            field.OffsetFlag = (char)*(sbyte*)((byte*)pRspQryHistTrade + 191);
            field.HedgeType = (char)*(sbyte*)((byte*)pRspQryHistTrade + 192);
            // TradeVolume starts at 196, the first multiple of 4 after the flag bytes at 190 to
            // 192.
            field.TradeVolume = *(double*)((byte*)pRspQryHistTrade + 196);
            field.TradePrice = *(double*)((byte*)pRspQryHistTrade + 204);
            field.TradingDay = *(int*)((byte*)pRspQryHistTrade + 212);
            // TradeTime is an int copied unchanged; its encoding is left to the handler.
            field.TradeTime = *(int*)((byte*)pRspQryHistTrade + 216);
            field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistTrade + 220));
            field.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRspQryHistTrade + 252));
        }
        xc((dk*)((byte*)self + 4)).OnRspQryHistTrade(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an order notice with no request id or last-row flag, so OnRtnOrder receives only the
    /// field, or null when no record was supplied. A non-null record is first handed to vo, then
    /// copied field by field.
    /// </summary>
    internal static unsafe void vf(c.s4* self, c.s0* pRtnOrder)
    {
        TALBERIAOrderField field;
        if (pRtnOrder == null)
        {
            field = null;
        }
        else
        {
            // vo receives the raw native record before any managed copy is made, and it is not
            // called at all when the pointer is null.
            vo(self, pRtnOrder);
            field = new TALBERIAOrderField();
            // Like the history-order copy in vc, CombPositionID at offset 535 is read here as well,
            // so order notices carry it too.
            field.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRtnOrder);
            field.OrderSysID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnOrder + 19));
            field.BrokerOrderID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnOrder + 51));
            field.SessionID = *(int*)((byte*)pRtnOrder + 84);
            field.OrderRef = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnOrder + 88));
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnOrder + 121));
            field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnOrder + 126));
            field.Direction = (char)*(sbyte*)((byte*)pRtnOrder + 158);
            field.OffsetFlag = (char)*(sbyte*)((byte*)pRtnOrder + 159);
            field.HedgeType = (char)*(sbyte*)((byte*)pRtnOrder + 160);
            field.OrderPrice = *(double*)((byte*)pRtnOrder + 164);
            field.OrderVolume = *(double*)((byte*)pRtnOrder + 172);
            field.OrderStatus = (char)*(sbyte*)((byte*)pRtnOrder + 180);
            field.TradeVolume = *(double*)((byte*)pRtnOrder + 184);
            field.CancelVolume = *(double*)((byte*)pRtnOrder + 192);
            field.TradePrice = *(double*)((byte*)pRtnOrder + 200);
            field.TradingDay = *(int*)((byte*)pRtnOrder + 208);
            field.InsertDate = *(int*)((byte*)pRtnOrder + 212);
            field.InsertTime = *(int*)((byte*)pRtnOrder + 216);
            field.ReportTime = *(int*)((byte*)pRtnOrder + 220);
            field.OrderCommand = *(int*)((byte*)pRtnOrder + 224);
            field.MinVolume = *(double*)((byte*)pRtnOrder + 228);
            field.SpringPrice = *(double*)((byte*)pRtnOrder + 236);
            field.SwapOrderFlag = (char)*(sbyte*)((byte*)pRtnOrder + 244);
            field.ForceCloseReason = (char)*(sbyte*)((byte*)pRtnOrder + 245);
            field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnOrder + 246));
            field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnOrder + 502));
            field.OrderSource = (char)*(sbyte*)((byte*)pRtnOrder + 534);
            field.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnOrder + 535));
        }
        // Unlike the query replies, notices carry no error-info block, so the field is the only
        // argument.
        xc((dk*)((byte*)self + 4)).OnRtnOrder(field);
    }

    /// <summary>
    /// Converts an exercise notice, whose layout differs from the order record. SessionID sits at
    /// 52, right after a 33-byte ExerciseOrderSysID slot that starts at 19.
    /// </summary>
    internal static unsafe void vg(c.s4* self, c.s7* pRtnExercise)
    {
        TALBERIAExerciseField field;
        if (pRtnExercise == null)
        {
            field = null;
        }
        else
        {
            field = new TALBERIAExerciseField();
            field.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRtnExercise);
            field.ExerciseOrderSysID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnExercise + 19));
            field.SessionID = *(int*)((byte*)pRtnExercise + 52);
            field.ExerciseRef = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnExercise + 56));
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnExercise + 89));
            field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnExercise + 94));
            field.HedgeType = (char)*(sbyte*)((byte*)pRtnExercise + 126);
            field.ExerciseType = (char)*(sbyte*)((byte*)pRtnExercise + 127);
            // OrderVolume begins at 128, immediately after the HedgeType and ExerciseType bytes at
            // 126 and 127.
            field.OrderVolume = *(double*)((byte*)pRtnExercise + 128);
            field.OrderStatus = (char)*(sbyte*)((byte*)pRtnExercise + 136);
            field.InsertDate = *(int*)((byte*)pRtnExercise + 140);
            field.InsertTime = *(int*)((byte*)pRtnExercise + 144);
            // ErrorMsg is read from 148, and UnderlyingInstrID starts 256 bytes later at 404.
            field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnExercise + 148));
            field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnExercise + 404));
            field.OrderSource = (char)*(sbyte*)((byte*)pRtnExercise + 436);
            // CloseFlag and OffsetFlag are trailing single-byte flags at 437 and 438, read after
            // OrderSource at 436.
            field.CloseFlag = (char)*(sbyte*)((byte*)pRtnExercise + 437);
            field.OffsetFlag = (char)*(sbyte*)((byte*)pRtnExercise + 438);
        }
        xc((dk*)((byte*)self + 4)).OnRtnExercise(field);
    }

    /// <summary>
    /// Converts a combination-action notice and raises OnRtnCombAction; a null input again yields a
    /// null argument.
    /// </summary>
    internal static unsafe void vh(c.s4* self, c.sy* pRtnCombAction)
    {
        TALBERIACombActionField field;
        if (pRtnCombAction == null)
        {
            field = null;
        }
        else
        {
            field = new TALBERIACombActionField();
            field.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRtnCombAction);
            field.CombOrderSysID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnCombAction + 19));
            field.CombPositionID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnCombAction + 51));
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnCombAction + 83));
            field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnCombAction + 88));
            // InstrumentID starts at 88 and Direction at 129, a 41-byte slot, wider than the
            // 32-byte instrument slots in the order and trade records.
            field.Direction = (char)*(sbyte*)((byte*)pRtnCombAction + 129);
            field.CombDirection = (char)*(sbyte*)((byte*)pRtnCombAction + 130);
            field.HedgeType = (char)*(sbyte*)((byte*)pRtnCombAction + 131);
            // OrderVolume at 132 follows the three flag bytes at 129 to 131 with no gap.
            field.OrderVolume = *(double*)((byte*)pRtnCombAction + 132);
            field.OrderStatus = (char)*(sbyte*)((byte*)pRtnCombAction + 140);
            field.TradingDay = *(int*)((byte*)pRtnCombAction + 144);
            field.InsertDate = *(int*)((byte*)pRtnCombAction + 148);
            field.InsertTime = *(int*)((byte*)pRtnCombAction + 152);
            // ErrorMsg is read from 156, and OrderSource sits 256 bytes later at 412.
            field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnCombAction + 156));
            field.OrderSource = (char)*(sbyte*)((byte*)pRtnCombAction + 412);
        }
        xc((dk*)((byte*)self + 4)).OnRtnCombAction(field);
    }

    /// <summary>
    /// Converts a lock notice. Unlike the other notices, it names the instrument only through
    /// UnderlyingInstrID, and it carries TradingDay and InsertTime but no InsertDate.
    /// </summary>
    internal static unsafe void vi(c.s4* self, c.sr* pRtnLock)
    {
        TALBERIALockField field;
        if (pRtnLock == null)
        {
            field = null;
        }
        else
        {
            field = new TALBERIALockField();
            field.AccountID = Marshal.PtrToStringAnsi((IntPtr)pRtnLock);
            field.LockOrderSysID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnLock + 19));
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnLock + 51));
            field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnLock + 56));
            field.LockType = (char)*(sbyte*)((byte*)pRtnLock + 88);
            // OrderVolume begins at 92, so the three bytes after LockType at 88 are skipped.
            field.OrderVolume = *(double*)((byte*)pRtnLock + 92);
            field.OrderStatus = (char)*(sbyte*)((byte*)pRtnLock + 100);
            field.TradingDay = *(int*)((byte*)pRtnLock + 104);
            field.InsertTime = *(int*)((byte*)pRtnLock + 108);
            field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pRtnLock + 112));
            field.OrderSource = (char)*(sbyte*)((byte*)pRtnLock + 368);
        }
        xc((dk*)((byte*)self + 4)).OnRtnLock(field);
    }

    /// <summary>
    /// Converts a failed order-action notice. OrderActionRef at 121 moves ExchangeID and every
    /// later field 33 bytes further than in the order record, for example ExchangeID from 121 to
    /// 154 and Direction from 158 to 191.
    /// </summary>
    internal static unsafe void vj(c.s4* self, c.s2* pErrRtnOrderAction)
    {
        TALBERIAOrderActionField field;
        if (pErrRtnOrderAction == null)
        {
            field = null;
        }
        else
        {
            field = new TALBERIAOrderActionField();
            field.AccountID = Marshal.PtrToStringAnsi((IntPtr)pErrRtnOrderAction);
            field.OrderSysID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pErrRtnOrderAction + 19));
            field.BrokerOrderID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pErrRtnOrderAction + 51));
            field.SessionID = *(int*)((byte*)pErrRtnOrderAction + 84);
            field.OrderRef = Marshal.PtrToStringAnsi((IntPtr)((byte*)pErrRtnOrderAction + 88));
            field.OrderActionRef = Marshal.PtrToStringAnsi((IntPtr)((byte*)pErrRtnOrderAction + 121));
            field.ExchangeID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pErrRtnOrderAction + 154));
            field.InstrumentID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pErrRtnOrderAction + 159));
            field.Direction = (char)*(sbyte*)((byte*)pErrRtnOrderAction + 191);
            field.OffsetFlag = (char)*(sbyte*)((byte*)pErrRtnOrderAction + 192);
            field.HedgeType = (char)*(sbyte*)((byte*)pErrRtnOrderAction + 193);
            field.OrderPrice = *(double*)((byte*)pErrRtnOrderAction + 196);
            field.OrderVolume = *(double*)((byte*)pErrRtnOrderAction + 204);
            // Two status bytes sit side by side, OrderActionStatus at 212 and OrderStatus at 213,
            // and TradingDay follows at 216.
            field.OrderActionStatus = (char)*(sbyte*)((byte*)pErrRtnOrderAction + 212);
            field.OrderStatus = (char)*(sbyte*)((byte*)pErrRtnOrderAction + 213);
            field.TradingDay = *(int*)((byte*)pErrRtnOrderAction + 216);
            field.ActionDate = *(int*)((byte*)pErrRtnOrderAction + 220);
            field.ActionTime = *(int*)((byte*)pErrRtnOrderAction + 224);
            field.ErrorMsg = Marshal.PtrToStringAnsi((IntPtr)((byte*)pErrRtnOrderAction + 228));
            field.UnderlyingInstrID = Marshal.PtrToStringAnsi((IntPtr)((byte*)pErrRtnOrderAction + 484));
            field.OrderSource = (char)*(sbyte*)((byte*)pErrRtnOrderAction + 516);
        }
        // Only the field is passed, because no separate error-info block is read for this notice;
        // the failure text is the record's own ErrorMsg.
        xc((dk*)((byte*)self + 4)).OnErrRtnOrderAction(field);
    }

    /// <summary>
    /// Delegates the conversion to vr, so the client-notice copy lives in one place. A null pointer
    /// makes vr return null, and that null is forwarded to OnRtnClientNotice.
    /// </summary>
    internal static unsafe void vk(c.s4* self, c.sF* pRtnClientNotice)
    {
        xc((dk*)((byte*)self + 4)).OnRtnClientNotice(vr(self, pRtnClientNotice));
    }

    /// <summary>
    /// Forwards value, reinterpreted as cs*, to zq with the fixed arguments true and 0, and does
    /// nothing else.
    /// </summary>
    internal static unsafe void vq(da* value)
    {
        zq((cs*)value, true, 0U);
    }

    /// <summary>
    /// Builds a TALBERIAClientNoticeField from a native client notice and returns null when the
    /// pointer is null. Unlike the other converters here, it returns the object instead of raising
    /// a callback, leaving that to its caller, vk.
    /// </summary>
    internal static unsafe TALBERIAClientNoticeField vr(c.s4* self, c.sF* pClientNoticeField)
    {
        TALBERIAClientNoticeField notice;
        if (pClientNoticeField == null)
        {
            notice = null;
        }
        else
        {
            notice = new TALBERIAClientNoticeField();
            notice.AccountID = Marshal.PtrToStringAnsi((IntPtr)pClientNoticeField);
            // MsgContent starts at 19 and MsgTitle at 4019, a 4000-byte region, far larger than
            // any other string slot in these records.
            notice.MsgContent = Marshal.PtrToStringAnsi((IntPtr)((byte*)pClientNoticeField + 19));
            notice.MsgTitle = Marshal.PtrToStringAnsi((IntPtr)((byte*)pClientNoticeField + 4019));
            // MsgType is the single byte at 4275, 256 bytes after the title begins. MsgDate and
            // MsgTime follow as ints at 4276 and 4280.
            notice.MsgType = (char)*(sbyte*)((byte*)pClientNoticeField + 4275);
            notice.MsgDate = *(int*)((byte*)pClientNoticeField + 4276);
            notice.MsgTime = *(int*)((byte*)pClientNoticeField + 4280);
        }
        return notice;
    }

    /// <summary>
    /// Treats the first 4 bytes of the iterator as a 32-bit address and returns that address plus
    /// 16 as the element pointer. For example, a stored 0x1000 yields 0x1010.
    /// </summary>
    internal static unsafe dc* vt(db* iterator)
    {
        return (dc*)(*(int*)iterator + 16);
    }

    /// <summary>
    /// Resets the iterator by zeroing its first 4 bytes, then returns the same pointer so the call
    /// can be used as an expression.
    /// </summary>
    internal static unsafe db* vu(db* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// vv returns true when the first 4-byte values of left and right differ. Equal values give 1,
    /// then 1 == 0 gives 0, then 0 != 0 gives false; unequal values give 0, then 1, then true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vv(cp* left, cp* right)
    {
        // Only the leading int of each operand is compared, so bytes after it never affect the
        // result.
        return unchecked((byte)(unchecked(*(int*)left == *(int*)right ? 1 : 0) == 0 ? 1 : 0) != 0);
    }

    /// <summary>
    /// Copies the first 4-byte value from source into target and returns target, so both hold the
    /// same stored value. The rest of target is left as it was.
    /// </summary>
    internal static unsafe db* vy(dd* source, db* target)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    /// <summary>
    /// Works like vt for de iterators: the stored 32-bit value plus 16, so a stored 0x2000 gives
    /// 0x2010.
    /// </summary>
    internal static unsafe df* wd(de* iterator)
    {
        return (df*)(*(int*)iterator + 16);
    }

    /// <summary>
    /// Performs the same reset as vu for de iterators: it zeroes the first word and returns the
    /// same pointer.
    /// </summary>
    internal static unsafe de* we(de* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Performs the same inequality test as vv for cl operands, returning true only when their
    /// leading ints differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool wf(cl* left, cl* right)
    {
        return unchecked((byte)(unchecked(*(int*)left == *(int*)right ? 1 : 0) == 0 ? 1 : 0) != 0);
    }

    /// <summary>
    /// Performs the same single-word copy as vy, from a dg source into a de target, and returns the
    /// target.
    /// </summary>
    internal static unsafe de* wj(dg* source, de* target)
    {
        *(int*)target = *(int*)source;
        return target;
    }

    /// <summary>
    /// Initializes a two-word object. Both words are zeroed first, so adm receives a zeroed value;
    /// the first word is then replaced by adm's result while the second stays 0. The same pointer
    /// is returned.
    /// </summary>
    internal static unsafe cz* wp(cz* value)
    {
        *(int*)value = 0;
        *(int*)((byte*)value + 4) = 0;
        *(int*)value = adm((ek*)value);
        return value;
    }

    /// <summary>
    /// Works like vt and wd for dh iterators: the stored 32-bit value plus 16 becomes the element
    /// pointer.
    /// </summary>
    internal static unsafe di* wr(dh* iterator)
    {
        return (di*)(*(int*)iterator + 16);
    }

    /// <summary>
    /// Performs the same reset as vu and we for dh iterators, zeroing only the first word.
    /// </summary>
    internal static unsafe dh* ws(dh* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Performs the same inequality test as vv and wf for cm operands; equal leading ints give
    /// false, differing ones give true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool wu(cm* left, cm* right)
    {
        return unchecked((byte)(unchecked(*(int*)left == *(int*)right ? 1 : 0) == 0 ? 1 : 0) != 0);
    }
}
