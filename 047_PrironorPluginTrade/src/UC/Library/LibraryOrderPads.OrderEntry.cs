using Prironor.Plugin.Trade.UCOptionView;
using Prironor.Plugin.Trade.UCSecuView;

namespace Prironor.Plugin.Trade.UC.Library
{
    /// <summary>
    /// 深圳股票交易: the securities order pad.
    /// </summary>
    public class UCSZStockOrder : OrderInsertSecu
    {
    }

    /// <summary>
    /// 上海股票交易: the securities order pad.
    /// </summary>
    public class UCSHStockOrder : OrderInsertSecu
    {
    }

    /// <summary>
    /// 基金/股票交易: the securities order pad.
    /// </summary>
    public class UCFundOrder : OrderInsertSecu
    {
    }

    /// <summary>
    /// 期权交易: the option order pad.
    /// </summary>
    public class UCOptOrder : OrderInsertOption
    {
    }
}
