using System;
using System.Runtime.InteropServices;
using System.Security;
using CLRHSInsMdApi;

namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Managed face of the vendor trader API: it loads the named build of the native API, turns the
    /// managed request records into the native ones and hands the native callbacks to a
    /// CCLRHSInsTraderSpi.
    /// </summary>
    public partial class CCLRHSInsTraderApi : IDisposable
    {
        /// <summary>
        /// Virtual table slots of the native API object, in the order of the vendor header; the
        /// requests follow the order of their replies in CCLRHSInsTraderSpi.
        /// </summary>
        private enum Slot
        {
            ReleaseApi,
            Init,
            Join,
            GetTradingDay,
            RegisterFront,
            RegisterFensServer,
            RegisterSpi,
            GetApiErrorMsg,
            ReqAuthenticate,
            ReqSubmitUserSystemInfo,
            ReqOperLogin,
            ReqOperLogout,
            ReqOperPasswordUpdate,
            ReqQryAccount,
            ReqQryBillContent,
            ReqBillConfirm,
            ReqQueryMaxOrderVolume,
            ReqOrderInsert,
            ReqOrderAction,
            ReqQueryExerciseVolume,
            ReqExerciseOrderInsert,
            ReqExerciseOrderAction,
            ReqQueryLockVolume,
            ReqLockInsert,
            ReqQryCombVolume,
            ReqCombActionInsert,
            ReqForQuoteInsert,
            ReqQuoteInsert,
            ReqQuoteAction,
            ReqOptOffsetSet,
            ReqOptOffsetAction,
            ReqQryPosition,
            ReqQryTradingAccount,
            ReqQryOrder,
            ReqQryTrade,
            ReqQryPositionDetail,
            ReqQryExercise,
            ReqQryLock,
            ReqQryCombAction,
            ReqQryCombActionPosition,
            ReqQryQuote,
            ReqQryQuoteEx,
            ReqQryCoveredShort,
            ReqQryExerciseAssign,
            ReqQryOptOffsetSerial,
            ReqQryOptOffsetResult,
            ReqQryInstrument,
            ReqQryMargin,
            ReqQryCommission,
            ReqQryExchangeRate,
            ReqQryDepthMarketData,
            ReqQryExchange,
            ReqQryInstrumentStatus,
            ReqQryExchangeTime,
            ReqQryOptUnderly,
            ReqQrySecuDepthMarket,
            ReqQryCombActionInstrument,
            ReqTransfer,
            ReqQryTransfer,
            ReqQueryBankBalance,
            ReqQueryBankAccount,
            ReqFundTrans,
            ReqQryFundFlow,
            ReqQryClientNotice,
            ReqQryTradingAccountRisk,
            ReqQryHisOrder,
            ReqQryHisTrade,
            ReqQryHisTransfer,
            ReqQryHisDeliver,
            ReqQryHisExercise,
            ReqQryHisLock,
            ReqQryHisCombAction,
            ReqConditionInsert,
            ReqConditionStatusAction,
            ReqConditionAction,
            ReqQryCondition,
            ReqStopLossInsert,
            ReqStopLossStatusAction,
            ReqStopLossAction,
            ReqQryStopLoss
        }

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Connected(CCLRHSInsTraderSpi_impl* c);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Disconnected(CCLRHSInsTraderSpi_impl* c, int nReason);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Reply(CCLRHSInsTraderSpi_impl* c, IntPtr pField, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Push(CCLRHSInsTraderSpi_impl* c, IntPtr pField);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate CHSInsTraderApi* NewInsTraderApi(sbyte* pszFlowPath, [MarshalAs(UnmanagedType.U1)] bool bSaveLog);

        [DllImport("KERNEL32.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode, SetLastError = true), SuppressUnmanagedCodeSecurity]
        private static extern IntPtr LoadLibrary(string lpLibFileName);

        [DllImport("KERNEL32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, SetLastError = true), SuppressUnmanagedCodeSecurity]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        private unsafe CHSInsTraderApi* m_pApi;
        private unsafe CCLRHSInsTraderSpi_impl* m_pSpi;
        private IntPtr m_pVtable;
        private Delegate[] m_Callbacks;

        /// <summary>
        /// Loads the native API build pszDllName and creates its API object, which writes its flow
        /// files under pszFlowPath.
        /// </summary>
        public unsafe CCLRHSInsTraderApi(string pszDllName, string pszFlowPath, bool bSaveLog)
        {
            IntPtr library = LoadLibrary(pszDllName);
            if (library == IntPtr.Zero)
            {
                throw new DllNotFoundException(pszDllName);
            }
            IntPtr factory = GetProcAddress(library, "NewInsTraderApi");
            if (factory == IntPtr.Zero)
            {
                throw new EntryPointNotFoundException("NewInsTraderApi");
            }
            IntPtr flow = Marshal.StringToHGlobalAnsi(pszFlowPath ?? "");
            try
            {
                m_pApi = ((NewInsTraderApi)Marshal.GetDelegateForFunctionPointer(factory, typeof(NewInsTraderApi)))((sbyte*)flow, bSaveLog);
            }
            finally
            {
                Marshal.FreeHGlobal(flow);
            }
        }

        private unsafe void* Function(Slot slot)
        {
            if (m_pApi == null)
            {
                throw new ObjectDisposedException(nameof(CCLRHSInsTraderApi));
            }
            return NativeObject.Slot(m_pApi, (int)slot);
        }

        /// <summary>
        /// Writes the request record into a native one and sends it.
        /// </summary>
        private unsafe int Request(Slot slot, object record, int nRequestID)
        {
            IntPtr native = NativeRecord.Alloc(record.GetType(), record);
            try
            {
                return ((delegate* unmanaged[Thiscall]<CHSInsTraderApi*, void*, int, int>)Function(slot))(m_pApi, (void*)native, nRequestID);
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }

        /// <summary>
        /// Releases the native API and the callback object; the API cannot be used afterwards.
        /// </summary>
        public unsafe void ReleaseApi()
        {
            if (m_pApi != null)
            {
                ((delegate* unmanaged[Thiscall]<CHSInsTraderApi*, void>)Function(Slot.ReleaseApi))(m_pApi);
                m_pApi = null;
            }
            if (m_pSpi != null)
            {
                global::Module1.SpiImpl_ScalarDeletingDestructor(m_pSpi, 0u);
                Marshal.FreeHGlobal((IntPtr)m_pSpi);
                Marshal.FreeHGlobal(m_pVtable);
                m_pSpi = null;
                m_Callbacks = null;
            }
        }

        public unsafe int Init(TALBERIAInsConfigField pConfig, byte* pData)
        {
            IntPtr config = NativeRecord.Alloc(typeof(TALBERIAInsConfigField), pConfig ?? new TALBERIAInsConfigField());
            try
            {
                return ((delegate* unmanaged[Thiscall]<CHSInsTraderApi*, void*, void*, int>)Function(Slot.Init))(m_pApi, (void*)config, pData);
            }
            finally
            {
                Marshal.FreeHGlobal(config);
            }
        }

        public unsafe int GetTradingDay()
        {
            return ((delegate* unmanaged[Thiscall]<CHSInsTraderApi*, int>)Function(Slot.GetTradingDay))(m_pApi);
        }

        public unsafe int RegisterFront(string pszFrontAddress)
        {
            IntPtr front = Marshal.StringToHGlobalAnsi(pszFrontAddress ?? "");
            try
            {
                return ((delegate* unmanaged[Thiscall]<CHSInsTraderApi*, sbyte*, int>)Function(Slot.RegisterFront))(m_pApi, (sbyte*)front);
            }
            finally
            {
                Marshal.FreeHGlobal(front);
            }
        }

        public unsafe int RegisterFensServer(string pszFensAddress, string pszAccountID)
        {
            IntPtr fens = Marshal.StringToHGlobalAnsi(pszFensAddress ?? "");
            IntPtr account = Marshal.StringToHGlobalAnsi(pszAccountID ?? "");
            try
            {
                return ((delegate* unmanaged[Thiscall]<CHSInsTraderApi*, sbyte*, sbyte*, int>)Function(Slot.RegisterFensServer))(m_pApi, (sbyte*)fens, (sbyte*)account);
            }
            finally
            {
                Marshal.FreeHGlobal(fens);
                Marshal.FreeHGlobal(account);
            }
        }

        public unsafe string GetApiErrorMsg(int nErrorCode)
        {
            sbyte* text = ((delegate* unmanaged[Thiscall]<CHSInsTraderApi*, int, sbyte*>)Function(Slot.GetApiErrorMsg))(m_pApi, nErrorCode);
            return CCLRTools.PtrCharToString(text);
        }

        /// <summary>
        /// Builds the native callback object for pSpi (a virtual table of thunks into the Module1
        /// forwarders, in the order of CCLRHSInsTraderSpi, then the handle of pSpi at offset 4) and
        /// registers it with the native API.
        /// </summary>
        public unsafe void RegisterSpi(CCLRHSInsTraderSpi pSpi)
        {
            m_Callbacks = new Delegate[]
            {
                new Connected(c => global::Module1.SpiImpl_OnFrontConnected(c)),
                new Disconnected((c, r) => global::Module1.SpiImpl_OnFrontDisconnected(c, r)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspAuthenticate(c, (CHSInsRspAuthenticateField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspSubmitUserSystemInfo(c, (CHSInsRspSubmitUserSystemInfoField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspOperLogin(c, (CHSInsRspOperLoginField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspOperLogout(c, (CHSInsRspOperLogoutField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspOperPasswordUpdate(c, (CHSInsRspOperPasswordUpdateField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspQryAccount(c, (CHSInsRspQryAccountField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspQryBillContent(c, (CHSInsRspQryBillContentField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspBillConfirm(c, (CHSInsRspBillConfirmField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspQueryMaxOrderVolume(c, (CHSInsRspQueryMaxOrderVolumeField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspOrderInsert(c, (CHSInsRspOrderInsertField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspOrderAction(c, (CHSInsRspOrderActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiImpl_OnRspQueryExerciseVolume(c, (CHSInsRspQueryExerciseVolumeField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspExerciseOrderInsert(c, (CHSInsRspExerciseOrderInsertField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspExerciseOrderAction(c, (CHSInsRspExerciseOrderActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspQueryLockVolume(c, (CHSInsRspQueryLockVolumeField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspLockInsert(c, (CHSInsRspLockInsertField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspQryCombVolume(c, (CHSInsRspQryCombVolumeField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspCombActionInsert(c, (CHSInsRspCombActionInsertField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspForQuoteInsert(c, (CHSInsRspForQuoteInsertField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspQuoteInsert(c, (CHSInsRspQuoteInsertField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspQuoteAction(c, (CHSInsRspQuoteActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspOptOffsetSet(c, (CHSInsRspOptOffsetSetField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspOptOffsetAction(c, (CHSInsRspOptOffsetActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspQryPosition(c, (CHSInsRspQryPositionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.ForwardRspQryTradingAccount(c, (CHSInsRspQryTradingAccountField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.wa(c, (CHSInsOrderField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.wb(c, (CHSInsTradeField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.wc(c, (CHSInsRspQryPositionDetailField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.wd(c, (CHSInsExerciseField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.we(c, (CHSInsLockField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.wf(c, (CHSInsCombActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.wg(c, (CHSInsRspQryCombActionPositionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.wh(c, (CHSInsQuoteField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.wi(c, (CHSInsQuoteExField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.wj(c, (CHSInsRspQryCoveredShortField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryExerciseAssign(c, (CHSInsRspQryExerciseAssignField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryOptOffsetSerial(c, (CHSInsOptOffsetSerialField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryOptOffsetResult(c, (CHSInsRspQryOptOffsetResultField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryInstrument(c, (CHSInsRspQryInstrumentField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryMargin(c, (CHSInsRspQryMarginField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryCommission(c, (CHSInsRspQryCommissionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryExchangeRate(c, (CHSInsRspQryExchangeRateField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryDepthMarketData(c, (CHSInsDepthMarketDataField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryExchange(c, (CHSInsRspQryExchangeField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryInstrumentStatus(c, (CHSInsInstrumentStatusField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryExchangeTime(c, (CHSInsRspQryExchangeTimeField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.SpiOnRspQryOptUnderly(c, (CHSInsRspQryOptUnderlyField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQrySecuDepthMarket(c, (CHSInsRspQrySecuDepthMarketField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQryCombActionInstrument(c, (CHSInsRspQryCombActionInstrumentField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspTransfer(c, (CHSInsRspTransferField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQryTransfer(c, (CHSInsTransferField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQueryBankBalance(c, (CHSInsRspQueryBankBalanceField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQueryBankAccount(c, (CHSInsRspQueryBankAccountField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspFundTrans(c, (CHSInsRspFundTransField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQryFundFlow(c, (CHSInsRspQryFundFlowField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQryClientNotice(c, (CHSInsClientNoticeField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQryTradingAccountRisk(c, (CHSInsTradingAccountRiskField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQryHisOrder(c, (CHSInsRspQryHisOrderField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQryHisTrade(c, (CHSInsRspQryHisTradeField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => CLRHSInsTraderApi.Module1.NativeOnRspQryHisTransfer(c, (CHSInsRspQryHisTransferField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xj(c, (CHSInsRspQryHisDeliverField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xk(c, (CHSInsRspQryHisExerciseField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xl(c, (CHSInsRspQryHisLockField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xm(c, (CHSInsRspQryHisCombActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xn(c, (CHSInsRspConditionInsertField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xo(c, (CHSInsRspConditionStatusActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xp(c, (CHSInsRspConditionActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xq(c, (CHSInsConditionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xr(c, (CHSInsRspStopLossInsertField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xs(c, (CHSInsRspStopLossStatusActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.xt(c, (CHSInsRspStopLossActionField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => global::Module1.InvokeOnRspQryStopLoss(c, (CHSInsStopLossField*)f, i, n, l)),
                new Push((c, f) => global::Module1.InvokeOnRtnOrder(c, (CHSInsOrderField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnTrade(c, (CHSInsTradeField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnExercise(c, (CHSInsExerciseField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnCombAction(c, (CHSInsCombActionField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnLock(c, (CHSInsLockField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnInstrumentStatus(c, (CHSInsInstrumentStatusField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnTransfer(c, (CHSInsTransferField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnClientNotice(c, (CHSInsClientNoticeField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnOptOffsetSerial(c, (CHSInsOptOffsetSerialField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnQuote(c, (CHSInsQuoteField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnTradingAccountRisk(c, (CHSInsTradingAccountRiskField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnQuoteEx(c, (CHSInsQuoteExField*)f)),
                new Push((c, f) => global::Module1.InvokeOnRtnCondition(c, (CHSInsConditionField*)f)),
                new Push((c, f) => global::Module1.TraderSpi_OnRtnStopLoss((CHSInsTraderSpi*)c, (CHSInsStopLossField*)f)),
            };
            m_pVtable = Marshal.AllocHGlobal(IntPtr.Size * m_Callbacks.Length);
            for (int i = 0; i < m_Callbacks.Length; i++)
            {
                ((IntPtr*)m_pVtable)[i] = Marshal.GetFunctionPointerForDelegate(m_Callbacks[i]);
            }
            m_pSpi = (CCLRHSInsTraderSpi_impl*)Marshal.AllocHGlobal(16);
            *(IntPtr*)m_pSpi = m_pVtable;
            global::Module1.SpiRoot_Construct((hd*)((byte*)m_pSpi + 4));
            global::Module1.SpiRoot_Assign((hd*)((byte*)m_pSpi + 4), pSpi);
            ((delegate* unmanaged[Thiscall]<CHSInsTraderApi*, CCLRHSInsTraderSpi_impl*, void>)Function(Slot.RegisterSpi))(m_pApi, m_pSpi);
        }

        public int ReqAuthenticate(TALBERIAInsReqAuthenticateField pAuthenticate, int nRequestID)
        {
            return Request(Slot.ReqAuthenticate, pAuthenticate, nRequestID);
        }

        public int ReqOperLogin(TALBERIAInsReqOperLoginField pOperLogin, int nRequestID)
        {
            return Request(Slot.ReqOperLogin, pOperLogin, nRequestID);
        }

        public int ReqOperPasswordUpdate(TALBERIAInsReqOperPasswordUpdateField pOperPasswordUpdate, int nRequestID)
        {
            return Request(Slot.ReqOperPasswordUpdate, pOperPasswordUpdate, nRequestID);
        }

        public int ReqQryAccount(TALBERIAInsReqQryAccountField pQryAccount, int nRequestID)
        {
            return Request(Slot.ReqQryAccount, pQryAccount, nRequestID);
        }

        public int ReqQryBillContent(TALBERIAInsReqQryBillContentField pQryBillContent, int nRequestID)
        {
            return Request(Slot.ReqQryBillContent, pQryBillContent, nRequestID);
        }

        public int ReqBillConfirm(TALBERIAInsReqBillConfirmField pBillConfirm, int nRequestID)
        {
            return Request(Slot.ReqBillConfirm, pBillConfirm, nRequestID);
        }

        public int ReqQueryMaxOrderVolume(TALBERIAInsReqQueryMaxOrderVolumeField pQueryMaxOrderVolume, int nRequestID)
        {
            return Request(Slot.ReqQueryMaxOrderVolume, pQueryMaxOrderVolume, nRequestID);
        }

        public int ReqOrderInsert(TALBERIAInsReqOrderInsertField pOrderInsert, int nRequestID)
        {
            return Request(Slot.ReqOrderInsert, pOrderInsert, nRequestID);
        }

        public int ReqOrderAction(TALBERIAInsReqOrderActionField pOrderAction, int nRequestID)
        {
            return Request(Slot.ReqOrderAction, pOrderAction, nRequestID);
        }

        public int ReqQueryExerciseVolume(TALBERIAInsReqQueryExerciseVolumeField pQueryExerciseVolume, int nRequestID)
        {
            return Request(Slot.ReqQueryExerciseVolume, pQueryExerciseVolume, nRequestID);
        }

        public int ReqExerciseOrderInsert(TALBERIAInsReqExerciseOrderInsertField pExerciseOrderInsert, int nRequestID)
        {
            return Request(Slot.ReqExerciseOrderInsert, pExerciseOrderInsert, nRequestID);
        }

        public int ReqExerciseOrderAction(TALBERIAInsReqExerciseOrderActionField pExerciseOrderAction, int nRequestID)
        {
            return Request(Slot.ReqExerciseOrderAction, pExerciseOrderAction, nRequestID);
        }

        public int ReqQueryLockVolume(TALBERIAInsReqQueryLockVolumeField pQueryLockVolume, int nRequestID)
        {
            return Request(Slot.ReqQueryLockVolume, pQueryLockVolume, nRequestID);
        }

        public int ReqLockInsert(TALBERIAInsReqLockInsertField pLockInsert, int nRequestID)
        {
            return Request(Slot.ReqLockInsert, pLockInsert, nRequestID);
        }

        public int ReqQryCombVolume(TALBERIAInsReqQryCombVolumeField pQryCombVolume, int nRequestID)
        {
            return Request(Slot.ReqQryCombVolume, pQryCombVolume, nRequestID);
        }

        public int ReqCombActionInsert(TALBERIAInsReqCombActionInsertField pCombActionInsert, int nRequestID)
        {
            return Request(Slot.ReqCombActionInsert, pCombActionInsert, nRequestID);
        }

        public int ReqQryPosition(TALBERIAInsReqQryPositionField pQryPosition, int nRequestID)
        {
            return Request(Slot.ReqQryPosition, pQryPosition, nRequestID);
        }

        public int ReqQryTradingAccount(TALBERIAInsReqQryTradingAccountField pQryTradingAccount, int nRequestID)
        {
            return Request(Slot.ReqQryTradingAccount, pQryTradingAccount, nRequestID);
        }

        public int ReqQryOrder(TALBERIAInsReqQryOrderField pQryOrder, int nRequestID)
        {
            return Request(Slot.ReqQryOrder, pQryOrder, nRequestID);
        }

        public int ReqQryTrade(TALBERIAInsReqQryTradeField pQryTrade, int nRequestID)
        {
            return Request(Slot.ReqQryTrade, pQryTrade, nRequestID);
        }

        public int ReqQryPositionDetail(TALBERIAInsReqQryPositionDetailField pQryPositionDetail, int nRequestID)
        {
            return Request(Slot.ReqQryPositionDetail, pQryPositionDetail, nRequestID);
        }

        public int ReqQryExercise(TALBERIAInsReqQryExerciseField pQryExercise, int nRequestID)
        {
            return Request(Slot.ReqQryExercise, pQryExercise, nRequestID);
        }

        public int ReqQryLock(TALBERIAInsReqQryLockField pQryLock, int nRequestID)
        {
            return Request(Slot.ReqQryLock, pQryLock, nRequestID);
        }

        public int ReqQryCombAction(TALBERIAInsReqQryCombActionField pQryCombAction, int nRequestID)
        {
            return Request(Slot.ReqQryCombAction, pQryCombAction, nRequestID);
        }

        public int ReqQryCombActionPosition(TALBERIAInsReqQryCombActionPositionField pQryCombActionPosition, int nRequestID)
        {
            return Request(Slot.ReqQryCombActionPosition, pQryCombActionPosition, nRequestID);
        }

        public int ReqQryCoveredShort(TALBERIAInsReqQryCoveredShortField pQryCoveredShort, int nRequestID)
        {
            return Request(Slot.ReqQryCoveredShort, pQryCoveredShort, nRequestID);
        }

        public int ReqQryExerciseAssign(TALBERIAInsReqQryExerciseAssignField pQryExerciseAssign, int nRequestID)
        {
            return Request(Slot.ReqQryExerciseAssign, pQryExerciseAssign, nRequestID);
        }

        public int ReqQryInstrument(TALBERIAInsReqQryInstrumentField pQryInstrument, int nRequestID)
        {
            return Request(Slot.ReqQryInstrument, pQryInstrument, nRequestID);
        }

        public int ReqQryDepthMarketData(TALBERIAInsReqQryDepthMarketDataField pQryDepthMarketData, int nRequestID)
        {
            return Request(Slot.ReqQryDepthMarketData, pQryDepthMarketData, nRequestID);
        }

        public int ReqQryInstrumentStatus(TALBERIAInsReqQryInstrumentStatusField pQryInstrumentStatus, int nRequestID)
        {
            return Request(Slot.ReqQryInstrumentStatus, pQryInstrumentStatus, nRequestID);
        }

        public int ReqQryExchangeTime(TALBERIAInsReqQryExchangeTimeField pQryExchangeTime, int nRequestID)
        {
            return Request(Slot.ReqQryExchangeTime, pQryExchangeTime, nRequestID);
        }

        public int ReqQryCombActionInstrument(TALBERIAInsReqQryCombActionInstrumentField pQryCombActionInstrument, int nRequestID)
        {
            return Request(Slot.ReqQryCombActionInstrument, pQryCombActionInstrument, nRequestID);
        }

        public int ReqTransfer(TALBERIAInsReqTransferField pTransfer, int nRequestID)
        {
            return Request(Slot.ReqTransfer, pTransfer, nRequestID);
        }

        public int ReqQryTransfer(TALBERIAInsReqQryTransferField pQryTransfer, int nRequestID)
        {
            return Request(Slot.ReqQryTransfer, pQryTransfer, nRequestID);
        }

        public int ReqQueryBankBalance(TALBERIAInsReqQueryBankBalanceField pQueryBankBalance, int nRequestID)
        {
            return Request(Slot.ReqQueryBankBalance, pQueryBankBalance, nRequestID);
        }

        public int ReqQueryBankAccount(TALBERIAInsReqQueryBankAccountField pQueryBankAccount, int nRequestID)
        {
            return Request(Slot.ReqQueryBankAccount, pQueryBankAccount, nRequestID);
        }

        public int ReqFundTrans(TALBERIAInsReqFundTransField pFundTrans, int nRequestID)
        {
            return Request(Slot.ReqFundTrans, pFundTrans, nRequestID);
        }

        public int ReqQryFundFlow(TALBERIAInsReqQryFundFlowField pQryFundFlow, int nRequestID)
        {
            return Request(Slot.ReqQryFundFlow, pQryFundFlow, nRequestID);
        }

        public int ReqQryClientNotice(TALBERIAInsReqQryClientNoticeField pQryClientNotice, int nRequestID)
        {
            return Request(Slot.ReqQryClientNotice, pQryClientNotice, nRequestID);
        }

        public int ReqQryTradingAccountRisk(TALBERIAInsReqQryTradingAccountRiskField pQryTradingAccountRisk, int nRequestID)
        {
            return Request(Slot.ReqQryTradingAccountRisk, pQryTradingAccountRisk, nRequestID);
        }

        public int ReqQryHisOrder(TALBERIAInsReqQryHisOrderField pQryHisOrder, int nRequestID)
        {
            return Request(Slot.ReqQryHisOrder, pQryHisOrder, nRequestID);
        }

        public int ReqQryHisTrade(TALBERIAInsReqQryHisTradeField pQryHisTrade, int nRequestID)
        {
            return Request(Slot.ReqQryHisTrade, pQryHisTrade, nRequestID);
        }

        public int ReqQryHisTransfer(TALBERIAInsReqQryHisTransferField pQryHisTransfer, int nRequestID)
        {
            return Request(Slot.ReqQryHisTransfer, pQryHisTransfer, nRequestID);
        }

        public int ReqQryHisDeliver(TALBERIAInsReqQryHisDeliverField pQryHisDeliver, int nRequestID)
        {
            return Request(Slot.ReqQryHisDeliver, pQryHisDeliver, nRequestID);
        }

        public void Dispose()
        {
            ReleaseApi();
            GC.SuppressFinalize(this);
        }
    }
}
