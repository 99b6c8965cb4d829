using System;
using System.Threading;
using H5QuoteServer;
using Prironor.Api.H5Link;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Xunit;

namespace Prironor.Api.H5Link.Tests
{
    /// <summary>CH5Link against the quote server stand-in on 127.0.0.1 (a free port).</summary>
    public class CH5LinkTests : IDisposable
    {
        private readonly QuoteServer server = new QuoteServer { PushInterval = 20 };
        private readonly CH5Link link;

        public CH5LinkTests()
        {
            server.Listen("127.0.0.1", 0);
            var connected = new ManualResetEventSlim();
            CH5Link.ErrorCallBack = () => connected.Set();
            link = new CH5Link("test-app", "test-secret", new ServerConfig { IP = "127.0.0.1:" + server.Port });
            Assert.True(connected.Wait(10000), "no logon to the quote server");
        }

        public void Dispose()
        {
            link.Dispose();
            server.Dispose();
        }

        private static T Wait<T>(Action<Action<T, bool>> request) where T : class
        {
            T answer = null;
            var done = new ManualResetEventSlim();
            request((rsp, end) => { answer = rsp; done.Set(); });
            Assert.True(done.Wait(10000), "no answer");
            return answer;
        }

        private static Req3001 SnapshotRequest(string code, string type)
        {
            var req = new Req3001();
            req.prod_grp.Add(new Req3001_1 { prod_code = code, hq_type_code = type });
            return req;
        }

        [Fact]
        public void Request3001_answers_the_current_snapshot()
        {
            Rsp3001 rsp = Wait<Rsp3001>(cb => link.Request3001(SnapshotRequest("600010", "XSHG.ESA.M"), cb));

            Rsp3001_1 snap = Assert.Single(rsp.prod_grp);
            Assert.Equal("600010", snap.prod_code);
            Assert.Equal(12350, snap.last_px);
            Assert.Equal(12230, snap.preclose_px);
        }

        [Fact]
        public void Request3001_of_an_unknown_code_answers_no_snapshot()
        {
            Rsp3001 rsp = Wait<Rsp3001>(cb => link.Request3001(SnapshotRequest("999999", "XSHG.ESA.M"), cb));

            Assert.Empty(rsp.prod_grp);
        }

        [Fact]
        public void Request4001_pushes_the_later_snapshots()
        {
            var pushed = new ManualResetEventSlim();
            var prices = new System.Collections.Concurrent.ConcurrentQueue<long>();
            var req = new Req4001 { sub_type = 1 };
            req.prod_grp.Add(new Req4001_1 { prod_code = "000020", hq_type_code = "XSHE.ESA.M" });

            link.Request4001(req, null, (rsp, end) => { prices.Enqueue(rsp.prod_grp[0].last_px); pushed.Set(); });

            Assert.True(pushed.Wait(10000), "nothing pushed");
            long first;
            Assert.True(prices.TryPeek(out first));
            Assert.Equal(8720, first);
        }

        [Fact]
        public void Dispose_ends_the_connection_so_no_later_push_arrives()
        {
            server.PushInterval = 300;
            int pushes = 0;
            var pushed = new ManualResetEventSlim();
            var req = new Req4001 { sub_type = 1 };
            req.prod_grp.Add(new Req4001_1 { prod_code = "000020", hq_type_code = "XSHE.ESA.M" });
            link.Request4001(req, null, (rsp, end) => { Interlocked.Increment(ref pushes); pushed.Set(); });
            Assert.True(pushed.Wait(10000), "nothing pushed");

            link.Dispose();
            Thread.Sleep(1000);

            Assert.Equal(1, Volatile.Read(ref pushes));
        }

        [Fact]
        public void Request6003_answers_day_candles_of_the_range()
        {
            var req = new Req6003 { prod_code = "600010", hq_type_code = "XSHG.ESA.M", candle_period = 6, start_date = 20240105, end_date = 20240108 };

            Rsp6003 rsp = Wait<Rsp6003>(cb => link.Request6003(req, cb));

            Assert.Equal(new uint[] { 20240105, 20240108 }, rsp.candle_grp.ConvertAll(c => c.date).ToArray());
            Assert.Equal(11810, rsp.candle_grp[0].open_px);
        }
    }
}
