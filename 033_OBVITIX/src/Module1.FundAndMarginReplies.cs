/*
 * Turns native replies about fund transfers, bank balances and accounts, bills, margin,
 * commission, position detail, exchange rates, system settings, market depth and client notices
 * into managed objects, and hands them to the managed reply handler. Native code calls each
 * callback with a raw this pointer, an optional payload struct, an optional error struct, a
 * request id and a last-reply flag. Each callback reads the error struct and the payload into new
 * managed objects, or leaves them null when the pointer is null. It then passes both, with the id
 * and flag unchanged, to the matching method on the object SpiImpl returns for pThis. The
 * callbacks share no state and need no order of calls among themselves.
 */
using System;

using System.Runtime.InteropServices;
using OBVITIX;
using CLR_Inter;

internal unsafe partial class Module1
{
    /// <summary>
    /// Native code calls this with pointers into its own structs; the class is unsafe so they can
    /// be dereferenced directly. Every value is copied into managed objects before the handler
    /// runs, so the handler never sees the native pointers. The bool is marshalled as one byte
    /// (U1), matching a one-byte native flag rather than the four-byte default.
    /// </summary>
    internal static void OnRspQryTransferCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQryTransferField* pRspQryTransfer, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        // Declared without a value and set to null below, so it is definitely assigned on the path
        // where pRspQryTransfer is null.
        TALBERIARspQryTransferField ctFspQryTransfer;

        // Stays null when native code sends no error struct, so the handler can tell "no error
        // info" from an ErrorID of zero.
        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            // The address of the fixed char array inside the native struct is taken in place, with
            // no fixed statement, because the code works on a raw pointer and not on a managed
            // object.
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            // PtrToStringAnsi copies bytes up to the first zero byte into a new managed string,
            // using the process's ANSI code page on Windows; for example bytes 'O','K',0 become
            // "OK", and a buffer whose first byte is zero becomes an empty string, not null.
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspQryTransfer = null;
        // A null payload is passed on as null; a reply can still carry error info or mark the end
        // of a request with no row.
        if (pRspQryTransfer != null)
        {
            ctFspQryTransfer = new TALBERIARspQryTransferField();
            // Numeric fields are copied by value; any string field is decoded from its fixed
            // buffer with the same PtrToStringAnsi step used for ErrorMsg.
            ctFspQryTransfer.TransferSerialID = (*pRspQryTransfer).TransferSerialID;
            IntPtr vp_ctFspQryTransfer_BankID = (IntPtr)(&(*pRspQryTransfer).BankID);
            ctFspQryTransfer.BankID = Marshal.PtrToStringAnsi(vp_ctFspQryTransfer_BankID);
            IntPtr vp_ctFspQryTransfer_BankName = (IntPtr)(&(*pRspQryTransfer).BankName);
            ctFspQryTransfer.BankName = Marshal.PtrToStringAnsi(vp_ctFspQryTransfer_BankName);
            IntPtr vp_ctFspQryTransfer_BusinessName = (IntPtr)(&(*pRspQryTransfer).BusinessName);
            ctFspQryTransfer.BusinessName = Marshal.PtrToStringAnsi(vp_ctFspQryTransfer_BusinessName);
            ctFspQryTransfer.OccurBalance = (*pRspQryTransfer).OccurBalance;
            ctFspQryTransfer.PostBalance = (*pRspQryTransfer).PostBalance;
            // Copied as-is, with no conversion between native and managed time formats here; the
            // handler gets whatever numeric form native code used.
            ctFspQryTransfer.TransferTime = (*pRspQryTransfer).TransferTime;
            // Single-character code fields are widened by a plain numeric cast, so a native code
            // of 49 arrives as the char '1'; no code-page decoding is applied to these.
            ctFspQryTransfer.TransferStatus = (char)(*pRspQryTransfer).TransferStatus;
            ctFspQryTransfer.TransferSource = (char)(*pRspQryTransfer).TransferSource;
            IntPtr vp_ctFspQryTransfer_Remarks = (IntPtr)(&(*pRspQryTransfer).Remarks);
            ctFspQryTransfer.Remarks = Marshal.PtrToStringAnsi(vp_ctFspQryTransfer_Remarks);
            ctFspQryTransfer.CurrencyID = (char)(*pRspQryTransfer).CurrencyID;
            ctFspQryTransfer.OrderSourceDate = (*pRspQryTransfer).OrderSourceDate;
            ctFspQryTransfer.TradingDay = (*pRspQryTransfer).TradingDay;
            IntPtr vp_ctFspQryTransfer_TransferOccasion = (IntPtr)(&(*pRspQryTransfer).TransferOccasion);
            ctFspQryTransfer.TransferOccasion = Marshal.PtrToStringAnsi(vp_ctFspQryTransfer_TransferOccasion);
        }

