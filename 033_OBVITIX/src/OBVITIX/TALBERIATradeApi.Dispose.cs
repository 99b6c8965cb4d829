/*
 * Implements IDisposable for TALBERIATradeApi through the standard dispose pattern, calling
 * ReleaseResources, and declares the class's native context and block pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace OBVITIX
{
    public partial class TALBERIATradeApi : IDisposable
    {
        private unsafe NativeInterop.TradeContext* tradeContext;
        private unsafe NativeInterop.NativeBlock* nativeBlock;

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false this method does nothing.
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Tells the runtime not to finalize this object, since cleanup has already run.
            GC.SuppressFinalize(this);
        }
    }
}
