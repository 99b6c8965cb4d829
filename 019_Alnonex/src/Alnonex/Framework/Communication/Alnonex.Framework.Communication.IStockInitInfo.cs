/*
 * Read-only fields of a stock: code, name, previous price, code type, market type and status.
 */
namespace Alnonex.Framework.Communication
{
    public interface IStockInitInfo
    {
        string StockCode { get; }
        string StockName { get; }
        decimal PrevPrice { get; }

        int CodeType { get; }

        int MarketType { get; }
        int StockStatus { get; }
    }
}
