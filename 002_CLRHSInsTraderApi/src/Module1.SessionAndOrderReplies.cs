/*
 * Bridges replies from a native trading interface into managed objects. The TraderSpi_On* handlers
 * take a native CHSInsTraderSpi pointer and have empty bodies, so those callbacks stop here. The
 * SpiImpl_On* handlers copy each native reply struct, field by field at fixed byte offsets, into
 * new managed objects. They then call the method of the same name on whatever yj returns for the
 * hd slot 4 bytes into the impl object. The SpiRoot_* helpers keep a GCHandle's value in a 4-byte
 * slot. Construct must run before Assign, Get or Free, since those three read the handle back from
 * that slot, and Free must run last because it zeroes the slot.
 */
using System;
using System.Runtime.InteropServices;

partial class Module1
{
#pragma warning disable CS1591
    /// <summary>
    /// The body is empty: the reply struct, the error info, nRequestID and bIsLast are all ignored,
    /// and nothing reaches managed code. The same holds for every TraderSpi_OnRsp* handler down to
    /// OnRspQryStopLoss. MarshalAs(U1) declares bIsLast as a one-byte boolean.
    /// </summary>
    internal unsafe static void TraderSpi_OnRspFundTrans(CHSInsTraderSpi* c, CHSInsRspFundTransField* pRspFundTrans, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryFundFlow(CHSInsTraderSpi* c, CHSInsRspQryFundFlowField* pRspQryFundFlow, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryClientNotice(CHSInsTraderSpi* c, CHSInsClientNoticeField* pRspQryClientNotice, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryTradingAccountRisk(CHSInsTraderSpi* c, CHSInsTradingAccountRiskField* pRspQryTradingAccountRisk, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryHisOrder(CHSInsTraderSpi* c, CHSInsRspQryHisOrderField* pRspQryHisOrder, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryHisTrade(CHSInsTraderSpi* c, CHSInsRspQryHisTradeField* pRspQryHisTrade, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryHisTransfer(CHSInsTraderSpi* c, CHSInsRspQryHisTransferField* pRspQryHisTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryHisDeliver(CHSInsTraderSpi* c, CHSInsRspQryHisDeliverField* pRspQryHisDeliver, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryHisExercise(CHSInsTraderSpi* c, CHSInsRspQryHisExerciseField* pRspQryHisExercise, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryHisLock(CHSInsTraderSpi* c, CHSInsRspQryHisLockField* pRspQryHisLock, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryHisCombAction(CHSInsTraderSpi* c, CHSInsRspQryHisCombActionField* pRspQryHisCombAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspConditionInsert(CHSInsTraderSpi* c, CHSInsRspConditionInsertField* pRspConditionInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspConditionStatusAction(CHSInsTraderSpi* c, CHSInsRspConditionStatusActionField* pRspConditionStatusAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspConditionAction(CHSInsTraderSpi* c, CHSInsRspConditionActionField* pRspConditionAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryCondition(CHSInsTraderSpi* c, CHSInsConditionField* pRspQryCondition, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspStopLossInsert(CHSInsTraderSpi* c, CHSInsRspStopLossInsertField* pRspStopLossInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspStopLossStatusAction(CHSInsTraderSpi* c, CHSInsRspStopLossStatusActionField* pRspStopLossStatusAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspStopLossAction(CHSInsTraderSpi* c, CHSInsRspStopLossActionField* pRspStopLossAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    internal unsafe static void TraderSpi_OnRspQryStopLoss(CHSInsTraderSpi* c, CHSInsStopLossField* pRspQryStopLoss, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    /// <summary>
    /// The push notifications carry one data pointer and no request id or last flag. They also have
    /// empty bodies down to OnRtnStopLoss, and pOrder is never dereferenced, so even a null pointer
    /// leads to no read.
    /// </summary>
    internal unsafe static void TraderSpi_OnRtnOrder(CHSInsTraderSpi* c, CHSInsOrderField* pOrder)
    {
    }

    internal unsafe static void TraderSpi_OnRtnTrade(CHSInsTraderSpi* c, CHSInsTradeField* pTrade)
    {
    }

    internal unsafe static void TraderSpi_OnRtnExercise(CHSInsTraderSpi* c, CHSInsExerciseField* pExercise)
    {
    }

    internal unsafe static void TraderSpi_OnRtnCombAction(CHSInsTraderSpi* c, CHSInsCombActionField* pCombAction)
    {
    }

    internal unsafe static void TraderSpi_OnRtnLock(CHSInsTraderSpi* c, CHSInsLockField* pLock)
    {
    }

    internal unsafe static void TraderSpi_OnRtnInstrumentStatus(CHSInsTraderSpi* c, CHSInsInstrumentStatusField* pInstrumentStatus)
    {
    }

    internal unsafe static void TraderSpi_OnRtnTransfer(CHSInsTraderSpi* c, CHSInsTransferField* pTransfer)
    {
    }

    internal unsafe static void TraderSpi_OnRtnClientNotice(CHSInsTraderSpi* c, CHSInsClientNoticeField* pClientNotice)
    {
    }

    internal unsafe static void TraderSpi_OnRtnOptOffsetSerial(CHSInsTraderSpi* c, CHSInsOptOffsetSerialField* pOptOffsetSerial)
    {
    }

    internal unsafe static void TraderSpi_OnRtnQuote(CHSInsTraderSpi* c, CHSInsQuoteField* pQuote)
    {
    }

    internal unsafe static void TraderSpi_OnRtnTradingAccountRisk(CHSInsTraderSpi* c, CHSInsTradingAccountRiskField* pTradingAccountRisk)
    {
    }

    internal unsafe static void TraderSpi_OnRtnQuoteEx(CHSInsTraderSpi* c, CHSInsQuoteExField* pQuoteEx)
    {
    }

    internal unsafe static void TraderSpi_OnRtnCondition(CHSInsTraderSpi* c, CHSInsConditionField* pCondition)
    {
    }

    internal unsafe static void TraderSpi_OnRtnStopLoss(CHSInsTraderSpi* c, CHSInsStopLossField* pStopLoss)
    {
    }

    /// <summary>
    /// Always runs ur on c first, then passes c to delete only when bit 0 of A_0 is set. It returns
    /// c in both cases, so the caller gets back the same address it passed in.
    /// </summary>
    internal unsafe static void* SpiImpl_ScalarDeletingDestructor(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, uint A_0)
    {
        ur(c);
        // Only the lowest bit is tested. A_0 = 1 or 3 calls ur and then delete(c, 8), while A_0 =
        // 0 or 2 calls only ur and leaves the storage in place.
        if ((uint)(A_0 & 1u) != 0u)          
            delete(c, 8u);
        return c;
    }


    /// <summary>
    /// Recovers the managed spi object from the slot at c. The stored 32-bit int is widened to an
    /// IntPtr and converted back into the GCHandle that SpiRoot_Construct allocated.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal unsafe static CLRHSInsTraderApi.CCLRHSInsTraderSpi SpiRoot_Get(hd* c)
    {
        // Reads exactly 4 bytes, matching the Int32 that Construct and Free write. If Free has
        // already zeroed the slot, converting IntPtr.Zero to a GCHandle throws
        // InvalidOperationException instead of returning an object.
        IntPtr targetPointer = new IntPtr(*((Int32*)c));
        System.Runtime.InteropServices.GCHandle h = (GCHandle)targetPointer;
        // The handle starts with a null target, so this returns null until Assign has run. A
        // target of any other type makes the cast throw InvalidCastException.
        return (CLRHSInsTraderApi.CCLRHSInsTraderSpi)h.Target;
    }


    /// <summary>
    /// Replaces the target of the handle that already exists instead of allocating a new one, so
    /// the int in the slot does not change. It returns c so the call can be chained, and
    /// DebuggerStepThrough makes the debugger step over it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal unsafe static hd* SpiRoot_Assign(hd* c, CLRHSInsTraderApi.CCLRHSInsTraderSpi t)
    {
        IntPtr targetPointer = new IntPtr(*((Int32*)c));
        System.Runtime.InteropServices.GCHandle h = (GCHandle)targetPointer;
        // GCHandle is a struct holding only the handle value, so setting Target on this local copy
        // updates the one handle entry that every reader of the slot resolves to.
        h.Target = t;
        return c;
    }

    /// <summary>
    /// Releases the handle so its target no longer stays reachable through it, then writes 0 into
    /// the slot. Any later Get, Assign or second Free on this slot would convert that 0 back into a
    /// handle and throw, so Free has to be the final call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal unsafe static void SpiRoot_Free(hd* c)
    {
        IntPtr targetPointer = new IntPtr(*((Int32*)c));
        System.Runtime.InteropServices.GCHandle h = (GCHandle)targetPointer;
        h.Free();
        *((Int32*)c) = 0;
    }


    /// <summary>
    /// Allocates a Normal GCHandle with a null target and stores its value as a 32-bit int in the
    /// slot at c. The slot's earlier contents are overwritten without being read, so this belongs
    /// on a fresh slot, with Assign supplying the object afterwards.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal unsafe static hd* SpiRoot_Construct(hd* c)
    {
        IntPtr targetPointer = (IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *((Int32*)c) = (Int32)targetPointer.ToPointer();
        return c;
    }


    /// <summary>
    /// No data needs copying. The hd slot sits 4 bytes into the impl object, and OnFrontConnected
    /// is called on the result yj gives for that slot.
    /// </summary>
    internal unsafe static void SpiImpl_OnFrontConnected(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c)
    {
        yj(((hd*)(((byte*)(c)) + 4))).OnFrontConnected();
    }

    /// <summary>
    /// nReason is passed through unchanged as an int, and its values are not mapped or checked
    /// here.
    /// </summary>
    internal unsafe static void SpiImpl_OnFrontDisconnected(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, int nReason)
    {
        yj(((hd*)(((byte*)(c)) + 4))).OnFrontDisconnected(nReason);
    }

    /// <summary>
    /// Converts the error info first and the authenticate body second. Each native pointer that is
    /// null stays null on the managed side, so the callee can receive body and error, either one
    /// alone, or neither. nRequestID and bIsLast pass through untouched.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspAuthenticate(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspAuthenticateField* pRspAuthenticate, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspAuthenticateField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            // ErrorID is the int at offset 0 and ErrorMsg is the character data starting at offset
            // 4. Every SpiImpl reply handler below reads the error struct with this same layout.
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspAuthenticate != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspAuthenticateField();
            // Character fields sit at fixed starts with gaps between them. BrokerID starts at 0
            // and OperatorID at 12, so BrokerID has at most 12 bytes of room, and OperatorID has
            // 19 before UserApplicationInfo at 31.
            r.BrokerID = CCLRTools.PtrCharToString((sbyte*)(pRspAuthenticate));
            r.OperatorID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspAuthenticate)) + 12));
            r.UserApplicationInfo = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspAuthenticate)) + 31));
            r.AppID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspAuthenticate)) + 63));
            // AppIDType and SystemType are single signed bytes at 95 and 96, copied as raw sbyte
            // codes with no mapping to named values.
            r.AppIDType = (*((sbyte*)(((byte*)(pRspAuthenticate)) + 95)));
            r.SystemType = (*((sbyte*)(((byte*)(pRspAuthenticate)) + 96)));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspAuthenticate(r, r_0, nRequestID, bIsLast);
    }

    /// <summary>
    /// Only the error info is copied field by field. For the body, a non-null pointer just yields a
    /// new, empty TALBERIAInsRspSubmitUserSystemInfoField, so the callee learns only whether a body
    /// was present.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspSubmitUserSystemInfo(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspSubmitUserSystemInfoField* pRspSubmitUserSystemInfo, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r = null;
        if (pRspInfo != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r.ErrorID = (*((int*)pRspInfo));
            r.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        CLRHSInsTraderApi.TALBERIAInsRspSubmitUserSystemInfoField r_0 = null;
        if (pRspSubmitUserSystemInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspSubmitUserSystemInfoField();
        }
        // Here r holds the error info and r_0 the body, the reverse of the naming in the
        // neighbouring handlers. The call still passes the body first and the error info second,
        // like every other reply handler.
        yj(((hd*)(((byte*)(c)) + 4))).OnRspSubmitUserSystemInfo(r_0, r, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies 16 fields from the login reply. Ints and one-byte flags are read directly from
    /// memory, and character fields go through PtrCharToString.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspOperLogin(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspOperLoginField* pRspOperLogin, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspOperLoginField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspOperLogin != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspOperLoginField();
            r.BrokerID = CCLRTools.PtrCharToString((sbyte*)(pRspOperLogin));
            r.BranchID = (*((int*)(((byte*)(pRspOperLogin)) + 12)));
            r.OperatorID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperLogin)) + 16));
            r.UserName = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperLogin)) + 35));
            // TradingDay and PreTradingDay are copied as plain ints, with no conversion to a date
            // type.
            r.TradingDay = (*((int*)(((byte*)(pRspOperLogin)) + 68)));
            r.PreTradingDay = (*((int*)(((byte*)(pRspOperLogin)) + 72)));
            // BillConfirmFlag is the one byte at 76, yet FrontID begins at 80, not 77. Each int in
            // this struct starts at a multiple of 4, so bytes 77 to 79 are never read.
            r.BillConfirmFlag = (*((sbyte*)(((byte*)(pRspOperLogin)) + 76)));
            r.FrontID = (*((int*)(((byte*)(pRspOperLogin)) + 80)));
            r.SessionID = (*((int*)(((byte*)(pRspOperLogin)) + 84)));
            r.MaxOrderRef = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperLogin)) + 88));
            r.UserApplicationInfo = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperLogin)) + 121));
            r.RiskLevel = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperLogin)) + 153));
            r.LastMacAddress = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperLogin)) + 157));
            r.LastIPAddress = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperLogin)) + 189));
            // LastLoginTime is read at 256, which leaves 67 bytes from 189 for LastIPAddress.
            // PasswordRiskType follows as one byte at 260.
            r.LastLoginTime = (*((int*)(((byte*)(pRspOperLogin)) + 256)));
            r.PasswordRiskType = (*((sbyte*)(((byte*)(pRspOperLogin)) + 260)));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspOperLogin(r, r_0, nRequestID, bIsLast);
    }

    /// <summary>
    /// Has the same shape as the submit-info handler. Error info is copied, a non-null logout body
    /// only produces an empty object, and the body is passed first.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspOperLogout(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspOperLogoutField* pRspOperLogout, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r = null;
        if (pRspInfo != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r.ErrorID = (*((int*)pRspInfo));
            r.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        CLRHSInsTraderApi.TALBERIAInsRspOperLogoutField r_0 = null;
        if (pRspOperLogout != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspOperLogoutField();
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspOperLogout(r_0, r, nRequestID, bIsLast);
    }

    /// <summary>
    /// Reads the broker and operator strings, both password strings and the one-byte PasswordType.
    /// Password starts at 31, NewPassword at 47 and PasswordType at 63, which gives each password
    /// 16 bytes of room.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspOperPasswordUpdate(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspOperPasswordUpdateField* pRspOperPasswordUpdate, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspOperPasswordUpdateField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspOperPasswordUpdate != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspOperPasswordUpdateField();
            r.BrokerID = CCLRTools.PtrCharToString((sbyte*)(pRspOperPasswordUpdate));
            r.OperatorID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperPasswordUpdate)) + 12));
            r.Password = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperPasswordUpdate)) + 31));
            r.NewPassword = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOperPasswordUpdate)) + 47));
            r.PasswordType = (*((sbyte*)(((byte*)(pRspOperPasswordUpdate)) + 63)));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspOperPasswordUpdate(r, r_0, nRequestID, bIsLast);
    }

    /// <summary>
    /// Unlike most bodies here, this one starts with an int. BranchID sits at offset 0, AccountID
    /// follows at 4, then UserName at 23 and the one-byte AssetProperty at 55.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspQryAccount(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryAccountField* pRspQryAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspQryAccountField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspQryAccount != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspQryAccountField();
            r.BranchID = (*((int*)pRspQryAccount));
            r.AccountID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspQryAccount)) + 4));
            r.UserName = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspQryAccount)) + 23));
            r.AssetProperty = (*((sbyte*)(((byte*)(pRspQryAccount)) + 55)));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspQryAccount(r, r_0, nRequestID, bIsLast);
    }

    /// <summary>
    /// AccountID again spans offsets 0 to 18, as in several replies below, so the next field,
    /// BillContent, starts at 19. No length is passed to PtrCharToString for either string.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspQryBillContent(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQryBillContentField* pRspQryBillContent, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspQryBillContentField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspQryBillContent != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspQryBillContentField();
            r.AccountID = CCLRTools.PtrCharToString((sbyte*)(pRspQryBillContent));
            r.BillContent = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspQryBillContent)) + 19));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspQryBillContent(r, r_0, nRequestID, bIsLast);
    }

    /// <summary>
    /// The status byte sits at 19, right after AccountID. ConfirmDate and ConfirmTime follow as
    /// ints at 20 and 24; because 20 is already a multiple of 4, no gap follows the status byte.
    /// Both values stay raw ints.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspBillConfirm(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspBillConfirmField* pRspBillConfirm, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspBillConfirmField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspBillConfirm != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspBillConfirmField();
            r.AccountID = CCLRTools.PtrCharToString((sbyte*)(pRspBillConfirm));
            r.BillConfirmStatus = (*((sbyte*)(((byte*)(pRspBillConfirm)) + 19)));
            r.ConfirmDate = (*((int*)(((byte*)(pRspBillConfirm)) + 20)));
            r.ConfirmTime = (*((int*)(((byte*)(pRspBillConfirm)) + 24)));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspBillConfirm(r, r_0, nRequestID, bIsLast);
    }

    internal unsafe static void SpiImpl_OnRspQueryMaxOrderVolume(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQueryMaxOrderVolumeField* pRspQueryMaxOrderVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspQueryMaxOrderVolumeField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspQueryMaxOrderVolume != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspQueryMaxOrderVolumeField();
            r.AccountID = CCLRTools.PtrCharToString((sbyte*)(pRspQueryMaxOrderVolume));
            // The next field after AccountID is a double, so it lands at 24, the first multiple of
            // 8 at or after 19. MaxOrderVolumeUnit follows at 32, and neither value is rounded or
            // checked.
            r.MaxOrderVolume = (*((double*)(((byte*)(pRspQueryMaxOrderVolume)) + 24)));
            r.MaxOrderVolumeUnit = (*((double*)(((byte*)(pRspQueryMaxOrderVolume)) + 32)));
            r.ExchangeID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspQueryMaxOrderVolume)) + 40));
            r.InstrumentID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspQueryMaxOrderVolume)) + 45));
            // After InstrumentID at 45, OrderCommand is read at 128. The three one-byte codes sit
            // at 132 to 134, and OrderPrice moves up to 136, the first multiple of 8 after 135.
            r.OrderCommand = (*((int*)(((byte*)(pRspQueryMaxOrderVolume)) + 128)));
            r.Direction = (*((sbyte*)(((byte*)(pRspQueryMaxOrderVolume)) + 132)));
            r.OffsetFlag = (*((sbyte*)(((byte*)(pRspQueryMaxOrderVolume)) + 133)));
            r.HedgeType = (*((sbyte*)(((byte*)(pRspQueryMaxOrderVolume)) + 134)));
            r.OrderPrice = (*((double*)(((byte*)(pRspQueryMaxOrderVolume)) + 136)));
            r.CombPositionID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspQueryMaxOrderVolume)) + 144));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspQueryMaxOrderVolume(r, r_0, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies 23 fields from the order-insert reply in the order they occur in memory. Strings,
    /// one-byte codes, ints and doubles are mixed, so each offset is specific to this struct.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspOrderInsert(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspOrderInsertField* pRspOrderInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspOrderInsertField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspOrderInsert != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspOrderInsertField();
            r.AccountID = CCLRTools.PtrCharToString((sbyte*)(pRspOrderInsert));
            // In this reply OrderSysID sits at 19 and BrokerOrderID at 51. The order-action reply
            // stores these two at swapped offsets, so offsets cannot be copied between the two
            // handlers.
            r.OrderSysID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 19));
            r.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 51));
            r.SessionID = (*((int*)(((byte*)(pRspOrderInsert)) + 84)));
            r.OrderRef = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 88));
            r.InstrumentID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 121));
            r.ExchangeID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 202));
            r.Direction = (*((sbyte*)(((byte*)(pRspOrderInsert)) + 207)));
            r.OffsetFlag = (*((sbyte*)(((byte*)(pRspOrderInsert)) + 208)));
            r.HedgeType = (*((sbyte*)(((byte*)(pRspOrderInsert)) + 209)));
            // HedgeType ends at 210, so OrderPrice starts at 216, the next multiple of 8, and
            // bytes 210 to 215 are skipped. In the same way, InsertTime ends at 244 and MinVolume
            // starts at 248.
            r.OrderPrice = (*((double*)(((byte*)(pRspOrderInsert)) + 216)));
            r.OrderVolume = (*((double*)(((byte*)(pRspOrderInsert)) + 224)));
            r.OrderStatus = (*((sbyte*)(((byte*)(pRspOrderInsert)) + 232)));
            r.OrderCommand = (*((int*)(((byte*)(pRspOrderInsert)) + 236)));
            r.InsertTime = (*((int*)(((byte*)(pRspOrderInsert)) + 240)));
            r.MinVolume = (*((double*)(((byte*)(pRspOrderInsert)) + 248)));
            r.SpringPrice = (*((double*)(((byte*)(pRspOrderInsert)) + 256)));
            // SwapOrderFlag at 264 is followed directly by CombPositionID at 265. Character fields
            // are read from any byte offset, with no alignment gap.
            r.SwapOrderFlag = (*((sbyte*)(((byte*)(pRspOrderInsert)) + 264)));
            r.CombPositionID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 265));
            r.ExchangeAccountID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 298));
            r.ProxyOperatorID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 330));
            r.ProjectID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 349));
            r.StrategyID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderInsert)) + 381));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspOrderInsert(r, r_0, nRequestID, bIsLast);
    }

    /// <summary>
    /// Copies 11 fields. FrontID and SessionID are ints at 172 and 176, and the two reference
    /// strings start at 180 and 213.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspOrderAction(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspOrderActionField* pRspOrderAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspOrderActionField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspOrderAction != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspOrderActionField();
            r.AccountID = CCLRTools.PtrCharToString((sbyte*)(pRspOrderAction));
            r.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderAction)) + 19));
            r.OrderSysID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderAction)) + 51));
            r.ExchangeID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderAction)) + 83));
            r.InstrumentID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderAction)) + 88));
            r.FrontID = (*((int*)(((byte*)(pRspOrderAction)) + 172)));
            r.SessionID = (*((int*)(((byte*)(pRspOrderAction)) + 176)));
            r.OrderRef = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderAction)) + 180));
            r.OrderActionRef = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspOrderAction)) + 213));
            // OrderStatus is one byte at 246, and InsertTime moves to 248, the next multiple of 4,
            // so byte 247 is never read.
            r.OrderStatus = (*((sbyte*)(((byte*)(pRspOrderAction)) + 246)));
            r.InsertTime = (*((int*)(((byte*)(pRspOrderAction)) + 248)));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspOrderAction(r, r_0, nRequestID, bIsLast);
    }

    /// <summary>
    /// Follows the same null handling as the other replies, with the error info converted first and
    /// passed second.
    /// </summary>
    internal unsafe static void SpiImpl_OnRspQueryExerciseVolume(CLRHSInsTraderApi.CCLRHSInsTraderSpi_impl* c, CHSInsRspQueryExerciseVolumeField* pRspQueryExerciseVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CLRHSInsTraderApi.TALBERIAInsRspQueryExerciseVolumeField r = null;
        CLRHSInsTraderApi.TALBERIAInsRspInfoField r_0 = null;
        if (pRspInfo != null)
        {
            r_0 = new CLRHSInsTraderApi.TALBERIAInsRspInfoField();
            r_0.ErrorID = (*((int*)pRspInfo));
            r_0.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(((byte*)pRspInfo) + 4));
        }
        r = null;
        if (pRspQueryExerciseVolume != null)
        {
            r = new CLRHSInsTraderApi.TALBERIAInsRspQueryExerciseVolumeField();
            r.AccountID = CCLRTools.PtrCharToString((sbyte*)(pRspQueryExerciseVolume));
            // The double at offset 24 is stored into MaxOrderVolumeUnit, and no other double is
            // read from this body. ExchangeID follows at 32 and InstrumentID at 37.
            r.MaxOrderVolumeUnit = (*((double*)(((byte*)(pRspQueryExerciseVolume)) + 24)));
            r.ExchangeID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspQueryExerciseVolume)) + 32));
            r.InstrumentID = CCLRTools.PtrCharToString((sbyte*)(((byte*)(pRspQueryExerciseVolume)) + 37));
        }
        yj(((hd*)(((byte*)(c)) + 4))).OnRspQueryExerciseVolume(r, r_0, nRequestID, bIsLast);
    }
#pragma warning restore CS1591
}
