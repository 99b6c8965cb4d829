using System;
using System.Runtime.InteropServices;

namespace CMDBridge
{
  /// <summary>
  /// Managed wrapper over a native trade callback object; the callback methods are empty here and
  /// a command frame that runs in managed code overrides them.
  /// </summary>
  public class CCLRTradeAdapterSpi : IDisposable
  {
    private unsafe l.RS* spi;

    public unsafe CCLRTradeAdapterSpi(l.RS* pSpi)
    {
      this.spi = pSpi;
    }

    private void Release()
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

    public virtual void OnRspOrderInsert(TALBERIAEntrustAns pEntrustAns, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    public void OnRspOrderAction(TALBERIAWithdrawAns pWithdrawAns, TALBERIAAnsInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
    }

    public virtual void OnRtnOrder(TALBERIAEntrustRsp pEntrustRsp)
    {
    }

    public virtual void OnRtnTrade(TALBERIAFillRsp pFillRsp)
    {
    }

    /// <summary>
    /// Release runs only on explicit disposal, not from a finalizer.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        this.Release();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
