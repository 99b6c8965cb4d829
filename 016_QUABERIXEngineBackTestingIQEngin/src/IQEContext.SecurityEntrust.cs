/*
 * Converts a Python security-entrust message into an Order while holding the Python GIL, stores
 * the Python order object by order id, and then passes the Order to the trade handler. If reading
 * any field fails, an error message is queued instead and no order is submitted.
 */
using Newtonsoft.Json;
using Python.Runtime;
using System;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public partial class IQEContext : IDisposable
    {
        /// <summary>
        /// 兼容IQS QE接口注册委托
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnSecurityEntrust(PyObject message)
        {
            Order order = new Order();
            // Every read of the dynamic Python object must happen while the GIL is held; the
            // submit at the end runs after the GIL is released.
            using (Py.GIL())
            {
                try
                {
                    dynamic order_dict = message["xpxluKKAy"]["osDDnFVvR"];
                    order.OrderId = order_dict.orderid;
                    order.EntrustNo = order_dict.entrustno;
                    // Formatting to whole seconds before parsing drops fractional seconds, so
                    // 09:30:15.500 becomes 09:30:15.
                    order.TradingDatetime = DateTime.Parse(order_dict.tradingdateTime.strftime("%Y-%m-%d %H:%M:%S").ToString());
                    order.CalendarDatetime = DateTime.Parse(order_dict.calendardateTime.strftime("%Y-%m-%d %H:%M:%S").ToString());
                    order.Amount = order_dict.amount;
                    { //add asset sub-message
                        order.Asset = new Asset();
                        order.Asset.Symbol = order_dict.asset.symbol;
                        order.Asset.Name = order_dict.asset.name;
                        order.Asset.Exchange = order_dict.asset.exchange;
                        order.Asset.Type = order_dict.asset.type;
                    }
                    // The name attribute turns each Python enum member into its member name as a
                    // string.
                    order.EntrustDirection = order_dict.entrustDirection.name.ToString();
                    order.FuturesDirection = order_dict.futuresDirection.name.ToString();
                    order.Message = order_dict.message;
                    order.FilledAmount = order_dict.filledAmount;
                    order.Status = order_dict.status.name.ToString();
                    order.FrozenPrice = order_dict.frozenPrice;
                    order.Type = order_dict.type.name.ToString();
                    order.AvgPrice = order_dict.avgPrice;
                    order.TransactionCost = order_dict.transactionCost;
                    order.HedgeType = order_dict.hedgeType.name.ToString();
                    order.OrderProperty = order_dict.orderProperty.name.ToString();
                    // A repeated order id replaces the earlier Python object, so the latest one is
                    // kept.
                    if (_PyInstances.ContainsKey(order.OrderId))
                    {
                        _PyInstances[order.OrderId] = order_dict;
                    }
                    else
                    {
                        _PyInstances.Add(order.OrderId, order_dict);
                    }

                }
                catch (Exception ex)
                {
                    _IQEMsgQueue.Enqueue(new ErrorMessage(DateTime.Now, $"On security entrust failed {message.ToString()} {ex}", ex.StackTrace));
                    // Returning here skips SubmitOrder, so a partly filled Order never reaches the
                    // trade engine.
                    return;
                }
                finally
                {
                    // Runs on both the success and the failure path, so the message is released
                    // before the GIL is dropped.
                    message.Dispose();
                }
            }
            //send to TradeEngine
            _TradeHandler.SubmitOrder(order);
        }
    }
}
