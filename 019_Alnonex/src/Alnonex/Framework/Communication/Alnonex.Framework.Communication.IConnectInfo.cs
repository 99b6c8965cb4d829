/*
 * Describes one connection: its id, its current address id, and indexed markets and addresses,
 * each with a matching count getter.
 */
namespace Alnonex.Framework.Communication
{
    public interface IConnectInfo
    {
        int GetConnAddress(int iAddressID, SvrAddress svrAddress);
        int GetConnectID();
        int GetCurrentAddressID();
        int GetMarket(int index);
        int GetMarketCount();
        int GetAddressCount();
    }
}
