/*
 * Lists market categories; AShareStock is zero, so it is the default value.
 */
namespace QUABERIX.Engine.BackTesting.Fly
{
    public enum MarketIdentify
    {
        AShareFund = 1,
        AShareIndex = 2,
        AShareStock = 0,
        Future = 3
    }
}
