internal partial class Module1 {
    /// <summary>
    /// Turns one native exercise-assignment query reply into managed objects and forwards it. The
    /// error block and the record are each copied into a new managed object, or left null when
    /// their pointer is null. The managed OnRspQryExerciseAssign callback then runs with both, plus
    /// nRequestID and bIsLast unchanged. It runs even when both pointers are null, so the receiver
    /// must accept two nulls. The U1 marshalling attribute makes bIsLast arrive as a one-byte
    /// boolean.
    /// </summary>
    internal static unsafe void SpiOnRspQryExerciseAssign(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryExerciseAssignField* pRspQryExerciseAssign, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsRspQryExerciseAssignField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        // The error block holds an int ErrorID at offset 0 and a string ErrorMsg read from offset
        // 4. Every handler in this class decodes it the same way, so a change to that native
        // layout has to be repeated in all of them.
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        // Each value is read at a fixed byte offset into the native record, so these offsets must
        // match the native struct exactly. A wrong offset gives wrong values without any error.
        if (pRspQryExerciseAssign != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsRspQryExerciseAssignField();
            field.AccountID = CCLRTools.PtrCharToString((sbyte*) pRspQryExerciseAssign);
            // Strings start at offsets 0, 19, 24 and 105, so the distance to the next offset
            // bounds each text buffer. For example, AccountID can use bytes 0–18 and ExchangeID
            // bytes 19–23.
            field.ExchangeID = CCLRTools.PtrCharToString(((sbyte*) pRspQryExerciseAssign + 19));
            field.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*) pRspQryExerciseAssign + 24));
            field.InstrumentID = CCLRTools.PtrCharToString(((sbyte*) pRspQryExerciseAssign + 105));
            // PositionType and OptionsType are single bytes copied as raw sbyte codes, with no
            // mapping to an enum or character.
            field.PositionType = *((sbyte*) pRspQryExerciseAssign + 186);
            field.OptionsType = *((sbyte*) pRspQryExerciseAssign + 187);
            // Bytes 188–191 are never read. 192 is the next multiple of 8 after the byte at 187,
            // and the five doubles follow in 8-byte steps up to 224.
            field.ExercisePrice = *(double*) ((sbyte*) pRspQryExerciseAssign + 192);
            field.ExerciseVolume = *(double*) ((sbyte*) pRspQryExerciseAssign + 200);
            field.DeliveryVolume = *(double*) ((sbyte*) pRspQryExerciseAssign + 208);
            field.ExerciseFrozenBalance = *(double*) ((sbyte*) pRspQryExerciseAssign + 216);
            field.SettlementBalance = *(double*) ((sbyte*) pRspQryExerciseAssign + 224);
        }
        // The pointer 4 bytes past c is cast to hd* and passed to yj, and the callback is invoked
        // on what yj returns. Every handler below ends with this same step, differing only in the
        // callback name.
        yj((hd*) ((sbyte*) c + 4)).OnRspQryExerciseAssign(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an offset-serial query reply with the same null handling and forwarding as the
    /// exercise-assignment handler, but with its own native record layout.
    /// </summary>
    internal static unsafe void SpiOnRspQryOptOffsetSerial(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsOptOffsetSerialField* pRspQryOptOffsetSerial, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsOptOffsetSerialField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryOptOffsetSerial != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsOptOffsetSerialField();
            field.AccountID = CCLRTools.PtrCharToString((sbyte*) pRspQryOptOffsetSerial);
            field.ExchangeID = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptOffsetSerial + 19));
            // InstrumentID is the last string before the doubles, so nothing between offsets 24
            // and 112 is read except this one string.
            field.InstrumentID = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptOffsetSerial + 24));
            field.OrderVolume = *(double*) ((sbyte*) pRspQryOptOffsetSerial + 112);
            // Three one-byte codes sit side by side at offsets 120, 121 and 122, and each is
            // copied as a raw sbyte.
            field.SelfCloseType = *((sbyte*) pRspQryOptOffsetSerial + 120);
            field.OrderStatus = *((sbyte*) pRspQryOptOffsetSerial + 121);
            field.SetSelfCloseType = *((sbyte*) pRspQryOptOffsetSerial + 122);
            // MsgContent starts at 123 and OrderSysID at 379, so the message buffer can span up to
            // 379 − 123 = 256 bytes.
            field.MsgContent = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptOffsetSerial + 123));
            field.OrderSysID = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptOffsetSerial + 379));
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryOptOffsetSerial(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an offset-result query reply, a shorter relative of the offset-serial record. It
    /// shares the first three string offsets (0, 19, 24) but places SelfCloseType at 105 instead of
    /// 120.
    /// </summary>
    internal static unsafe void SpiOnRspQryOptOffsetResult(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryOptOffsetResultField* pRspQryOptOffsetResult, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsRspQryOptOffsetResultField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryOptOffsetResult != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsRspQryOptOffsetResultField();
            field.AccountID = CCLRTools.PtrCharToString((sbyte*) pRspQryOptOffsetResult);
            field.ExchangeID = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptOffsetResult + 19));
            field.InstrumentID = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptOffsetResult + 24));
            field.SelfCloseType = *((sbyte*) pRspQryOptOffsetResult + 105);
            // Bytes 106–111 are skipped so that OrderVolume is read at 112, a multiple of 8.
            field.OrderVolume = *(double*) ((sbyte*) pRspQryOptOffsetResult + 112);
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryOptOffsetResult(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an instrument query reply, the widest record in this class, in the same
    /// null-checked, forward-through-yj pattern.
    /// </summary>
    internal static unsafe void SpiOnRspQryInstrument(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryInstrumentField* pRspQryInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsRspQryInstrumentField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryInstrument != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsRspQryInstrumentField();
            // ExchangeID starts at offset 0 here, and the strings after it begin at 5, 86, 215 and
            // 279. So ExchangeID has at most 5 bytes and InstrumentName up to 129.
            field.ExchangeID = CCLRTools.PtrCharToString((sbyte*) pRspQryInstrument);
            field.InstrumentID = CCLRTools.PtrCharToString(((sbyte*) pRspQryInstrument + 5));
            field.InstrumentName = CCLRTools.PtrCharToString(((sbyte*) pRspQryInstrument + 86));
            field.InstrumentEngName = CCLRTools.PtrCharToString(((sbyte*) pRspQryInstrument + 215));
            field.ProductID = CCLRTools.PtrCharToString(((sbyte*) pRspQryInstrument + 279));
            field.ProductType = *((sbyte*) pRspQryInstrument + 284);
            // Six doubles run from 288 to 328 in 8-byte steps. They cover the market and limit
            // order volume bounds, then VolumeMultiple and PriceTick.
            field.MaxMarketOrderVolume = *(double*) ((sbyte*) pRspQryInstrument + 288);
            field.MinMarketOrderVolume = *(double*) ((sbyte*) pRspQryInstrument + 296);
            field.MaxLimitOrderVolume = *(double*) ((sbyte*) pRspQryInstrument + 304);
            field.MinLimitOrderVolume = *(double*) ((sbyte*) pRspQryInstrument + 312);
            field.VolumeMultiple = *(double*) ((sbyte*) pRspQryInstrument + 320);
            field.PriceTick = *(double*) ((sbyte*) pRspQryInstrument + 328);
            // UnderlyingInstrID starts at 336, and the next value is read at 424, so up to 88
            // bytes lie between them.
            field.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*) pRspQryInstrument + 336));
            field.ExercisePrice = *(double*) ((sbyte*) pRspQryInstrument + 424);
            field.OptionsType = *((sbyte*) pRspQryInstrument + 432);
            field.TradingFlag = *((sbyte*) pRspQryInstrument + 433);
            // 436 is the first multiple of 4 after the code byte at 433, so bytes 434–435 are
            // skipped. The six dates are read as raw ints in 4-byte steps up to 456, without
            // conversion to DateTime.
            field.MarketDate = *(int*) ((sbyte*) pRspQryInstrument + 436);
            field.ExpireDate = *(int*) ((sbyte*) pRspQryInstrument + 440);
            field.BeginExerciseDate = *(int*) ((sbyte*) pRspQryInstrument + 444);
            field.EndExerciseDate = *(int*) ((sbyte*) pRspQryInstrument + 448);
            field.BeginDeliveryDate = *(int*) ((sbyte*) pRspQryInstrument + 452);
            field.EndDeliveryDate = *(int*) ((sbyte*) pRspQryInstrument + 456);
            // CurrencyID and CombType are the last two bytes read, at 460 and 461, both copied as
            // raw codes.
            field.CurrencyID = *((sbyte*) pRspQryInstrument + 460);
            field.CombType = *((sbyte*) pRspQryInstrument + 461);
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryInstrument(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a margin query reply. It shares the exercise-assignment string offsets (0, 19, 24,
    /// 105) and reads one code byte at 186.
    /// </summary>
    internal static unsafe void SpiOnRspQryMargin(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryMarginField* pRspQryMargin, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsRspQryMarginField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryMargin != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsRspQryMarginField();
            field.AccountID = CCLRTools.PtrCharToString((sbyte*) pRspQryMargin);
            field.ExchangeID = CCLRTools.PtrCharToString(((sbyte*) pRspQryMargin + 19));
            field.InstrumentID = CCLRTools.PtrCharToString(((sbyte*) pRspQryMargin + 24));
            field.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*) pRspQryMargin + 105));
            field.HedgeType = *((sbyte*) pRspQryMargin + 186);
            // Four doubles from offset 192 form two ratio/amount pairs, long side first, then
            // short. The values are copied as stored, and nothing is computed from them.
            field.LongMarginRatio = *(double*) ((sbyte*) pRspQryMargin + 192);
            field.LongMargin = *(double*) ((sbyte*) pRspQryMargin + 200);
            field.ShortMarginRatio = *(double*) ((sbyte*) pRspQryMargin + 208);
            field.ShortMargin = *(double*) ((sbyte*) pRspQryMargin + 216);
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryMargin(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a commission query reply. The ProductType byte at 24 sits between ExchangeID and
    /// InstrumentID, so InstrumentID starts at 25 and UnderlyingInstrID at 106. These are each one
    /// byte later than in the margin record.
    /// </summary>
    internal static unsafe void SpiOnRspQryCommission(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryCommissionField* pRspQryCommission, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsRspQryCommissionField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryCommission != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsRspQryCommissionField();
            field.AccountID = CCLRTools.PtrCharToString((sbyte*) pRspQryCommission);
            field.ExchangeID = CCLRTools.PtrCharToString(((sbyte*) pRspQryCommission + 19));
            field.ProductType = *((sbyte*) pRspQryCommission + 24);
            field.InstrumentID = CCLRTools.PtrCharToString(((sbyte*) pRspQryCommission + 25));
            field.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*) pRspQryCommission + 106));
            // Sixteen doubles follow from 192 to 312 in 8-byte steps. Seven ratio/amount pairs
            // cover long open, long close and long close-today, the same three for short, and then
            // exercise. TradeValueRatio and StockValue come last.
            field.LongOpenCommissionRatio = *(double*) ((sbyte*) pRspQryCommission + 192);
            field.LongOpenCommission = *(double*) ((sbyte*) pRspQryCommission + 200);
            field.LongCloseCommissionRatio = *(double*) ((sbyte*) pRspQryCommission + 208);
            field.LongCloseCommission = *(double*) ((sbyte*) pRspQryCommission + 216);
            field.LongCloseTodayCommissionRatio = *(double*) ((sbyte*) pRspQryCommission + 224);
            field.LongCloseTodayCommission = *(double*) ((sbyte*) pRspQryCommission + 232);
            field.ShortOpenCommissionRatio = *(double*) ((sbyte*) pRspQryCommission + 240);
            field.ShortOpenCommission = *(double*) ((sbyte*) pRspQryCommission + 248);
            field.ShortCloseCommissionRatio = *(double*) ((sbyte*) pRspQryCommission + 256);
            field.ShortCloseCommission = *(double*) ((sbyte*) pRspQryCommission + 264);
            field.ShortCloseTodayCommissionRatio = *(double*) ((sbyte*) pRspQryCommission + 272);
            field.ShortCloseTodayCommission = *(double*) ((sbyte*) pRspQryCommission + 280);
            field.ExerciseCommissionRatio = *(double*) ((sbyte*) pRspQryCommission + 288);
            field.ExerciseCommission = *(double*) ((sbyte*) pRspQryCommission + 296);
            field.TradeValueRatio = *(double*) ((sbyte*) pRspQryCommission + 304);
            field.StockValue = *(double*) ((sbyte*) pRspQryCommission + 312);
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryCommission(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an exchange-rate query reply, a short record with one string, two code bytes and two
    /// doubles.
    /// </summary>
    internal static unsafe void SpiOnRspQryExchangeRate(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryExchangeRateField* pRspQryExchangeRate, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsRspQryExchangeRateField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryExchangeRate != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsRspQryExchangeRateField();
            field.AccountID = CCLRTools.PtrCharToString((sbyte*) pRspQryExchangeRate);
            // Both currency IDs are single-byte codes at 19 and 20, not strings. Bytes 21–23 are
            // skipped so that ExchangeRate is read at the 8-aligned offset 24.
            field.FromCurrencyID = *((sbyte*) pRspQryExchangeRate + 19);
            field.ToCurrencyID = *((sbyte*) pRspQryExchangeRate + 20);
            field.ExchangeRate = *(double*) ((sbyte*) pRspQryExchangeRate + 24);
            field.FromCurrencyUnit = *(double*) ((sbyte*) pRspQryExchangeRate + 32);
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryExchangeRate(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles a depth-market-data query reply with the same null handling and forwarding as the
    /// other handlers.
    /// </summary>
    internal static unsafe void SpiOnRspQryDepthMarketData(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsDepthMarketDataField* pRspQryDepthMarketData, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsDepthMarketDataField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryDepthMarketData != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsDepthMarketDataField();
            // Unlike the other records, this one starts with an int. TradingDay fills bytes 0–3,
            // so InstrumentID is read from offset 4.
            field.TradingDay = *(int*) pRspQryDepthMarketData;
            field.InstrumentID = CCLRTools.PtrCharToString(((sbyte*) pRspQryDepthMarketData + 4));
            field.ExchangeID = CCLRTools.PtrCharToString(((sbyte*) pRspQryDepthMarketData + 85));
            // Fourteen doubles run from 96 to 208 in 8-byte steps, ending with PreDelta and
            // CurrDelta.
            field.LastPrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 96);
            field.PreSettlementPrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 104);
            field.PreClosePrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 112);
            field.OpenPrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 120);
            field.HighestPrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 128);
            field.LowestPrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 136);
            field.TradeVolume = *(double*) ((sbyte*) pRspQryDepthMarketData + 144);
            field.TradeBalance = *(double*) ((sbyte*) pRspQryDepthMarketData + 152);
            field.OpenInterest = *(double*) ((sbyte*) pRspQryDepthMarketData + 160);
            field.ClosePrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 168);
            field.SettlementPrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 176);
            field.UpperLimitPrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 184);
            field.LowerLimitPrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 192);
            field.PreDelta = *(double*) ((sbyte*) pRspQryDepthMarketData + 200);
            field.CurrDelta = *(double*) ((sbyte*) pRspQryDepthMarketData + 208);
            // UpdateTime is a raw int at 216. Bytes 220–223 are not read, so the first bid price
            // lands on the 8-aligned offset 224.
            field.UpdateTime = *(int*) ((sbyte*) pRspQryDepthMarketData + 216);
            // Five book levels follow, each 32 bytes long: bid price, bid volume, ask price and
            // ask volume. Level n starts at 224 + 32·(n − 1), so level 3 starts at 288 and level 5
            // at 352, which matches the reads below.
            field.BidPrice1 = *(double*) ((sbyte*) pRspQryDepthMarketData + 224);
            field.BidVolume1 = *(double*) ((sbyte*) pRspQryDepthMarketData + 232);
            field.AskPrice1 = *(double*) ((sbyte*) pRspQryDepthMarketData + 240);
            field.AskVolume1 = *(double*) ((sbyte*) pRspQryDepthMarketData + 248);
            field.BidPrice2 = *(double*) ((sbyte*) pRspQryDepthMarketData + 256);
            field.BidVolume2 = *(double*) ((sbyte*) pRspQryDepthMarketData + 264);
            field.AskPrice2 = *(double*) ((sbyte*) pRspQryDepthMarketData + 272);
            field.AskVolume2 = *(double*) ((sbyte*) pRspQryDepthMarketData + 280);
            field.BidPrice3 = *(double*) ((sbyte*) pRspQryDepthMarketData + 288);
            field.BidVolume3 = *(double*) ((sbyte*) pRspQryDepthMarketData + 296);
            field.AskPrice3 = *(double*) ((sbyte*) pRspQryDepthMarketData + 304);
            field.AskVolume3 = *(double*) ((sbyte*) pRspQryDepthMarketData + 312);
            field.BidPrice4 = *(double*) ((sbyte*) pRspQryDepthMarketData + 320);
            field.BidVolume4 = *(double*) ((sbyte*) pRspQryDepthMarketData + 328);
            field.AskPrice4 = *(double*) ((sbyte*) pRspQryDepthMarketData + 336);
            field.AskVolume4 = *(double*) ((sbyte*) pRspQryDepthMarketData + 344);
            field.BidPrice5 = *(double*) ((sbyte*) pRspQryDepthMarketData + 352);
            field.BidVolume5 = *(double*) ((sbyte*) pRspQryDepthMarketData + 360);
            field.AskPrice5 = *(double*) ((sbyte*) pRspQryDepthMarketData + 368);
            field.AskVolume5 = *(double*) ((sbyte*) pRspQryDepthMarketData + 376);
            field.AveragePrice = *(double*) ((sbyte*) pRspQryDepthMarketData + 384);
            field.PreOpenInterest = *(double*) ((sbyte*) pRspQryDepthMarketData + 392);
            // After the book come two doubles at 384 and 392, a status byte at 400, and a string
            // read from 401.
            field.InstrumentTradeStatus = *((sbyte*) pRspQryDepthMarketData + 400);
            field.OpenRestriction = CCLRTools.PtrCharToString(((sbyte*) pRspQryDepthMarketData + 401));
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryDepthMarketData(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an exchange query reply, reading only two strings. ExchangeID is at offset 0 and
    /// ExchangeName at offset 5, so ExchangeID spans at most 5 bytes.
    /// </summary>
    internal static unsafe void SpiOnRspQryExchange(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryExchangeField* pRspQryExchange, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsRspQryExchangeField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryExchange != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsRspQryExchangeField();
            field.ExchangeID = CCLRTools.PtrCharToString((sbyte*) pRspQryExchange);
            field.ExchangeName = CCLRTools.PtrCharToString(((sbyte*) pRspQryExchange + 5));
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryExchange(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an instrument-status reply. Three strings start at 0, 5 and 10, and two raw code
    /// bytes are read at 91 and 92.
    /// </summary>
    internal static unsafe void SpiOnRspQryInstrumentStatus(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsInstrumentStatusField* pRspQryInstrumentStatus, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsInstrumentStatusField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryInstrumentStatus != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsInstrumentStatusField();
            field.ExchangeID = CCLRTools.PtrCharToString((sbyte*) pRspQryInstrumentStatus);
            field.ProductID = CCLRTools.PtrCharToString(((sbyte*) pRspQryInstrumentStatus + 5));
            field.InstrumentID = CCLRTools.PtrCharToString(((sbyte*) pRspQryInstrumentStatus + 10));
            field.InstrumentTradeStatus = *((sbyte*) pRspQryInstrumentStatus + 91);
            field.TradingFlag = *((sbyte*) pRspQryInstrumentStatus + 92);
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryInstrumentStatus(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an exchange-time reply. ExchangeID is read from offset 0, and the two time values
    /// are raw ints at 8 and 12, passed on without any conversion.
    /// </summary>
    internal static unsafe void SpiOnRspQryExchangeTime(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryExchangeTimeField* pRspQryExchangeTime, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsRspQryExchangeTimeField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryExchangeTime != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsRspQryExchangeTimeField();
            field.ExchangeID = CCLRTools.PtrCharToString((sbyte*) pRspQryExchangeTime);
            field.CurrTime = *(int*) ((sbyte*) pRspQryExchangeTime + 8);
            field.DiffTime = *(int*) ((sbyte*) pRspQryExchangeTime + 12);
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryExchangeTime(field, rspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Handles an option-underlying query reply, the record with the most mixed field types in this
    /// class.
    /// </summary>
    internal static unsafe void SpiOnRspQryOptUnderly(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryOptUnderlyField* pRspQryOptUnderly, CHSInsRspInfoField* pRspInfo, int nRequestID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsLast) {
        CLRHSInsTraderApi.TALBERIAInsRspQryOptUnderlyField field;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField rspInfo = null;
        if (pRspInfo != null) {
            rspInfo = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            rspInfo.ErrorID = *(int*) pRspInfo;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(((sbyte*) pRspInfo + 4));
        }
        field = null;
        if (pRspQryOptUnderly != null) {
            field = new CLRHSInsTraderApi.TALBERIAInsRspQryOptUnderlyField();
            field.ExchangeID = CCLRTools.PtrCharToString((sbyte*) pRspQryOptUnderly);
            field.UnderlyingInstrID = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptUnderly + 5));
            field.UnderlyingName = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptUnderly + 86));
            // UnderlyingType is read as a string from 215, unlike the single-byte type codes in
            // the other records. The two bytes after it, at 220 and 221, are raw codes.
            field.UnderlyingType = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptUnderly + 215));
            field.CurrencyID = *((sbyte*) pRspQryOptUnderly + 220);
            field.UnderlyingStatus = *((sbyte*) pRspQryOptUnderly + 221);
            // The doubles and ints alternate in groups that keep each double 8-aligned. Two ints
            // at 256 and 260 fill exactly 8 bytes, so the next double starts at 264, and the ints
            // at 280 and 284 do the same for the double at 288.
            field.UpperLimitPrice = *(double*) ((sbyte*) pRspQryOptUnderly + 224);
            field.LowerLimitPrice = *(double*) ((sbyte*) pRspQryOptUnderly + 232);
            field.UnderlyingHighAmount = *(double*) ((sbyte*) pRspQryOptUnderly + 240);
            field.UnderlyingLowAmount = *(double*) ((sbyte*) pRspQryOptUnderly + 248);
            field.BuyUnit = *(int*) ((sbyte*) pRspQryOptUnderly + 256);
            field.SellUnit = *(int*) ((sbyte*) pRspQryOptUnderly + 260);
            field.UnderlyingMarketHighAmount = *(double*) ((sbyte*) pRspQryOptUnderly + 264);
            field.UnderlyingMarketLowAmount = *(double*) ((sbyte*) pRspQryOptUnderly + 272);
            field.MarketBuyUnit = *(int*) ((sbyte*) pRspQryOptUnderly + 280);
            field.MarketSellUnit = *(int*) ((sbyte*) pRspQryOptUnderly + 284);
            field.VolumeMultiple = *(double*) ((sbyte*) pRspQryOptUnderly + 288);
            field.PriceTick = *(double*) ((sbyte*) pRspQryOptUnderly + 296);
            // Four ints at 304–316 are copied as raw values. UnderlyingNameLong is then read as a
            // string starting at 320, the last field of the record.
            field.MarketDate = *(int*) ((sbyte*) pRspQryOptUnderly + 304);
            field.DelistDate = *(int*) ((sbyte*) pRspQryOptUnderly + 308);
            field.UnderlyingValidDate = *(int*) ((sbyte*) pRspQryOptUnderly + 312);
            field.UpdateType = *(int*) ((sbyte*) pRspQryOptUnderly + 316);
            field.UnderlyingNameLong = CCLRTools.PtrCharToString(((sbyte*) pRspQryOptUnderly + 320));
        }
        yj((hd*) ((sbyte*) c + 4)).OnRspQryOptUnderly(field, rspInfo, nRequestID, bIsLast);
    }
}
