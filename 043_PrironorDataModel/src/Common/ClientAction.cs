/*
 * Kind of client-side change to orders, trades or holdings, numbered 0 to 2.
 */
namespace Prironor.DataModel.Common
{
  public enum ClientAction
  {
    OrderChange,
    TradeChange,
    HoldChange
  }
}
