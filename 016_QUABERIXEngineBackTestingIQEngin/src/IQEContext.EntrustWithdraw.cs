/*
 * Turns a Python withdrawal callback into a cancel request. Under the GIL it copies fields of a
 * nested Python entrust object into a new Order and caches that object by order id. It then passes
 * the Order to the trade handler's CancelOrder. If any read fails, an ErrorMessage is queued and
 * no cancel is sent.
 */
using Python.Runtime;
using System;


namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public partial class IQEContext : IDisposable
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnEntrustWithdraw(PyObject message)
        {

            Order order = new Order();
            // Every PyObject access stays inside the GIL block, and CancelOrder runs after the GIL
            // is released.
            using (Py.GIL())
            {
                try
                {
                    // A missing "msg" key or nested key throws here and is handled by the catch
                    // below.
                    dynamic msg = message["msg"]["回溯用到的用户名"];
                    // OrderId and EntrustNo both take EntrustNo, so the cache key is the entrust
                    // number.
                    order.OrderId = msg.EntrustNo;
                    order.EntrustNo = msg.EntrustNo;
                    // CreateTime is formatted in Python to whole seconds and then parsed, so
                    // sub-second precision is lost.
                    order.TradingDatetime = DateTime.Parse(msg.CreateTime.strftime("%Y-%m-%d %H:%M:%S").ToString());
                    order.CalendarDatetime = DateTime.Parse(msg.CreateTime.strftime("%Y-%m-%d %H:%M:%S").ToString());
                    order.Amount = msg.EntrustAmount;
                    order.Asset = new Asset();
                    order.Asset.Symbol = msg.Asset.Symbol;
                    order.Asset.Name = msg.Asset.Name;
                    order.Asset.Exchange = msg.Asset.Exchange;
                    order.Asset.Type = msg.Asset.Type;
                    // Enum-like fields are stored as the string of their Name attribute.
                    order.EntrustDirection = msg.EntrustDirection.Name.ToString();
                    order.FuturesDirection = msg.FuturesDirection.Name.ToString();
                    order.Message = msg.Message;
                    order.FilledAmount = msg.FilledAmount;
                    order.Status = msg.Status.Name.ToString();
                    order.FrozenPrice = msg.FrozenPrice;
                    order.Type = msg.Type.Name.ToString();
                    order.AvgPrice = msg.Price;
                    order.TransactionCost = msg.Commission;
                    order.HedgeType = msg.HedgeType.Name.ToString();
                    order.OrderProperty = msg.IsMaker.Name.ToString();
                    // An existing entry is overwritten, so repeated callbacks for one order keep
                    // the latest Python object.
                    if (_PyInstances.ContainsKey(order.OrderId))
                    {
                        _PyInstances[order.OrderId] = msg;
                    }
                    else
                    {
                        _PyInstances.Add(order.OrderId, msg);
                    }
                }
                catch (Exception ex)
                {
                    // Returning here keeps a partly filled Order from reaching CancelOrder.
                    _IQEMsgQueue.Enqueue((IMessage)new ErrorMessage(DateTime.Now, string.Format("relState.回调数据： {0}，错误： {1}", message.ToString(), ex), ex.StackTrace));
                    return;
                }
            }
            _TradeHandler.CancelOrder(order);

        }
    }
}
