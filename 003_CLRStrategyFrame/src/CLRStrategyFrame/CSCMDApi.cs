/*
 * Builds a managed command API around the native trade command frame, which it gets from Module1
 * at construction. The trade and market-data adapter pointers stay null, and explicit disposal
 * calls zv.
 */
using System;
using System.Runtime.InteropServices;

namespace CLRStrategyFrame
{
    public partial class CSCMDApi : IDisposable
    {
         
        private unsafe CTradeCmdFrm* m_pTradeCmdFrm;
        private unsafe CCLRTradeAdapterApi_impl* m_pCLRTradeAdpt;
        private unsafe CCLRMdAdapterApi_impl* m_pCLRMdAdpt;

        private bool m_bInit;
        public unsafe CSCMDApi() 
	    {
	    	// Every pointer starts as null, so each one has a defined value before the frame is
	    	// fetched.
	    	m_pTradeCmdFrm = null;
	    	m_pCLRTradeAdpt = null;
	    	m_pCLRMdAdpt = null;
	    	m_pTradeCmdFrm = Module1.GetTradeCmdFrm();
	    }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // zv is reached only through Dispose(true).
                zv();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
