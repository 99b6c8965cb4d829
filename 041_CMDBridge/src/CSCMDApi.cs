/*
 * Holds pointers into native objects, taking the frame pointer from Module1.GetTradeCmdFrm at
 * construction while the other two stay null. Dispose() calls adr through Dispose(true) and then
 * suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace CMDBridge
{
  public partial class CSCMDApi : IDisposable
  {
    private unsafe l.RQ* tradeCmdFrame;
    private unsafe l.c9* nativeSpi;
    private unsafe l.cV* nativeHandler;
    private bool released;

    public unsafe CSCMDApi()
    {
      this.tradeCmdFrame = null;
      this.nativeSpi = null;
      this.nativeHandler = null;
      this.tradeCmdFrame = Module1.GetTradeCmdFrm();
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        this.adr();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
