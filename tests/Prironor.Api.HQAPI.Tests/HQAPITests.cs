using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Prironor.Api.HQAPI.Extend;
using Prironor.Api.HQAPI.Impl;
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

        [Fact]
        public void QuoteServicesStartTheSharedAdapterOneAfterAnother()
        {
            // The start's quote services (quote, history, external) share QuaberixContext's adapter.
            var adapter = new SharedAdapter();
            typeof(QUABERIX.Core.QuaberixContext).GetField("QuoteAdapterInstance", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, (QUABERIX.Adapter.Quote.IQuoteAdapter)adapter.GetTransparentProxy());
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<AdapterConfig><QuoteAdapters /></AdapterConfig>");
            var cfg = new ServerConfig();
            cfg.AddParams("QUABERIXPath", path);

            new QuoteApiQUABERIXImpl(cfg);
            new QuoteApiQUABERIXImpl(cfg);

            Assert.True(adapter.Connected.Wait(10000));
            File.Delete(path);
            Assert.Equal(1, adapter.MostAtOnce);
        }

        [Fact]
        public void CodesSubscribedAsAListGetTheirSnapshots()
        {
            // A manager of its own, so the shared one's subscriptions stay untouched.
            var mgr = (HQServiceMgr)Activator.CreateInstance(typeof(HQServiceMgr), true);
            var cfg = new ServerConfig();
            cfg.AddParams("SysType", ((char)SystemType.TDF).ToString());
            mgr.InitExtHqService(cfg);
            var received = new BlockingCollection<string>();
            mgr.OnRtnDepthMarketData += s => received.Add(s.Code);
            MethodInfo arrive = typeof(HQServiceMgr).GetMethod("OnRtnDepthMarketData2", BindingFlags.Instance | BindingFlags.NonPublic);

            mgr.ReqSubHq(BusiType.BusiUnknow, new List<RspQryHQSnapshot> { new RspQryHQSnapshot { Code = "600011", ExchangeType = "SH" } });
            arrive.Invoke(mgr, new object[] { new RspQryHQSnapshot { Code = "600011", ExchangeType = "SH" } });

            string code;
            Assert.True(received.TryTake(out code, 5000));
            Assert.Equal("600011", code);
        }

        /// <summary>QuaberixContext's adapter: counts the services between their Init and their Connect at once.</summary>
        private class SharedAdapter : RealProxy
        {
            private int starting;
            public int MostAtOnce;
            public readonly CountdownEvent Connected = new CountdownEvent(2);

            public SharedAdapter() : base(typeof(QUABERIX.Adapter.Quote.IQuoteAdapter)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "Init")
                {
                    lock (Connected)
                    {
                        MostAtOnce = Math.Max(MostAtOnce, ++starting);
                    }
                    Thread.Sleep(300);
                }
                else if (call.MethodName == "Connect")
                {
                    lock (Connected)
                    {
                        starting--;
                    }
                    Connected.Signal();
                }
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
