using System;
using System.Runtime.InteropServices;
using CLR_Inter;

namespace OBVITIX
{
    /// <summary>
    /// Managed face of the vendor trade API: it creates the native API object, turns the managed
    /// request records into the native ones and hands the native callbacks to a TALBERIATradeSpi.
    /// </summary>
    public partial class TALBERIATradeApi
    {
        /// <summary>
        /// Virtual table slots of the native API object, in the order of the vendor's API family
        /// (as the trader API of CLRHSInsTraderApi); the requests follow the order of their replies
        /// in TALBERIATradeSpi.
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
            ReqUserLogin,
            ReqUserPasswordUpdate,
            ReqOrderInsert,
            ReqOrderAction,
            ReqExerciseOrderInsert,
            ReqExerciseOrderAction,
            ReqLockInsert,
            ReqForQuoteInsert,
            ReqCombActionInsert,
            ReqQueryMaxOrderVolume,
            ReqQryLockVolume,
            ReqQueryExerciseVolume,
            ReqQryPosition,
            ReqQryTradingAccount,
            ReqQryOrder,
            ReqQryTrade,
            ReqQryExercise,
            ReqQryLock,
            ReqQryCombAction,
            ReqQryCombVolume,
            ReqQryPositionCombineDetail,
            ReqQryInstrument,
            ReqQryCoveredShort,
            ReqQryExerciseAssign,
            ReqTransfer,
            ReqQryTransfer,
            ReqQueryBankBalance,
            ReqQueryBankAccount,
            ReqMultiCentreFundTrans,
            ReqQueryBillContent,
            ReqBillConfirm,
            ReqQryMargin,
            ReqQryCommission,
            ReqQryPositionDetail,
            ReqQryExchangeRate,
            ReqQrySysConfig,
            ReqQryDepthMarketData,
            ReqFundTrans,
            ReqQryFundTrans,
            ReqQryClientNotice,
            ReqQryOptUnderly,
            ReqQrySecuDepthMarket
        }

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Connected(c.s4* spi);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Disconnected(c.s4* spi, int nResult);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Reply(c.s4* spi, IntPtr pField, IntPtr pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Push(c.s4* spi, IntPtr pField);

        private IntPtr vtable;
        private Delegate[] callbacks;

        /// <summary>
        /// Creates the native API object, which writes its flow files under pszFlowPath.
        /// </summary>
        public unsafe TALBERIATradeApi(string pszFlowPath)
        {
            IntPtr flow = Marshal.StringToHGlobalAnsi(pszFlowPath ?? "");
            try
            {
                tradeContext = (NativeInterop.TradeContext*)global::Module1.NewTradeApi((sbyte*)flow);
            }
            finally
            {
                Marshal.FreeHGlobal(flow);
            }
        }

        private unsafe void* Function(Slot slot)
        {
            if (tradeContext == null)
            {
                throw new ObjectDisposedException(nameof(TALBERIATradeApi));
            }
            return (*(void***)tradeContext)[(int)slot];
        }

        /// <summary>
        /// Writes the request record into a native one and sends it.
        /// </summary>
        private unsafe int Request(Slot slot, object record, int nRequestID)
        {
            void* function = Function(slot);
            IntPtr native = NativeRecord.Alloc(record);
            try
            {
                return ((delegate* unmanaged[Thiscall]<NativeInterop.TradeContext*, void*, int, int>)function)(tradeContext, (void*)native, nRequestID);
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }

        private void ReleaseResources()
        {
            ReleaseApi();
        }

        /// <summary>
        /// Releases the native API and the callback object; the API cannot be used afterwards.
        /// </summary>
        public unsafe void ReleaseApi()
        {
            if (tradeContext != null)
            {
                ((delegate* unmanaged[Thiscall]<NativeInterop.TradeContext*, void>)Function(Slot.ReleaseApi))(tradeContext);
                tradeContext = null;
            }
            if (nativeBlock != null)
            {
                global::Module1.DisposeNativeBlock(nativeBlock, 1u);
                nativeBlock = null;
                Marshal.FreeHGlobal(vtable);
                callbacks = null;
            }
        }

        /// <summary>
        /// Starts the connection to the registered front with the licence file, the client's version
        /// information, token, application ID and authentication code.
        /// </summary>
        public unsafe int Init(string pszLicFile, string pszVersionInfo, string pszToken, string pszAppID, string pszAuthCode)
        {
            void* function = Function(Slot.Init);
            IntPtr[] texts = new IntPtr[] { Marshal.StringToHGlobalAnsi(pszLicFile ?? ""), Marshal.StringToHGlobalAnsi(pszVersionInfo ?? ""), Marshal.StringToHGlobalAnsi(pszToken ?? ""), Marshal.StringToHGlobalAnsi(pszAppID ?? ""), Marshal.StringToHGlobalAnsi(pszAuthCode ?? "") };
            try
            {
                return ((delegate* unmanaged[Thiscall]<NativeInterop.TradeContext*, sbyte*, sbyte*, sbyte*, sbyte*, sbyte*, int>)function)(tradeContext, (sbyte*)texts[0], (sbyte*)texts[1], (sbyte*)texts[2], (sbyte*)texts[3], (sbyte*)texts[4]);
            }
            finally
            {
                foreach (IntPtr text in texts)
                {
                    Marshal.FreeHGlobal(text);
                }
            }
        }

        public unsafe int RegisterFront(string pszFrontAddress)
        {
            void* function = Function(Slot.RegisterFront);
            IntPtr front = Marshal.StringToHGlobalAnsi(pszFrontAddress ?? "");
            try
            {
                return ((delegate* unmanaged[Thiscall]<NativeInterop.TradeContext*, sbyte*, int>)function)(tradeContext, (sbyte*)front);
            }
            finally
            {
                Marshal.FreeHGlobal(front);
            }
        }

        public unsafe string GetApiErrorMsg(int nErrorCode)
        {
            sbyte* text = ((delegate* unmanaged[Thiscall]<NativeInterop.TradeContext*, int, sbyte*>)Function(Slot.GetApiErrorMsg))(tradeContext, nErrorCode);
            return global::Module1.ToManagedString(text);
        }

        /// <summary>
        /// Builds the native callback object for pSpi (a virtual table of thunks into the Module1
        /// forwarders, in the order of TALBERIATradeSpi, then the handle of pSpi at offset 4) and
        /// registers it with the native API.
        /// </summary>
        public unsafe void RegisterSpi(TALBERIATradeSpi pSpi)
        {
            void* function = Function(Slot.RegisterSpi);
            callbacks = new Delegate[]
            {
                new Connected(s => global::Module1.OnTradeFrontConnected(s)),
                new Disconnected((s, r) => global::Module1.OnTradeFrontDisconnected(s, r)),
                new Reply((s, f, i, n, l) => global::Module1.OnTradeRspAuthenticate(s, (c.si*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnTradeRspUserLogin(s, (c.sn*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnTradeRspUserPasswordUpdate(s, (c.ss*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.to(s, (c.sw*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.tp(s, (c.sb*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.tq(s, (c.sK*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.tr(s, (c.sq*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.ts(s, (c.s9*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.tt(s, (c.sP*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.tu(s, (c.sg*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.tv(s, (c.sf*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.tw(s, (c.sJ*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.tx(s, (c.sI*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.ty(s, (c.sa*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.tz(s, (c.st*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.ua(s, (c.s0*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.ub(s, (c.sS*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.uc(s, (c.s7*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.ud(s, (c.sr*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.ue(s, (c.sy*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.uf(s, (c.sG*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.ug(s, (c.so*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.uh(s, (c.s6*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.ui(s, (c.sU*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.uj(s, (c.sR*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.uk(s, (c.sL*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQryTransferCallback(s, (TALBERIAStruct.TALBERIARspQryTransferField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQueryBankBalanceCallback(s, (TALBERIAStruct.TALBERIARspQueryBankBalanceField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQueryBankAccountCallback(s, (TALBERIAStruct.TALBERIARspQueryBankAccountField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspMultiCentreFundTransCallback(s, (TALBERIAStruct.TALBERIARspMultiCentreFundTransField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQueryBillContentCallback(s, (TALBERIAStruct.TALBERIARspQueryBillContentField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspBillConfirmCallback(s, (TALBERIAStruct.TALBERIARspBillConfirmField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQryMarginCallback(s, (TALBERIAStruct.TALBERIARspQryMarginField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQryCommissionCallback(s, (TALBERIAStruct.TALBERIARspQryCommissionField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQryPositionDetailCallback(s, (TALBERIAStruct.TALBERIARspQryPositionDetailField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQryExchangeRateCallback(s, (TALBERIAStruct.TALBERIARspQryExchangeRateField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQrySysConfigCallback(s, (TALBERIAStruct.TALBERIARspQrySysConfigField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQryDepthMarketDataCallback(s, (TALBERIAStruct.TALBERIADepthMarketDataField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspFundTransCallback(s, (TALBERIAStruct.TALBERIARspFundTransField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQryFundTransCallback(s, (TALBERIAStruct.TALBERIARspQryFundTransField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.OnRspQryClientNoticeCallback(s, (TALBERIAStruct.TALBERIARspQryClientNoticeField*)f, (TALBERIAStruct.TALBERIARspInfoField*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.va(s, (c.sA*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.vb(s, (c.su*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.vc(s, (c.s0*)f, (c.Z7*)i, n, l)),
                new Reply((s, f, i, n, l) => global::Module1.vd(s, (c.sS*)f, (c.Z7*)i, n, l)),
                new Push((s, f) => global::Module1.ve(s, (c.sS*)f)),
                new Push((s, f) => global::Module1.vf(s, (c.s0*)f)),
                new Push((s, f) => global::Module1.vg(s, (c.s7*)f)),
                new Push((s, f) => global::Module1.vh(s, (c.sy*)f)),
                new Push((s, f) => global::Module1.vi(s, (c.sr*)f)),
                new Push((s, f) => global::Module1.vj(s, (c.s2*)f)),
                new Push((s, f) => global::Module1.vk(s, (c.sF*)f)),
            };
            vtable = Marshal.AllocHGlobal(IntPtr.Size * callbacks.Length);
            for (int i = 0; i < callbacks.Length; i++)
            {
                ((IntPtr*)vtable)[i] = Marshal.GetFunctionPointerForDelegate(callbacks[i]);
            }
            nativeBlock = global::Module1.NewSpiObject(vtable, pSpi);
            ((delegate* unmanaged[Thiscall]<NativeInterop.TradeContext*, NativeInterop.NativeBlock*, void>)function)(tradeContext, nativeBlock);
        }

        public int ReqAuthenticate(TALBERIAReqAuthenticateField pReqAuthenticate, int nRequestID)
        {
            return Request(Slot.ReqAuthenticate, pReqAuthenticate, nRequestID);
        }

        public int ReqUserLogin(TALBERIAReqUserLoginField pReqUserLogin, int nRequestID)
        {
            return Request(Slot.ReqUserLogin, pReqUserLogin, nRequestID);
        }

        public int ReqUserPasswordUpdate(TALBERIAReqUserPasswordUpdateField pReqUserPasswordUpdate, int nRequestID)
        {
            return Request(Slot.ReqUserPasswordUpdate, pReqUserPasswordUpdate, nRequestID);
        }

        public int ReqOrderInsert(TALBERIAReqOrderInsertField pReqOrderInsert, int nRequestID)
        {
            return Request(Slot.ReqOrderInsert, pReqOrderInsert, nRequestID);
        }

        public int ReqOrderAction(TALBERIAReqOrderActionField pReqOrderAction, int nRequestID)
        {
            return Request(Slot.ReqOrderAction, pReqOrderAction, nRequestID);
        }

        public int ReqExerciseOrderInsert(TALBERIAReqExerciseOrderInsertField pReqExerciseOrderInsert, int nRequestID)
        {
            return Request(Slot.ReqExerciseOrderInsert, pReqExerciseOrderInsert, nRequestID);
        }

        public int ReqExerciseOrderAction(TALBERIAReqExerciseOrderActionField pReqExerciseOrderAction, int nRequestID)
        {
            return Request(Slot.ReqExerciseOrderAction, pReqExerciseOrderAction, nRequestID);
        }

        public int ReqLockInsert(TALBERIAReqLockInsertField pReqLockInsert, int nRequestID)
        {
            return Request(Slot.ReqLockInsert, pReqLockInsert, nRequestID);
        }

        public int ReqCombActionInsert(TALBERIAReqCombActionInsertField pReqCombActionInsert, int nRequestID)
        {
            return Request(Slot.ReqCombActionInsert, pReqCombActionInsert, nRequestID);
        }

        public int ReqQueryMaxOrderVolume(TALBERIAReqQueryMaxOrderVolumeField pReqQueryMaxOrderVolume, int nRequestID)
        {
            return Request(Slot.ReqQueryMaxOrderVolume, pReqQueryMaxOrderVolume, nRequestID);
        }

        public int ReqQryLockVolume(TALBERIAReqQryLockVolumeField pReqQryLockVolume, int nRequestID)
        {
            return Request(Slot.ReqQryLockVolume, pReqQryLockVolume, nRequestID);
        }

        public int ReqQueryExerciseVolume(TALBERIAReqQueryExerciseVolumeField pReqQueryExerciseVolume, int nRequestID)
        {
            return Request(Slot.ReqQueryExerciseVolume, pReqQueryExerciseVolume, nRequestID);
        }

        public int ReqQryPosition(TALBERIAReqQryPositionField pReqQryPosition, int nRequestID)
        {
            return Request(Slot.ReqQryPosition, pReqQryPosition, nRequestID);
        }

        public int ReqQryTradingAccount(TALBERIAReqQryTradingAccountField pReqQryTradingAccount, int nRequestID)
        {
            return Request(Slot.ReqQryTradingAccount, pReqQryTradingAccount, nRequestID);
        }

        public int ReqQryOrder(TALBERIAReqQryOrderField pReqQryOrder, int nRequestID)
        {
            return Request(Slot.ReqQryOrder, pReqQryOrder, nRequestID);
        }

        public int ReqQryTrade(TALBERIAReqQryTradeField pReqQryTrade, int nRequestID)
        {
            return Request(Slot.ReqQryTrade, pReqQryTrade, nRequestID);
        }

        public int ReqQryExercise(TALBERIAReqQryExerciseField pReqQryExercise, int nRequestID)
        {
            return Request(Slot.ReqQryExercise, pReqQryExercise, nRequestID);
        }

        public int ReqQryLock(TALBERIAReqQryLockField pReqQryLock, int nRequestID)
        {
            return Request(Slot.ReqQryLock, pReqQryLock, nRequestID);
        }

        public int ReqQryCombAction(TALBERIAReqQryCombActionField pReqQryCombAction, int nRequestID)
        {
            return Request(Slot.ReqQryCombAction, pReqQryCombAction, nRequestID);
        }

        public int ReqQryCombVolume(TALBERIAReqQryCombVolumeField pReqQryCombVolume, int nRequestID)
        {
            return Request(Slot.ReqQryCombVolume, pReqQryCombVolume, nRequestID);
        }

        public int ReqQryPositionCombineDetail(TALBERIAReqQryPositionCombineDetailField pReqQryPositionCombineDetail, int nRequestID)
        {
            return Request(Slot.ReqQryPositionCombineDetail, pReqQryPositionCombineDetail, nRequestID);
        }

        public int ReqQryInstrument(TALBERIAReqQryInstrumentField pReqQryInstrument, int nRequestID)
        {
            return Request(Slot.ReqQryInstrument, pReqQryInstrument, nRequestID);
        }

        public int ReqQryCoveredShort(TALBERIAReqQryCoveredShortField pReqQryCoveredShort, int nRequestID)
        {
            return Request(Slot.ReqQryCoveredShort, pReqQryCoveredShort, nRequestID);
        }

        public int ReqQryExerciseAssign(TALBERIAReqQryExerciseAssignField pReqQryExerciseAssign, int nRequestID)
        {
            return Request(Slot.ReqQryExerciseAssign, pReqQryExerciseAssign, nRequestID);
        }

        public int ReqTransfer(TALBERIAReqTransferField pReqTransfer, int nRequestID)
        {
            return Request(Slot.ReqTransfer, pReqTransfer, nRequestID);
        }

        public int ReqQryTransfer(TALBERIAReqQryTransferField pReqQryTransfer, int nRequestID)
        {
            return Request(Slot.ReqQryTransfer, pReqQryTransfer, nRequestID);
        }

        public int ReqQueryBankBalance(TALBERIAReqQueryBankBalanceField pReqQueryBankBalance, int nRequestID)
        {
            return Request(Slot.ReqQueryBankBalance, pReqQueryBankBalance, nRequestID);
        }

        public int ReqQueryBankAccount(TALBERIAReqQueryBankAccountField pReqQueryBankAccount, int nRequestID)
        {
            return Request(Slot.ReqQueryBankAccount, pReqQueryBankAccount, nRequestID);
        }

        public int ReqMultiCentreFundTrans(TALBERIAReqMultiCentreFundTransField pReqMultiCentreFundTrans, int nRequestID)
        {
            return Request(Slot.ReqMultiCentreFundTrans, pReqMultiCentreFundTrans, nRequestID);
        }

        public int ReqQueryBillContent(TALBERIAReqQueryBillContentField pReqQueryBillContent, int nRequestID)
        {
            return Request(Slot.ReqQueryBillContent, pReqQueryBillContent, nRequestID);
        }

        public int ReqBillConfirm(TALBERIAReqBillConfirmField pReqBillConfirm, int nRequestID)
        {
            return Request(Slot.ReqBillConfirm, pReqBillConfirm, nRequestID);
        }

        public int ReqQryMargin(TALBERIAReqQryMarginField pReqQryMargin, int nRequestID)
        {
            return Request(Slot.ReqQryMargin, pReqQryMargin, nRequestID);
        }

        public int ReqQryCommission(TALBERIAReqQryCommissionField pReqQryCommission, int nRequestID)
        {
            return Request(Slot.ReqQryCommission, pReqQryCommission, nRequestID);
        }

        public int ReqQryPositionDetail(TALBERIAReqQryPositionDetailField pReqQryPositionDetail, int nRequestID)
        {
            return Request(Slot.ReqQryPositionDetail, pReqQryPositionDetail, nRequestID);
        }

        public int ReqQrySysConfig(TALBERIAReqQrySysConfigField pReqQrySysConfig, int nRequestID)
        {
            return Request(Slot.ReqQrySysConfig, pReqQrySysConfig, nRequestID);
        }

        public int ReqQryDepthMarketData(TALBERIAReqQryDepthMarketDataField pReqQryDepthMarketData, int nRequestID)
        {
            return Request(Slot.ReqQryDepthMarketData, pReqQryDepthMarketData, nRequestID);
        }

        public int ReqFundTrans(TALBERIAReqFundTransField pReqFundTrans, int nRequestID)
        {
            return Request(Slot.ReqFundTrans, pReqFundTrans, nRequestID);
        }

        public int ReqQryFundTrans(TALBERIAReqQryFundTransField pReqQryFundTrans, int nRequestID)
        {
            return Request(Slot.ReqQryFundTrans, pReqQryFundTrans, nRequestID);
        }

        public int ReqQryClientNotice(TALBERIAReqQryClientNoticeField pReqQryClientNotice, int nRequestID)
        {
            return Request(Slot.ReqQryClientNotice, pReqQryClientNotice, nRequestID);
        }

        public int ReqQryOptUnderly(TALBERIAReqQryOptUnderlyField pReqQryOptUnderly, int nRequestID)
        {
            return Request(Slot.ReqQryOptUnderly, pReqQryOptUnderly, nRequestID);
        }

        public int ReqQrySecuDepthMarket(TALBERIAReqQrySecuDepthMarketField pReqQrySecuDepthMarket, int nRequestID)
        {
            return Request(Slot.ReqQrySecuDepthMarket, pReqQrySecuDepthMarket, nRequestID);
        }
    }
}
