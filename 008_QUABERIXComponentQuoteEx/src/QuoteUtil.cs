/*
 * Extension methods that add or remove a FrameworkElement as a quote subscriber for one stock and
 * market through the shared quote adapter. Each call returns at once and makes the adapter call on
 * a thread-pool task, so a subscribe and a later remove for the same element may finish in either
 * order.
 */
using System.Windows;
using System.Threading.Tasks;
using System.Threading;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QUABERIX.Adapter.Quote;
namespace QUABERIX.Component.QuoteEx
{
    public static class QuoteUtil
    {
        public static void UnSubscribeQuote(this FrameworkElement element, string stockCode, string marketCode)
        {
            // A null or empty code is ignored and no task is started.
            if (string.IsNullOrEmpty(stockCode) || string.IsNullOrEmpty(marketCode)) return;
            Task.Factory.StartNew(() => 
            {
                ((IQuoteBase)QuaberixContext.QuoteAdapter).Subscribe(stockCode, marketCode, element, SubscribeType.Remove);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        public static void SubscribeQuote(this FrameworkElement element, string stockCode, string marketCode)
        {
            if (string.IsNullOrEmpty(stockCode) || string.IsNullOrEmpty(marketCode)) return;
            Task.Factory.StartNew(() =>
            {
                ((IQuoteBase)QuaberixContext.QuoteAdapter).Subscribe(stockCode, marketCode, element, SubscribeType.SnapshotAB);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }
    }
}
