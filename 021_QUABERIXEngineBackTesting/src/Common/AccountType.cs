/*
 * Kind of trading account: stock, futures or options.
 */
namespace QUABERIX.Engine.BackTesting.Common
{
    public enum AccountType
    {
        STOCK,
        FUTURE,
        OPTION
    }
}
