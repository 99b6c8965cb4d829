/*
 * A disposable holder that exposes a list of IStockRealTimeInfo entries; it is produced by
 * IH5Adapter.CreatRealTimeEX.
 */
namespace Alnonex.Framework.Communication
{
    using System;
    using System.Collections.Generic;

    public interface IRealTimeEX : IDisposable
    {
        List<IStockRealTimeInfo> StockRealTimeInfoList { get; }
    }
}
