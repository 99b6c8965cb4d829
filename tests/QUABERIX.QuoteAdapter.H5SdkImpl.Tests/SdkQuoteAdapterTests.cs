using System;
using System.IO;
using System.Linq;
using System.Threading;
using Alnonex.H5.SDK;
using QuoteServer = H5QuoteServer.QuoteServer;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using QUABERIX.QuoteAdapter.QuoteCommon;
using Xunit;

namespace QUABERIX.QuoteAdapter.H5SdkImpl.Tests
{
    /// <summary>The quote server stand-in on 127.0.0.1 and SdkQuoteAdapter loaded from a quaberix.xml the way 029 loads its sources.</summary>
    public class QuoteSourceFixture : IDisposable
    {
        public QuoteServer Server { get; } = new QuoteServer { PushInterval = 20 };
        public IQuoteBase Adapter { get; }

        public QuoteSourceFixture()
        {
            Server.Listen("127.0.0.1", 0);
            Adapter = Connect(Server.Port);
        }

        /// <summary>A client's SdkQuoteAdapter on the quote server at the port.</summary>
        public static IQuoteBase Connect(int port)
        {
            var config = Config(port);
            IQuoteBase adapter = config.GetQuoteBase("*");
            adapter.CachedData = new QuoteData();
            adapter.Init(config.Config);
            adapter.Connect();
            return adapter;
        }

        /// <summary>The quote sources of a quaberix.xml naming the quote server at the port.</summary>
        public static ConfigManager Config(int port)
        {
            string file = Path.Combine(Path.GetTempPath(), "quaberix-h5sdk-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file,
                "<AdapterConfig><QuoteAdapters>" +
                "<Adapter id=\"h5sdk\" name=\"SdkQuoteAdapter\" assembly=\"QUABERIX.QuoteAdapter.H5SdkImpl.dll\" className=\"QUABERIX.QuoteAdapter.H5SdkImpl.SdkQuoteAdapter\">" +
                "<Servers><Server id=\"h5\" ip=\"127.0.0.1\" port=\"" + port + "\" serverName=\"H5\" clientKey=\"test-app\" clientSecret=\"test-secret\">" +
                "<Markets><Market mic=\"XSHG\" describe=\"SH\" /><Market mic=\"XSHE\" describe=\"SZ\" /></Markets></Server></Servers></Adapter>" +
                "</QuoteAdapters><GlobalSettings><Routers><Router func=\"*\" adapterId=\"h5sdk\" /></Routers></GlobalSettings></AdapterConfig>");
            var config = new ConfigManager(AdapterConfig.Load(file));
            File.Delete(file);
            return config;
        }

        public void Dispose()
        {
            Adapter.Dispose();
            Server.Dispose();
        }
    }

    public class SdkQuoteAdapterTests : IClassFixture<QuoteSourceFixture>
    {
        private readonly IQuoteBase adapter;
        private readonly QuoteSourceFixture fixture;

        public SdkQuoteAdapterTests(QuoteSourceFixture fixture)
        {
            adapter = fixture.Adapter;
            this.fixture = fixture;
        }

        [Fact]
        public void GetProductList_answers_the_code_table_of_a_board()
        {
            var products = adapter.GetProductList(new QuoteCode { MarketCode = "XSHG.ESA.M" });

            QuoteSnapshot product = Assert.Single(products);
            Assert.Equal("600010", product.ProdCode);
            Assert.Equal(12.23m, product.PreClose);
        }

        [Fact]
        public void GetSnapshot_answers_the_current_quote()
        {
            QuoteSnapshot snapshot = adapter.GetSnapshot("600010", "XSHG.ESA.M");

            Assert.Equal(12.35m, snapshot.LastPrice);
            Assert.Equal(12.23m, snapshot.PreClose);
        }

        [Fact]
        public void GetSnapshot_of_an_unknown_code_fails_with_the_server_error()
        {
            var error = Assert.Throws<QuoteAdapterException>(() => adapter.GetSnapshot("999999", "XSHG.ESA.M"));

            Assert.Equal(2, error.ErrorNo);
        }

        [Fact]
        public void GetSnapshot_with_a_callback_answers_an_unknown_code_too()
        {
            var answered = new ManualResetEventSlim();

            adapter.GetSnapshot("999999", "XSHG.ESA.M", null, snapshot => answered.Set());

            Assert.True(answered.Wait(10000), "the callback was not called");
        }

