using System;
using System.Runtime.InteropServices;

namespace CLRHSInsMdApi
{
    /// <summary>
    /// Managed face of the vendor market data API: it creates the native API object, turns the
    /// managed request records into the native ones and hands the native callbacks to a
    /// CCLRHSInsMdSpi.
    /// </summary>
    public class CCLRHSInsMdApi : IDisposable
    {
        /// <summary>
        /// Virtual table slots of the native API object, in the order of the vendor header; the
        /// requests follow the order of their replies in the callback interface.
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
            ReqOperLogin,
            ReqOperLogout,
            ReqQryAccount,
            ReqQryInstrument,
            ReqQryDepthMarketData,
            ReqDepthMarketDataSubscribe,
            ReqDepthMarketDataCancel
        }

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Connected(CCLRHSInsMdSpi_impl* c);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Disconnected(CCLRHSInsMdSpi_impl* c, int nReason);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Reply(CCLRHSInsMdSpi_impl* c, IntPtr pField, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void InfoReply(CCLRHSInsMdSpi_impl* c, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private unsafe delegate void Push(CCLRHSInsMdSpi_impl* c, CHSInsDepthMarketDataField* pDepthMarketData);

        private unsafe CHSInsMdApi* m_pApi;
        private unsafe CCLRHSInsMdSpi_impl* m_pSpi;
        private IntPtr m_pVtable;
        private Delegate[] m_Callbacks;

        /// <summary>
        /// Creates the native API of the named source, writing its flow files under pszFlowPath.
        /// </summary>
        public unsafe CCLRHSInsMdApi(string pszLibName, string pszFlowPath, bool bSaveLog)
        {
            IntPtr lib = Marshal.StringToHGlobalAnsi(pszLibName ?? "");
            IntPtr flow = Marshal.StringToHGlobalAnsi(pszFlowPath ?? "");
            try
            {
                m_pApi = Module1.NewInsMdApi((sbyte*)lib, (sbyte*)flow, bSaveLog);
            }
            finally
            {
                Marshal.FreeHGlobal(lib);
                Marshal.FreeHGlobal(flow);
            }
        }

        private unsafe void* Function(Slot slot)
        {
            if (m_pApi == null)
            {
                throw new ObjectDisposedException(nameof(CCLRHSInsMdApi));
            }
            return NativeObject.Slot(m_pApi, (int)slot);
        }

        /// <summary>
        /// Releases the native API and the callback object; the API cannot be used afterwards.
        /// </summary>
        public unsafe void ReleaseApi()
        {
            if (m_pApi != null)
            {
                ((delegate* unmanaged[Thiscall]<CHSInsMdApi*, void>)Function(Slot.ReleaseApi))(m_pApi);
                m_pApi = null;
            }
            if (m_pSpi != null)
            {
                Module1.DeleteSpiImpl(m_pSpi, 0u);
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
                return ((delegate* unmanaged[Thiscall]<CHSInsMdApi*, void*, void*, int>)Function(Slot.Init))(m_pApi, (void*)config, pData);
            }
            finally
            {
                Marshal.FreeHGlobal(config);
            }
        }

        public unsafe int RegisterFront(string pszFrontAddress)
        {
            IntPtr front = Marshal.StringToHGlobalAnsi(pszFrontAddress ?? "");
            try
            {
                return ((delegate* unmanaged[Thiscall]<CHSInsMdApi*, sbyte*, int>)Function(Slot.RegisterFront))(m_pApi, (sbyte*)front);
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
                return ((delegate* unmanaged[Thiscall]<CHSInsMdApi*, sbyte*, sbyte*, int>)Function(Slot.RegisterFensServer))(m_pApi, (sbyte*)fens, (sbyte*)account);
            }
            finally
            {
                Marshal.FreeHGlobal(fens);
                Marshal.FreeHGlobal(account);
            }
        }

        /// <summary>
        /// Builds the native callback object for pSpi (a virtual table of thunks into Module1's
        /// Impl callbacks, then the handle of pSpi) and registers it with the native API.
        /// </summary>
        public unsafe void RegisterSpi(CCLRHSInsMdSpi pSpi)
        {
            m_Callbacks = new Delegate[]
            {
                new Connected(c => Module1.ImplOnFrontConnected(c)),
                new Disconnected((c, r) => Module1.ImplOnFrontDisconnected(c, r)),
                new Reply((c, f, i, n, l) => Module1.ImplOnRspOperLogin(c, (CHSInsRspOperLoginField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => Module1.ImplOnRspOperLogout(c, (CHSInsRspOperLogoutField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => Module1.ImplOnRspQryAccount(c, (CHSInsRspQryAccountField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => Module1.ImplOnRspQryInstrument(c, (CHSInsRspQryInstrumentField*)f, i, n, l)),
                new Reply((c, f, i, n, l) => Module1.ImplOnRspQryDepthMarketData(c, (CHSInsDepthMarketDataField*)f, i, n, l)),
                new InfoReply((c, i, n, l) => Module1.ImplOnRspDepthMarketDataSubscribe(c, i, n, l)),
                new InfoReply((c, i, n, l) => Module1.ImplOnRspDepthMarketDataCancel(c, i, n, l)),
                new Push((c, d) => Module1.ImplOnRtnDepthMarketData(c, d)),
            };
            m_pVtable = Marshal.AllocHGlobal(IntPtr.Size * m_Callbacks.Length);
            for (int i = 0; i < m_Callbacks.Length; i++)
            {
                ((IntPtr*)m_pVtable)[i] = Marshal.GetFunctionPointerForDelegate(m_Callbacks[i]);
            }
            m_pSpi = (CCLRHSInsMdSpi_impl*)Marshal.AllocHGlobal(sizeof(CCLRHSInsMdSpi_impl));
            *(IntPtr*)m_pSpi = m_pVtable;
            Module1.AllocSpiRoot((GcRootSpi*)((nint*)m_pSpi + 1));
            Module1.SetSpiTarget((GcRootSpi*)((nint*)m_pSpi + 1), pSpi);
            ((delegate* unmanaged[Thiscall]<CHSInsMdApi*, CCLRHSInsMdSpi_impl*, void>)Function(Slot.RegisterSpi))(m_pApi, m_pSpi);
        }

        public unsafe string GetApiErrorMsg(int nErrorCode)
        {
            sbyte* text = ((delegate* unmanaged[Thiscall]<CHSInsMdApi*, int, sbyte*>)Function(Slot.GetApiErrorMsg))(m_pApi, nErrorCode);
            return CCLRTools.PtrCharToString(text);
        }

        public unsafe int ReqOperLogin(TALBERIAInsReqOperLoginField pReqOperLogin, int nRequestID)
        {
            IntPtr login = NativeRecord.Alloc(typeof(TALBERIAInsReqOperLoginField), pReqOperLogin);
            try
            {
                return ((delegate* unmanaged[Thiscall]<CHSInsMdApi*, void*, int, int>)Function(Slot.ReqOperLogin))(m_pApi, (void*)login, nRequestID);
            }
            finally
            {
                Marshal.FreeHGlobal(login);
            }
        }

        public int ReqDepthMarketDataSubscribe(TALBERIAInsReqDepthMarketDataField[] pReqDepthMarketDataSubscribe, int nCount, int nRequestID)
        {
            return RequestDepthMarketData(Slot.ReqDepthMarketDataSubscribe, pReqDepthMarketDataSubscribe, nCount, nRequestID);
        }

        public int ReqDepthMarketDataCancel(TALBERIAInsReqDepthMarketDataField[] pReqDepthMarketDataCancel, int nCount, int nRequestID)
        {
            return RequestDepthMarketData(Slot.ReqDepthMarketDataCancel, pReqDepthMarketDataCancel, nCount, nRequestID);
        }

        /// <summary>
        /// Sends the first nCount records as one native array.
        /// </summary>
        private unsafe int RequestDepthMarketData(Slot slot, TALBERIAInsReqDepthMarketDataField[] records, int nCount, int nRequestID)
        {
            int count = Math.Max(0, Math.Min(nCount, records.Length));
            object[] items = new object[count];
            Array.Copy(records, items, count);
            IntPtr block = NativeRecord.Alloc(typeof(TALBERIAInsReqDepthMarketDataField), items);
            try
            {
                return ((delegate* unmanaged[Thiscall]<CHSInsMdApi*, void*, int, int, int>)Function(slot))(m_pApi, (void*)block, count, nRequestID);
            }
            finally
            {
                Marshal.FreeHGlobal(block);
            }
        }

        public void Dispose()
        {
            ReleaseApi();
            GC.SuppressFinalize(this);
        }
    }
}
