/*
 * Adds no members; instances carry only what RspQryOrder defines.
 */
using Prironor.DataModel.Rsponse;

namespace Prironor.DataModel.TradeCmd
{
    public class CmdLegEntrustInfo : RspQryOrder
    {
    }
}
