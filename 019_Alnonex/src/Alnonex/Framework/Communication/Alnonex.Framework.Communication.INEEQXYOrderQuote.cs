/*
 * A read-only order list with AnsType, OrderCount and an unsigned Timestamp. Orders are read by
 * index through GetXYOrderInfo.
 */
namespace Alnonex.Framework.Communication
{
    public interface INEEQXYOrderQuote
    {
        NEEQXYOrder GetXYOrderInfo(int index);

        int AnsType { get; }

        int OrderCount { get; }

        uint Timestamp { get; }
    }
}
