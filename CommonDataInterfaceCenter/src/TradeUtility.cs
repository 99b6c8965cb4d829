using System;
using System.Reflection;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Hands the screens the trade interfaces. The implementations live in the T2Interface
    /// assembly, which builds on this one; they are created from it on first use.
    /// </summary>
    public static class TradeUtility
    {
        private const string ImplementationAssembly = "T2Interface";

        private static readonly object sync = new object();

        private static ITradeInterface tradeInstance;

        private static IStockTradeInterface stockInstance;

        public static ITradeInterface getInstance()
        {
            lock (sync)
            {
                return tradeInstance ?? (tradeInstance = Create<ITradeInterface>("T2Interface.TradeInterImpl"));
            }
        }

        public static IStockTradeInterface getStockInstance()
        {
            lock (sync)
            {
                return stockInstance ?? (stockInstance = Create<IStockTradeInterface>("T2Interface.StockTradeInterImpl"));
            }
        }

        private static T Create<T>(string typeName)
        {
            Type type = Assembly.Load(ImplementationAssembly).GetType(typeName, true);
            return (T)Activator.CreateInstance(type);
        }
    }
}
