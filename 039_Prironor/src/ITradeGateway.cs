/*
 * Contract for a trade gateway that places, sends, modifies, cancels and updates orders and runs
 * status, order, position, account and history queries. Every member returns an int, and all but
 * the trading-time setter carry a request id supplied by the caller.
 */
using Prironor.Business.Cmd.Services.Interface;
using Prironor.DataModel.TradeCmd;
using System.Collections.Generic;

internal interface ITradeGateway
{
    int QueryStatus(int requestId);

    int PlaceOrder(string account, TradeCmdParam param, bool flag, int requestId);

    int SendTradeCommand(string account, string command, TradeCmdParam param, int requestId);

    int ModifyLegOrder(string account, ModifyCmdLegOrder legOrder, int requestId);

    int CancelOrder(string account, string orderId, int requestId);

    int QueryOrders(string account, string filter, int requestId);

    int QueryPositions(string account, string filter, int requestId);

    int QueryAccount(string account, string filter, int requestId);

    int QueryHistory(string account, string filter, int requestId);

    int UpdateOrder(string account, string orderId, string value, int requestId);

    /// <summary>
    /// Unlike every other member, takes neither an account nor a request id, and receives the whole
    /// list of trading times in one call.
    /// </summary>
    int SetTradingTimes(List<CSSTSetTradingTime> tradingTimes);
}
