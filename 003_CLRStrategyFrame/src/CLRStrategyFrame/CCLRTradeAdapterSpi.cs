/*
 * Wraps a native trade SPI pointer in a managed disposable object that exposes connect, disconnect
 * and market-snapshot callbacks. Explicit disposal goes through Dispose(true), which is the only
 * path that reaches ReleaseSpi.
 */
using System;
using System.Runtime.InteropServices;

namespace CLRStrategyFrame
{
    public class CCLRTradeAdapterSpi : IDisposable
    {
        private unsafe CTradeAdapterSpi* m_TradeSpi;
        public unsafe CCLRTradeAdapterSpi(CTradeAdapterSpi* pSpi)
	    {
            m_TradeSpi = pSpi;
        }

        private void ReleaseSpi()
        {
        }
         public void OnUserConnected(int nSessionID)
        {

        }
         public void OnUserDisConnected(int nSessionID)
        {
        }

         public void OnRspQryMarketData(TALBERIAMarketSnapshot pMarketSnapshot)
        {
        }

         protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // ReleaseSpi runs only on explicit disposal; a call with disposing false skips it.
            if (disposing)
            {
                ReleaseSpi();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because cleanup has already run.
            GC.SuppressFinalize(this);
        }
        
    }
}
