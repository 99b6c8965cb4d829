/*
 * Keeps a raw pointer to a native market-data SPI object inside a managed object that uses the
 * standard dispose pattern, where the public Dispose forwards to an overridable Dispose(bool).
 */
using System;
using System.Runtime.InteropServices;

namespace CLRStrategyFrame
{
    public class CCLRMdAdapterSpi : IDisposable
    {
        private unsafe CMdAdapterSpi* m_MdSpi;

        public unsafe CCLRMdAdapterSpi(CMdAdapterSpi* pSpi)
	    {
            m_MdSpi = pSpi;
        }

        private void ReleaseSpi()
        {
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization stops the garbage collector from running cleanup a second
            // time after explicit disposal.
            GC.SuppressFinalize(this);
        }
    }
}