        [Fact]
        public void Init_after_an_init_that_failed_sets_the_adapter_up()
        {
            ConfigManager config = QuoteSourceFixture.Config(fixture.Server.Port);
            IQuoteBase second = config.GetQuoteBase("*");
            second.CachedData = new QuoteData();
            Assert.ThrowsAny<Exception>(() => second.Init(new AdapterConfig { QuoteAdapters = config.Config.QuoteAdapters }));

            second.Init(config.Config);
            second.Connect();

            Assert.Equal(12.35m, second.GetSnapshot("600010", "XSHG.ESA.M").LastPrice);
        }

        [Fact]
        public void Subscribe_publishes_the_later_quotes()
        {
            var closing = new ManualResetEventSlim();
            adapter.OnPublished += (sender, snap) =>
            {
                if (snap.ProdCode == "000020" && snap.TimeStamp == 20240109150000000)
                    closing.Set();
            };

            adapter.Subscribe("000020", "XSHE.ESA.M", this);

            Assert.True(closing.Wait(10000), "the closing quote was not published");
            QuoteSnapshot cached = adapter.CachedData.GetQuoteSnapshot("XSHE.ESA.M", "000020");
            Assert.Equal(8.82m, cached.LastPrice);
            Assert.Equal(8.72m, cached.LowPrice);
        }

        [Fact]
        public void Subscribe_of_a_second_client_publishes_the_day_a_first_client_already_played()
        {
            using (var server = new QuoteServer { PushInterval = 20 })
            {
                server.Listen("127.0.0.1", 0);
                IQuoteBase first = QuoteSourceFixture.Connect(server.Port);
                var played = new ManualResetEventSlim();
                first.OnPublished += (sender, snap) =>
                {
                    if (snap.ProdCode == "600010" && snap.TimeStamp == 20240109150000000)
                        played.Set();
                };
                first.Subscribe("600010", "XSHG.ESA.M", this);
                Assert.True(played.Wait(10000), "the first client was not given the day");

                IQuoteBase second = QuoteSourceFixture.Connect(server.Port);
                var pushed = new ManualResetEventSlim();
                second.OnPublished += (sender, snap) =>
                {
                    if (snap.ProdCode == "600010" && snap.TimeStamp < 20240109150000000)
                        pushed.Set();
                };
                second.Subscribe("600010", "XSHG.ESA.M", this);

                Assert.True(pushed.Wait(10000), "the second client was given none of the day's quotes");
            }
        }

        [Fact]
        public void Session_close_is_told_when_the_reconnect_fails()
        {
            IH5SdkAdapter sdk = H5SDK.CreateH5SdkAdapter();
            ISession session = sdk.CreateSession(sdk.CreateSessionOptions(), -1, -1, "test-app", "test-secret");
            var closed = new ManualResetEventSlim();
            session.OnCloseEvent += (s, reason) => closed.Set();

            ((h5sdkCSharp.CH5ISdkCallbackInterface)session).OnClose(null, -1);

            Assert.True(closed.Wait(10000), "the close was not told");
            session.Dispose();
        }

        [Fact]
        public void GetKLineByRange_answers_the_day_bars_of_the_range()
        {
            var bars = adapter.GetKLineByRange("600010", "XSHG.ESA.M", 20240105, 20240108, KLinePeriod.Day);

            Assert.Equal(new[] { new DateTime(2024, 1, 5), new DateTime(2024, 1, 8) }, bars.Select(b => b.DateTime));
            Assert.Equal(11.81m, bars[0].OpenPrice);
        }

        [Fact]
        public void ParseToCandle_scales_prices_and_volume_without_a_snapshot()
        {
            IRecord record = new HsCommMessage().GetBody();
            record.GetItem(20041).SetInt32(20240105);
            record.GetItem(10014).SetInt32(1030);
            record.GetItem(10018).SetInt64(11810);
            record.GetItem(10204).SetInt64(11905);
            record.GetItem(387).SetInt64(35500);

            KLineInfo candle = record.ParseToCandle(null);

            Assert.Equal(new DateTime(2024, 1, 5, 10, 30, 0), candle.DateTime);
            Assert.Equal(11.81m, candle.OpenPrice);
            Assert.Equal(11.91m, candle.ClosePrice);
            Assert.Equal(355, candle.Amount);
        }
    }
}
