// Stands in for the H5 quote API's .NET wrapper (h5apiCharp): the callbacks it calls.
namespace h5apiCharp
{
    /// <summary>
    /// Called when data of a security arrives: the request or subscription id, the security,
    /// and the field (function) numbers that changed.
    /// </summary>
    public unsafe delegate int H5_RECV_FUNCTIONDelegate(int functionId, CH5IStockInfo stockInfo, int count, int* fields, int userData);

    /// <summary>
    /// Called when a market of a connection changes status (the status values of the API's market
    /// status list: -1 failed, 1 connecting, 2 connected, 4 initializing, 6 initialized).
    /// </summary>
    public delegate int H5_MARKET_EVENTDelegate(int marketType, int connectId, int status);

    /// <summary>
    /// Called with the licence state (0 failed, 1 valid, 2 about to expire, 3 expired), the expiry
    /// date as yyyyMMdd and a text for the user.
    /// </summary>
    public delegate int H5_EXPIRE_EVENTDelegate(int status, uint expireDate, string tip);
}
