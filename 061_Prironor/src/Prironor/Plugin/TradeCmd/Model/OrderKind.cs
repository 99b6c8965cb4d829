/*
 * Enumerates two kinds of order: common and strategy. Common is zero, so it is the default value.
 */
namespace Prironor.Plugin.TradeCmd.Model;

public enum OrderKind
{
    Common,
    Strategy
}
