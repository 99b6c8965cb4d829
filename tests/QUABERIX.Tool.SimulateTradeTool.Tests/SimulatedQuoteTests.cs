using System;
using System.Collections.Concurrent;
using System.IO;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using Xunit;

namespace QUABERIX.Tool.SimulateTradeTool.Tests
{
    public class SimulatedQuoteTests
    {
        // QuaberixContext.QuoteAdapter (a QuoteAdapter) holds WPF fields, so the test makes the adapter itself and
        // pushes as the window does: PushSnapshot found on the adapter's type, the adapter passed as sender.
        private static void Push(IQuoteAdapter adapter, QuoteSnapshot snapshot)
        {
            adapter.GetType().GetMethod("PushSnapshot").Invoke(adapter, new object[] { adapter, snapshot });
        }

        // The built-in quote source answers every function, subscribing (Zq1.HK) and the clone setting (2168) included.
        private static string WriteConfig()
        {
            string path = Path.Combine(Path.GetTempPath(), "quaberix-" + Guid.NewGuid().ToString("N") + ".xml");
            string assembly = typeof(VirtualQuoteBase).Assembly.Location;
            File.WriteAllText(path,
                "<AdapterConfig><QuoteAdapters>" +
                $"<Adapter id=\"virtual\" assembly=\"{assembly}\" className=\"QUABERIX.Adapter.Quote.VirtualQuoteBase\" />" +
                "</QuoteAdapters><GlobalSettings><Routers>" +
                "<Router func=\"*\" adapterId=\"virtual\" /><Router func=\"Zq1.HK\" adapterId=\"virtual\" /><Router func=\"2168\" adapterId=\"virtual\" />" +
                "</Routers></GlobalSettings></AdapterConfig>");
            return path;
        }

        [Fact]
        public void APushedQuoteReachesTheSubscribersOfItsProduct()
        {
            IQuoteAdapter adapter = new QUABERIX.Adapter.Quote.QuoteAdapter();
            string config = WriteConfig();
            adapter.Init(config);
            File.Delete(config);
            var board = new Board();
            adapter.OnPublished += board.OnQuote;
            adapter.Subscribe(new QuoteCode("600000", "XSHG.ESA.M"), board);

            Push(adapter, new QuoteSnapshot { ProdCode = "000001", MarketCode = "XSHE.ESA.M", LastPrice = 9m });
            Push(adapter, new QuoteSnapshot { ProdCode = "600000", MarketCode = "XSHG.ESA.M", LastPrice = 10.5m, TradeStatus = TradeStatus.AllotLow });

            Assert.True(board.Received.TryTake(out QuoteSnapshot got, 5000));
            Assert.Equal("600000", got.ProdCode);
            Assert.Equal(10.5m, got.LastPrice);
            Assert.Equal(TradeStatus.AllotLow, got.TradeStatus);
            Assert.False(board.Received.TryTake(out got, 200));
        }

        private class Board
        {
            public readonly BlockingCollection<QuoteSnapshot> Received = new BlockingCollection<QuoteSnapshot>();

            public void OnQuote(object sender, QuoteSnapshot snapshot)
            {
                Received.Add(snapshot);
            }
        }
    }
}