                // nRequestID and bIsLast are forwarded unchanged, so matching replies to requests
                // and spotting the final row of a multi-row answer fall to the handler. Any
                // exception the handler throws goes back out through this callback.
                SpiImpl(pThis).OnRspQryTransfer(ctFspQryTransfer, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Follows the same shape as the transfer callback, but the bank-balance payload carries only
    /// one field, the transfer serial id.
    /// </summary>
    internal static void OnRspQueryBankBalanceCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQueryBankBalanceField* pRspQueryBankBalance, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        // Declared after the error struct is read; the two conversions are independent, so their
        // order does not change the result.
        TALBERIARspQueryBankBalanceField ctFspQueryBankBalance;
        ctFspQueryBankBalance = null;
        if (pRspQueryBankBalance != null)
        {
            ctFspQueryBankBalance = new TALBERIARspQueryBankBalanceField();
            // Only TransferSerialID is copied from the native struct.
            ctFspQueryBankBalance.TransferSerialID = (*pRspQueryBankBalance).TransferSerialID;
        }

                // Hands over a payload that is null or holds only the serial id, plus the error
                // object, which may also be null.
                SpiImpl(pThis).OnRspQueryBankBalance(ctFspQueryBankBalance, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a bank account reply: three text fields decoded from fixed buffers and one currency
    /// code.
    /// </summary>
    internal static void OnRspQueryBankAccountCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQueryBankAccountField* pRspQueryBankAccount, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspQueryBankAccountField ctFspQueryBankAccount;

        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspQueryBankAccount = null;
        // If the native payload is absent, ctFspQueryBankAccount remains null and only the error
        // info, id and flag reach the handler.
        if (pRspQueryBankAccount != null)
        {
            ctFspQueryBankAccount = new TALBERIARspQueryBankAccountField();
            IntPtr vp_ctFspQueryBankAccount_BankID = (IntPtr)(&(*pRspQueryBankAccount).BankID);
            ctFspQueryBankAccount.BankID = Marshal.PtrToStringAnsi(vp_ctFspQueryBankAccount_BankID);
            IntPtr vp_ctFspQueryBankAccount_BankName = (IntPtr)(&(*pRspQueryBankAccount).BankName);
            ctFspQueryBankAccount.BankName = Marshal.PtrToStringAnsi(vp_ctFspQueryBankAccount_BankName);
            IntPtr vp_ctFspQueryBankAccount_BankAccountID = (IntPtr)(&(*pRspQueryBankAccount).BankAccountID);
            ctFspQueryBankAccount.BankAccountID = Marshal.PtrToStringAnsi(vp_ctFspQueryBankAccount_BankAccountID);
            // Currency arrives as a single code and is widened to char, not decoded as a string.
            ctFspQueryBankAccount.CurrencyID = (char)(*pRspQueryBankAccount).CurrencyID;
        }

                // Passes the bank account object, or null, with the request id and last-reply flag
                // unchanged.
                SpiImpl(pThis).OnRspQueryBankAccount(ctFspQueryBankAccount, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a multi-centre fund transfer reply; the parameter name pRspFundTransfer is reused
    /// from the plain fund transfer callback further down, but the struct types differ.
    /// </summary>
    internal static void OnRspMultiCentreFundTransCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspMultiCentreFundTransField* pRspFundTransfer, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspMultiCentreFundTransField ctFspFundTransfer;

        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspFundTransfer = null;
        // Only AccountID needs string decoding here; the other five fields are plain value copies.
        if (pRspFundTransfer != null)
        {
            ctFspFundTransfer = new TALBERIARspMultiCentreFundTransField();
            IntPtr vp_ctFspFundTransfer_AccountID = (IntPtr)(&(*pRspFundTransfer).AccountID);
            ctFspFundTransfer.AccountID = Marshal.PtrToStringAnsi(vp_ctFspFundTransfer_AccountID);
            // Unlike the other callbacks in this file, CurrencyID and TransDirection here are
            // assigned with no cast to char, so each managed field takes the native value under
            // the ordinary C# assignment rules.
            ctFspFundTransfer.CurrencyID = (*pRspFundTransfer).CurrencyID;
            ctFspFundTransfer.OccurBalance = (*pRspFundTransfer).OccurBalance;
            ctFspFundTransfer.TransDirection = (*pRspFundTransfer).TransDirection;
            // The local and opposite serial ids are copied separately, and each keeps the value
            // native code supplied.
            ctFspFundTransfer.LocalTransferSerialID = (*pRspFundTransfer).LocalTransferSerialID;
            ctFspFundTransfer.OppositeTransferSerialID = (*pRspFundTransfer).OppositeTransferSerialID;
        }

                // Forwards the converted transfer, possibly null, to the handler's multi-centre
                // transfer method.
                SpiImpl(pThis).OnRspMultiCentreFundTrans(ctFspFundTransfer, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a bill content reply, whose payload is a single text buffer.
    /// </summary>
    internal static void OnRspQueryBillContentCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQueryBillContentField* pRspQueryBillContent, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        TALBERIARspQueryBillContentField ctFspQueryBillContent;

        ctFspQueryBillContent = null;
        // The bill text is decoded only when the payload pointer is non-null; otherwise the
        // handler receives null.
        if (pRspQueryBillContent != null)
        {
            ctFspQueryBillContent = new TALBERIARspQueryBillContentField();
            // The whole bill is read as one ANSI string that stops at the first zero byte, so any
            // text stored after an embedded zero byte in the buffer is not included.
            IntPtr vp_ctFspQueryBillContent_BillContent = (IntPtr)(&(*pRspQueryBillContent).BillContent);
            ctFspQueryBillContent.BillContent = Marshal.PtrToStringAnsi(vp_ctFspQueryBillContent_BillContent);
        }

                // Passes the decoded bill, or null, with the error info and request bookkeeping.
                SpiImpl(pThis).OnRspQueryBillContent(ctFspQueryBillContent, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a bill confirmation reply: account id, status code, and confirmation date and time.
    /// </summary>
    internal static void OnRspBillConfirmCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspBillConfirmField* pRspBillConfirm, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspBillConfirmField ctFspBillConfirm;

        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspBillConfirm = null;
        if (pRspBillConfirm != null)
        {
            ctFspBillConfirm = new TALBERIARspBillConfirmField();
            IntPtr vp_ctFspBillConfirm_AccountID = (IntPtr)(&(*pRspBillConfirm).AccountID);
            ctFspBillConfirm.AccountID = Marshal.PtrToStringAnsi(vp_ctFspBillConfirm_AccountID);
            // The status is a one-character code widened to char, so code 49 would reach the
            // handler as '1'.
            ctFspBillConfirm.BillConfirmStatus = (char)(*pRspBillConfirm).BillConfirmStatus;
            // ConfirmDate and ConfirmTime are copied as raw values; no date parsing or validation
            // happens here.
            ctFspBillConfirm.ConfirmDate = (*pRspBillConfirm).ConfirmDate;
            ctFspBillConfirm.ConfirmTime = (*pRspBillConfirm).ConfirmTime;
        }

                // Delivers the confirmation result, with its error info, to the handler.
                SpiImpl(pThis).OnRspBillConfirm(ctFspBillConfirm, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a margin query reply: four identifier strings, a hedge type code, and long and
    /// short margin amounts and ratios.
    /// </summary>
    internal static void OnRspQryMarginCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQryMarginField* pRspQryMargin, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspQryMarginField ctFspQryMargin;

        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspQryMargin = null;
        if (pRspQryMargin != null)
        {
            ctFspQryMargin = new TALBERIARspQryMarginField();
            IntPtr vp_ctFspQryMargin_AccountID = (IntPtr)(&(*pRspQryMargin).AccountID);
            ctFspQryMargin.AccountID = Marshal.PtrToStringAnsi(vp_ctFspQryMargin_AccountID);
            IntPtr vp_ctFspQryMargin_ExchangeID = (IntPtr)(&(*pRspQryMargin).ExchangeID);
            ctFspQryMargin.ExchangeID = Marshal.PtrToStringAnsi(vp_ctFspQryMargin_ExchangeID);
            // HedgeType is a single code widened to char, and it is not checked against any set of
            // allowed values.
            ctFspQryMargin.HedgeType = (char)(*pRspQryMargin).HedgeType;
            IntPtr vp_ctFspQryMargin_InstrumentID = (IntPtr)(&(*pRspQryMargin).InstrumentID);
            ctFspQryMargin.InstrumentID = Marshal.PtrToStringAnsi(vp_ctFspQryMargin_InstrumentID);
            // The long and short margin amounts and ratios are copied as separate fields; no value
            // is derived from another in this code.
            ctFspQryMargin.LongMargin = (*pRspQryMargin).LongMargin;
            ctFspQryMargin.LongMarginRatio = (*pRspQryMargin).LongMarginRatio;
            ctFspQryMargin.ShortMargin = (*pRspQryMargin).ShortMargin;
            ctFspQryMargin.ShortMarginRatio = (*pRspQryMargin).ShortMarginRatio;
            IntPtr vp_ctFspQryMargin_UnderlyingInstrID = (IntPtr)(&(*pRspQryMargin).UnderlyingInstrID);
            // UnderlyingInstrID is decoded like the other ids; an unset native buffer whose first
            // byte is zero gives an empty string.
            ctFspQryMargin.UnderlyingInstrID = Marshal.PtrToStringAnsi(vp_ctFspQryMargin_UnderlyingInstrID);
        }

                // Forwards the margin record; with multi-row answers each row arrives in its own
                // call, and bIsLast tells the handler which call is final.
                SpiImpl(pThis).OnRspQryMargin(ctFspQryMargin, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a commission query reply, the widest payload in this file apart from market depth:
    /// identifiers plus fixed-amount and ratio pairs for open, close, close-today and exercise on
    /// each side.
    /// </summary>
    internal static void OnRspQryCommissionCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQryCommissionField* pRspQryCommission, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspQryCommissionField ctFspQryCommission;

        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspQryCommission = null;
        if (pRspQryCommission != null)
        {
            ctFspQryCommission = new TALBERIARspQryCommissionField();
            IntPtr vp_ctFspQryCommission_AccountID = (IntPtr)(&(*pRspQryCommission).AccountID);
            ctFspQryCommission.AccountID = Marshal.PtrToStringAnsi(vp_ctFspQryCommission_AccountID);
            IntPtr vp_ctFspQryCommission_ExchangeID = (IntPtr)(&(*pRspQryCommission).ExchangeID);
            ctFspQryCommission.ExchangeID = Marshal.PtrToStringAnsi(vp_ctFspQryCommission_ExchangeID);
            // Each commission kind comes as an amount field and a ratio field; both are passed on
            // as-is, and how they combine into a charge is left to the handler.
            ctFspQryCommission.ExerciseCommission = (*pRspQryCommission).ExerciseCommission;
            ctFspQryCommission.ExerciseCommissionRatio = (*pRspQryCommission).ExerciseCommissionRatio;
            IntPtr vp_ctFspQryCommission_InstrumentID = (IntPtr)(&(*pRspQryCommission).InstrumentID);
            ctFspQryCommission.InstrumentID = Marshal.PtrToStringAnsi(vp_ctFspQryCommission_InstrumentID);
            ctFspQryCommission.LongCloseCommission = (*pRspQryCommission).LongCloseCommission;
            ctFspQryCommission.LongCloseCommissionRatio = (*pRspQryCommission).LongCloseCommissionRatio;
            ctFspQryCommission.LongCloseTodayCommission = (*pRspQryCommission).LongCloseTodayCommission;
            ctFspQryCommission.LongCloseTodayCommissionRatio = (*pRspQryCommission).LongCloseTodayCommissionRatio;
            ctFspQryCommission.LongOpenCommission = (*pRspQryCommission).LongOpenCommission;
            ctFspQryCommission.LongOpenCommissionRatio = (*pRspQryCommission).LongOpenCommissionRatio;
            // ProductType is the only single-character code in this payload and is widened to
            // char.
            ctFspQryCommission.ProductType = (char)(*pRspQryCommission).ProductType;
            ctFspQryCommission.ShortCloseCommission = (*pRspQryCommission).ShortCloseCommission;
            ctFspQryCommission.ShortCloseCommissionRatio = (*pRspQryCommission).ShortCloseCommissionRatio;
            ctFspQryCommission.ShortCloseTodayCommission = (*pRspQryCommission).ShortCloseTodayCommission;
            ctFspQryCommission.ShortCloseTodayCommissionRatio = (*pRspQryCommission).ShortCloseTodayCommissionRatio;
            ctFspQryCommission.ShortOpenCommission = (*pRspQryCommission).ShortOpenCommission;
            ctFspQryCommission.ShortOpenCommissionRatio = (*pRspQryCommission).ShortOpenCommissionRatio;
            // StockValue and TradeValueRatio are copied unchanged alongside the per-side
            // commission pairs.
            ctFspQryCommission.StockValue = (*pRspQryCommission).StockValue;
            ctFspQryCommission.TradeValueRatio = (*pRspQryCommission).TradeValueRatio;
            IntPtr vp_ctFspQryCommission_UnderlyingInstrID = (IntPtr)(&(*pRspQryCommission).UnderlyingInstrID);
            ctFspQryCommission.UnderlyingInstrID = Marshal.PtrToStringAnsi(vp_ctFspQryCommission_UnderlyingInstrID);
        }

                // Hands the commission record, possibly null, to the handler together with the
                // request id and last-reply flag.
                SpiImpl(pThis).OnRspQryCommission(ctFspQryCommission, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts one position detail row: account, arbitrage, exchange, instrument, trade and
    /// combination ids as strings, plus direction, hedge and trade type codes and numeric volumes,
    /// prices and margin.
    /// </summary>
    internal static void OnRspQryPositionDetailCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQryPositionDetailField* pRspQryPositionDetail, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspQryPositionDetailField ctFspQryPositionDetail;

        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspQryPositionDetail = null;
        if (pRspQryPositionDetail != null)
        {
            ctFspQryPositionDetail = new TALBERIARspQryPositionDetailField();
            IntPtr vp_ctFspQryPositionDetail_AccountID = (IntPtr)(&(*pRspQryPositionDetail).AccountID);
            ctFspQryPositionDetail.AccountID = Marshal.PtrToStringAnsi(vp_ctFspQryPositionDetail_AccountID);
            IntPtr vp_ctFspQryPositionDetail_ArbitragePositionID = (IntPtr)(&(*pRspQryPositionDetail).ArbitragePositionID);
            ctFspQryPositionDetail.ArbitragePositionID = Marshal.PtrToStringAnsi(vp_ctFspQryPositionDetail_ArbitragePositionID);
            // Direction, HedgeType and TradeType are each widened from a one-character code to
            // char, with no mapping to an enum here.
            ctFspQryPositionDetail.Direction = (char)(*pRspQryPositionDetail).Direction;
            IntPtr vp_ctFspQryPositionDetail_ExchangeID = (IntPtr)(&(*pRspQryPositionDetail).ExchangeID);
            ctFspQryPositionDetail.ExchangeID = Marshal.PtrToStringAnsi(vp_ctFspQryPositionDetail_ExchangeID);
            ctFspQryPositionDetail.HedgeType = (char)(*pRspQryPositionDetail).HedgeType;
            IntPtr vp_ctFspQryPositionDetail_InstrumentID = (IntPtr)(&(*pRspQryPositionDetail).InstrumentID);
            ctFspQryPositionDetail.InstrumentID = Marshal.PtrToStringAnsi(vp_ctFspQryPositionDetail_InstrumentID);
            // LegID, OpenDate, PositionPrice and TodayCloseVolume are copied as raw values; no
            // derived field such as open volume is computed here.
            ctFspQryPositionDetail.LegID = (*pRspQryPositionDetail).LegID;
            ctFspQryPositionDetail.OpenDate = (*pRspQryPositionDetail).OpenDate;
            ctFspQryPositionDetail.PositionPrice = (*pRspQryPositionDetail).PositionPrice;
            ctFspQryPositionDetail.TodayCloseVolume = (*pRspQryPositionDetail).TodayCloseVolume;
            IntPtr vp_ctFspQryPositionDetail_TradeID = (IntPtr)(&(*pRspQryPositionDetail).TradeID);
            ctFspQryPositionDetail.TradeID = Marshal.PtrToStringAnsi(vp_ctFspQryPositionDetail_TradeID);
            ctFspQryPositionDetail.TradeVolume = (*pRspQryPositionDetail).TradeVolume;
            ctFspQryPositionDetail.TradeType = (char)(*pRspQryPositionDetail).TradeType;
            ctFspQryPositionDetail.PositionMargin = (*pRspQryPositionDetail).PositionMargin;
            IntPtr vp_ctFspQryPositionDetail_CombInstrumentID = (IntPtr)(&(*pRspQryPositionDetail).CombInstrumentID);
            // CombInstrumentID is the last string decoded; when the row is not a combination leg,
            // the native buffer may be empty, giving "".
            ctFspQryPositionDetail.CombInstrumentID = Marshal.PtrToStringAnsi(vp_ctFspQryPositionDetail_CombInstrumentID);
        }

                // Each detail row is forwarded on its own; the handler must collect rows per
                // nRequestID until bIsLast is true.
                SpiImpl(pThis).OnRspQryPositionDetail(ctFspQryPositionDetail, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts an exchange rate reply: two currency codes, the rate, and the unit of the source
    /// currency.
    /// </summary>
    internal static void OnRspQryExchangeRateCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQryExchangeRateField* pRspQryExchangeRate, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspQryExchangeRateField ctFspQryExchangeRate;
        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspQryExchangeRate = null;
        if (pRspQryExchangeRate != null)
        {
            ctFspQryExchangeRate = new TALBERIARspQryExchangeRateField();
            // Both currency ids are single codes widened to char, the same handling CurrencyID
            // gets in the transfer and bank account callbacks.
            ctFspQryExchangeRate.FromCurrencyID = (char)(*pRspQryExchangeRate).FromCurrencyID;
            ctFspQryExchangeRate.ToCurrencyID = (char)(*pRspQryExchangeRate).ToCurrencyID;
            ctFspQryExchangeRate.ExchangeRate = (*pRspQryExchangeRate).ExchangeRate;
            // FromCurrencyUnit is copied beside ExchangeRate but not applied to it; any scaling by
            // the unit is left to the handler.
            ctFspQryExchangeRate.FromCurrencyUnit = (*pRspQryExchangeRate).FromCurrencyUnit;
        }

                // Passes the rate record, or null, to the handler with the request id and flag.
                SpiImpl(pThis).OnRspQryExchangeRate(ctFspQryExchangeRate, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a system setting reply made of a numeric setting number and a text value.
    /// </summary>
    internal static void OnRspQrySysConfigCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQrySysConfigField* pRspQrySysConfig, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspQrySysConfigField ctFspQrySysConfig;

        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspQrySysConfig = null;
        if (pRspQrySysConfig != null)
        {
            ctFspQrySysConfig = new TALBERIARspQrySysConfigField();
            // ConfigNo is copied as a number and ConfigValue is decoded as text, so any typed
            // reading of the value is up to the handler.
            ctFspQrySysConfig.ConfigNo = (*pRspQrySysConfig).ConfigNo;
            IntPtr vp_ctFspQrySysConfig_ConfigValue = (IntPtr)(&(*pRspQrySysConfig).ConfigValue);
            ctFspQrySysConfig.ConfigValue = Marshal.PtrToStringAnsi(vp_ctFspQrySysConfig_ConfigValue);
        }

                // Forwards the setting; several settings may arrive across calls that share the
                // same nRequestID.
                SpiImpl(pThis).OnRspQrySysConfig(ctFspQrySysConfig, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a market depth snapshot: five bid and five ask price and volume levels, day
    /// statistics, limit prices, open interest and delta values, plus three strings and one status
    /// code.
    /// </summary>
    internal static void OnRspQryDepthMarketDataCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIADepthMarketDataField* pRspQryDepthMarketData, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIADepthMarketDataField ctFspQryDepthMarketData;

        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspQryDepthMarketData = null;
        if (pRspQryDepthMarketData != null)
        {
            ctFspQryDepthMarketData = new TALBERIADepthMarketDataField();
            // Levels 1 to 5 for each side are copied field by field; this code does not check that
            // prices are ordered or that volumes are non-zero.
            ctFspQryDepthMarketData.AskPrice1 = (*pRspQryDepthMarketData).AskPrice1;
            ctFspQryDepthMarketData.AskPrice2 = (*pRspQryDepthMarketData).AskPrice2;
            ctFspQryDepthMarketData.AskPrice3 = (*pRspQryDepthMarketData).AskPrice3;
            ctFspQryDepthMarketData.AskPrice4 = (*pRspQryDepthMarketData).AskPrice4;
            ctFspQryDepthMarketData.AskPrice5 = (*pRspQryDepthMarketData).AskPrice5;
            ctFspQryDepthMarketData.AskVolume1 = (*pRspQryDepthMarketData).AskVolume1;
            ctFspQryDepthMarketData.AskVolume2 = (*pRspQryDepthMarketData).AskVolume2;
            ctFspQryDepthMarketData.AskVolume3 = (*pRspQryDepthMarketData).AskVolume3;
            ctFspQryDepthMarketData.AskVolume4 = (*pRspQryDepthMarketData).AskVolume4;
            ctFspQryDepthMarketData.AskVolume5 = (*pRspQryDepthMarketData).AskVolume5;
            ctFspQryDepthMarketData.AveragePrice = (*pRspQryDepthMarketData).AveragePrice;
            ctFspQryDepthMarketData.BidPrice1 = (*pRspQryDepthMarketData).BidPrice1;
            ctFspQryDepthMarketData.BidPrice2 = (*pRspQryDepthMarketData).BidPrice2;
            ctFspQryDepthMarketData.BidPrice3 = (*pRspQryDepthMarketData).BidPrice3;
            ctFspQryDepthMarketData.BidPrice4 = (*pRspQryDepthMarketData).BidPrice4;
            ctFspQryDepthMarketData.BidPrice5 = (*pRspQryDepthMarketData).BidPrice5;
            ctFspQryDepthMarketData.BidVolume1 = (*pRspQryDepthMarketData).BidVolume1;
            ctFspQryDepthMarketData.BidVolume2 = (*pRspQryDepthMarketData).BidVolume2;
            ctFspQryDepthMarketData.BidVolume3 = (*pRspQryDepthMarketData).BidVolume3;
            ctFspQryDepthMarketData.BidVolume4 = (*pRspQryDepthMarketData).BidVolume4;
            ctFspQryDepthMarketData.BidVolume5 = (*pRspQryDepthMarketData).BidVolume5;
            ctFspQryDepthMarketData.ClosePrice = (*pRspQryDepthMarketData).ClosePrice;
            ctFspQryDepthMarketData.CurrDelta = (*pRspQryDepthMarketData).CurrDelta;
            IntPtr vp_ctFspQryDepthMarketData_ExchangeID = (IntPtr)(&(*pRspQryDepthMarketData).ExchangeID);
            ctFspQryDepthMarketData.ExchangeID = Marshal.PtrToStringAnsi(vp_ctFspQryDepthMarketData_ExchangeID);
            ctFspQryDepthMarketData.HighestPrice = (*pRspQryDepthMarketData).HighestPrice;
            IntPtr vp_ctFspQryDepthMarketData_InstrumentID = (IntPtr)(&(*pRspQryDepthMarketData).InstrumentID);
            ctFspQryDepthMarketData.InstrumentID = Marshal.PtrToStringAnsi(vp_ctFspQryDepthMarketData_InstrumentID);
            // InstrumentTradeStatus is the only single-character code here and is widened to char.
            ctFspQryDepthMarketData.InstrumentTradeStatus = (char)(*pRspQryDepthMarketData).InstrumentTradeStatus;
            ctFspQryDepthMarketData.LastPrice = (*pRspQryDepthMarketData).LastPrice;
            ctFspQryDepthMarketData.LowerLimitPrice = (*pRspQryDepthMarketData).LowerLimitPrice;
            ctFspQryDepthMarketData.LowestPrice = (*pRspQryDepthMarketData).LowestPrice;
            ctFspQryDepthMarketData.OpenInterest = (*pRspQryDepthMarketData).OpenInterest;
            ctFspQryDepthMarketData.OpenPrice = (*pRspQryDepthMarketData).OpenPrice;
            // OpenRestriction is decoded as a string rather than a single code, unlike the status
            // field above.
            IntPtr vp_ctFspQryDepthMarketData_OpenRestriction = (IntPtr)(&(*pRspQryDepthMarketData).OpenRestriction);
            ctFspQryDepthMarketData.OpenRestriction = Marshal.PtrToStringAnsi(vp_ctFspQryDepthMarketData_OpenRestriction);
            ctFspQryDepthMarketData.PreClosePrice = (*pRspQryDepthMarketData).PreClosePrice;
            ctFspQryDepthMarketData.PreDelta = (*pRspQryDepthMarketData).PreDelta;
            ctFspQryDepthMarketData.PreOpenInterest = (*pRspQryDepthMarketData).PreOpenInterest;
            ctFspQryDepthMarketData.PreSettlementPrice = (*pRspQryDepthMarketData).PreSettlementPrice;
            ctFspQryDepthMarketData.SettlementPrice = (*pRspQryDepthMarketData).SettlementPrice;
            ctFspQryDepthMarketData.TradeBalance = (*pRspQryDepthMarketData).TradeBalance;
            ctFspQryDepthMarketData.TradeVolume = (*pRspQryDepthMarketData).TradeVolume;
            // TradingDay and UpdateTime are copied as raw values, in whatever numeric form native
            // code used.
            ctFspQryDepthMarketData.TradingDay = (*pRspQryDepthMarketData).TradingDay;
            ctFspQryDepthMarketData.UpdateTime = (*pRspQryDepthMarketData).UpdateTime;
            ctFspQryDepthMarketData.UpperLimitPrice = (*pRspQryDepthMarketData).UpperLimitPrice;
        }

                // Passes the snapshot, possibly null, to the handler's depth query method, not to
                // any live market data path.
                SpiImpl(pThis).OnRspQryDepthMarketData(ctFspQryDepthMarketData, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts the reply to a fund transfer request, whose payload holds only a serial id.
    /// </summary>
    internal static void OnRspFundTransCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspFundTransField* pRspFundTransfer, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        TALBERIARspFundTransField ctFspFundTransfer;

        ctFspFundTransfer = null;
        if (pRspFundTransfer != null)
        {
            ctFspFundTransfer = new TALBERIARspFundTransField();
            // FundTransSerialID is the only payload field; a failed request may still send it,
            // with the failure reported in ctFspInfo.
            ctFspFundTransfer.FundTransSerialID = (*pRspFundTransfer).FundTransSerialID;
        }

                // Forwards the serial id object, or null, with the error info to the handler.
                SpiImpl(pThis).OnRspFundTrans(ctFspFundTransfer, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts one fund transfer history row: account, trading day, occur date and time, serial
    /// id, currency code, and the amount and balance after the transfer.
    /// </summary>
    internal static void OnRspQryFundTransCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQryFundTransField* pRspQryFundTrans, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspQryFundTransField ctFspQryFundTrans;

        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        ctFspQryFundTrans = null;
        if (pRspQryFundTrans != null)
        {
            ctFspQryFundTrans = new TALBERIARspQryFundTransField();
            IntPtr vp_ctFspQryFundTrans_AccountID = (IntPtr)(&(*pRspQryFundTrans).AccountID);
            ctFspQryFundTrans.AccountID = Marshal.PtrToStringAnsi(vp_ctFspQryFundTrans_AccountID);
            // TradingDay and OccurDate are separate copies, and the code does not check or align
            // them.
            ctFspQryFundTrans.TradingDay = (*pRspQryFundTrans).TradingDay;
            ctFspQryFundTrans.OccurDate = (*pRspQryFundTrans).OccurDate;
            ctFspQryFundTrans.OccurTime = (*pRspQryFundTrans).OccurTime;
            ctFspQryFundTrans.TransferSerialID = (*pRspQryFundTrans).TransferSerialID;
            // The currency code is widened to char, as in the other transfer callbacks.
            ctFspQryFundTrans.CurrencyID = (char)(*pRspQryFundTrans).CurrencyID;
            ctFspQryFundTrans.OccurBalance = (*pRspQryFundTrans).OccurBalance;
            // PostBalance is copied from native data, not computed from OccurBalance and an
            // earlier balance.
            ctFspQryFundTrans.PostBalance = (*pRspQryFundTrans).PostBalance;
        }

                // Each history row reaches the handler in its own call; bIsLast marks the end of
                // the set.
                SpiImpl(pThis).OnRspQryFundTrans(ctFspQryFundTrans, ctFspInfo, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a client notice reply; unlike the other callbacks, the payload conversion is done
    /// by GetClientNotice rather than inline.
    /// </summary>
    internal static void OnRspQryClientNoticeCallback(TALBERIA_THISTYPE* pThis, TALBERIAStruct.TALBERIARspQryClientNoticeField* pRspQryClientNotice, TALBERIAStruct.TALBERIARspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        TALBERIARspInfoField ctFspInfo = null;
        if (pRspInfo != null)
        {
            ctFspInfo = new TALBERIARspInfoField();
            ctFspInfo.ErrorID = (*pRspInfo).ErrorID;
            IntPtr vp_ctFspInfo_ErrorMsg = (IntPtr)(&(*pRspInfo).ErrorMsg);
            ctFspInfo.ErrorMsg = Marshal.PtrToStringAnsi(vp_ctFspInfo_ErrorMsg);
        }
        // The managed type is a client notice field, not a reply-specific query type, so
        // GetClientNotice can yield the object this handler call receives.
        TALBERIAClientNoticeField ctFspClientNotice;

        // The null check on the native pointer is not made here; whatever GetClientNotice returns
        // for a null pointer is passed straight to the handler.
        ctFspClientNotice = GetClientNotice(pThis, pRspQryClientNotice);

                // Forwards the notice, the error info, the request id and the last-reply flag to
                // the handler's client notice method.
                SpiImpl(pThis).OnRspQryClientNotice(ctFspClientNotice, ctFspInfo, nRequestID, bIsLast);
    }
}
