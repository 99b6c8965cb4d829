/*
 * Builds a pyQuant Trade Python object from a C# Trade, taking fill figures (price, amount, fees)
 * from the Trade and order fields from the Python order cached under the same OrderId. Returns
 * null when no such order is cached.
 */
using System;
using System.Runtime.CompilerServices;
using Python.Runtime;
using QUABERIX.Core;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public partial class IQEContext : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        PyObject GetPyTrade(Trade t)
        {
            // Without a cached order there is no source for symbol, side or account, so no Python
            // trade is built.
            if (!_PyInstances.ContainsKey(t.OrderId))
                return null;
            // 先引入对象
            dynamic order = _PyInstances[t.OrderId];
            dynamic pyenv = Py.Import("pyQuant");
            dynamic trade = pyenv.Trade();
            trade.OrderId = new PyString(t.OrderId);
            trade.TradeId = new PyString(t.TradeId);
            // These order-level fields come from the Python order object.
            trade.Unit = order.Unit;
            trade.Symbol = order.Symbol;
            trade.Price = new PyFloat(t.Price);
            trade.Amount = new PyFloat(t.Amount);
            trade.Quant = order.Quant;
            trade.Side = order.Side;
            trade.PositionEffect = order.PositionEffect;
            trade.Commission = new PyFloat(t.Commission);
            trade.Tax = new PyFloat(t.Tax);
            trade.CloseTodayAmount = new PyFloat(t.CloseTodayAmount);
            trade.FrozenPrice = new PyFloat(t.FrozenPrice);
            trade.AccId = order.AccId;

            return (PyObject)trade;
        }
    }
}
