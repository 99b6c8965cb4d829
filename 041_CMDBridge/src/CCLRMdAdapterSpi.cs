using System;
using System.Runtime.InteropServices;

namespace CMDBridge
{
  /// <summary>
  /// Managed wrapper over a native market data callback object; it stores the pointer it is given.
  /// </summary>
  public class CCLRMdAdapterSpi : IDisposable
  {
    private unsafe l.RG* spi;

    public unsafe CCLRMdAdapterSpi(l.RG* pSpi)
    {
      this.spi = pSpi;
    }

    /// <summary>
    /// Market data callbacks; like those of CCLRTradeAdapterSpi they are empty, and a managed
    /// command frame overrides the market data one.
    /// </summary>
    public void OnCmdMdConnected()
    {
    }

    public void OnCmdMdDisConnected()
    {
    }

    public virtual void OnRtnMarketData(TALBERIAMarketSnapshot pMarketSnapshot)
    {
    }

    public void OnRtnInstrumentStatus(TALBERIAInstrumentStatusField pInstrumentStatus)
    {
    }

    public void OnRtnTradingAccountRisk(TALBERIARtnTradingAccountRiskField pTradingAccountRisk)
    {
    }

    /// <summary>
    /// Nothing to release, because the pointer is only borrowed.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
