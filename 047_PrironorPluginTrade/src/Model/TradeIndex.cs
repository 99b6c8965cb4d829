/*
 * Selects one of three trade modes, numbered 0 to 2; default is 0.
 */
namespace Prironor.Plugin.Trade.Model
{
    public enum TradeIndex
    {
        Normal = 0, //普通交易
        ThreeKeys = 1, //三键交易
        CombiOrder = 2, //组合单交易
    }
}
