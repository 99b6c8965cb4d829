using System.Collections.Concurrent;
using System.Collections.Generic;
using Prironor.Api.HQAPI.Extend;
using Prironor.Api.HQAPI.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using QUABERIX.Common.Models;
using Xunit;

namespace Prironor.Api.HQAPI.Tests
{
    public class HQAPITests
    {
        [Fact]
        public void ACodeStaysSubscribedUntilItsLastUserReleasesIt()
        {
            var counter = new RefCounterMgr();
            Assert.True(counter.Increment("600000"));
            Assert.True(counter.Increment("600000"));

            Assert.False(counter.Decrement("600000"));
            Assert.True(counter.Decrement("600000"));
            // Releasing more often than subscribed, or a code never subscribed, reports it as ended.
            Assert.True(counter.Decrement("600000"));
            Assert.True(counter.Decrement("000001"));
            Assert.True(counter.Increment("600000"));
            Assert.True(counter.Decrement("600000"));
        }

        [Fact]
        public void UnfilteredSnapshotsPassAtOnceAndFilteredOnesThroughTheWorker()
        {
            var passed = new List<string>();
            var direct = new FilterQuoteWork(false, 3);
            direct.QuoteSnapshotEvent += s => passed.Add(s.Code);
            direct.AddQuoteSnapshot(new RspQryHQSnapshot { Code = "600000", ExchangeType = "SH" });
            Assert.Equal(new[] { "600000" }, passed);

            var queued = new BlockingCollection<string>();
            var filtered = new FilterQuoteWork(true, 3);
            filtered.QuoteSnapshotEvent += s => queued.Add(s.Code);
            filtered.AddQuoteSnapshot(new RspQryHQSnapshot { Code = "600000", ExchangeType = "SH" });
            filtered.AddQuoteSnapshot(new RspQryHQSnapshot { Code = "000001", ExchangeType = "SZ" });
            string first, second;
            Assert.True(queued.TryTake(out first, 5000));
            Assert.True(queued.TryTake(out second, 5000));
            Assert.Equal(new[] { "600000", "000001" }, new[] { first, second });
        }

        [Fact]
        public void AQuaberixSnapshotBecomesTheLocalRecordWithItsBook()
        {
            var snapshot = new QuoteSnapshot { ProdCode = "600010", MarketCode = "XSHG", Name = "华东示例", LastPrice = 12.35m, PreClose = 12.23m };
            snapshot.BidInfos = new List<BidOfferInfo> { new BidOfferInfo { No = 0, Price = 12.34m, Amount = 900 } };
            snapshot.OfferInfos = new List<BidOfferInfo> { new BidOfferInfo { No = 0, Price = 12.36m, Amount = 1800 } };

            RspQryHQSnapshot local = HqTool.ConvertFromQuoteShot(snapshot);

            Assert.Equal("600010", local.Code);
            Assert.Equal("SH", local.ExchangeType);
            Assert.Equal(12.35, local.LastPx, 2);
            Assert.Equal(12.34, local.BidGrd[0].EntrustPx, 2);
            Assert.Equal(1800u, local.OfferGrp[0].EntrustCount);
        }

        [Fact]
        public void SubscriptionsAreKeptForReplayUntilTheirLastCancelAndEmptyRequestsAreRefused()
        {
            // A QUABERIX quote server with no adapter file yet: requests are parked until it is ready.
            var cfg = new ServerConfig();
            cfg.AddParams("SysType", ((char)SystemType.TDF).ToString());
            HQServiceMgr mgr = HQServiceMgr.GetInstance();
            mgr.InitExtHqService(cfg);
            var api = mgr.GetQuoteApi(BusiType.BusiUnknow);

            mgr.ReqSubHq(BusiType.BusiUnknow, "SH", "600010");
            mgr.ReqSubHq(BusiType.BusiUnknow, "SH", "600010");
            Assert.Single(mgr.GetSubscribedContracted(api));

            mgr.ReqCancelHq(BusiType.BusiUnknow, "SH", "600010");
            Assert.Single(mgr.GetSubscribedContracted(api));
            mgr.ReqCancelHq(BusiType.BusiUnknow, "SH", "600010");
            Assert.Empty(mgr.GetSubscribedContracted(api));

            Assert.Equal(-1, mgr.QryCodeQuote(BusiType.BusiUnknow, "SH", "", s => { }));
        }
    }
}
