using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Xunit;

namespace Prironor.Persistence.Database.SqlLite.Tests
{
    [Collection("LocalDb")]
    public class CombinationTests
    {
        private readonly string account = Guid.NewGuid().ToString("N");
        private readonly CallRecorder<IProtfTradDataService> data = new CallRecorder<IProtfTradDataService>();
        private readonly CombService combs = CombService.GetLinqToSqlInstance();

        public CombinationTests()
        {
            SqlService.GetInstance().OpenConn();
            combs.InitComb(data.Instance);
        }

        private CombInfo NewComb(string name)
        {
            CombInfo comb = new CombInfo { CombId = account, CombName = name, ProductAccount = "P1", IsBuyProiority = true, PriorityWay = '2', AutoDraw = false };
            comb.BuyDict.Add("IF2406", new CodeWeight { EntrustCode = "IF2406", Amount = 1, Weight = 1.5, ExchangeType = "F3" });
            comb.SaleDict.Add("IH2406", new CodeWeight { EntrustCode = "IH2406", Amount = 2 });
            return comb;
        }

        [Fact]
        public void ACombinationComesBackWithItsBuyAndSellLegs()
        {
            combs.AddComboArbitrage(account, NewComb("IF-IH"));

            CombInfo loaded = Assert.Single(combs.SelectComboArbitrage(account));
            Assert.Equal("IF-IH", loaded.CombName);
            Assert.True(loaded.IsBuyProiority);
            Assert.Equal('2', loaded.PriorityWay);
            Assert.False(loaded.AutoDraw);
            Assert.Equal(1.5, loaded.BuyDict["IF2406"].Weight);
            Assert.Equal(2, loaded.SaleDict["IH2406"].Amount);
            Assert.Equal(new object[] { account, loaded }, data.ArgsOf("SetCombToMonitorInfo").Single());
            Assert.Equal(new object[] { "P1", loaded }, data.ArgsOf("LoadLocalComboArbitrage").Single());
        }

        [Fact]
        public void AddingAStoredCombinationAgainReplacesItsSettingsAndBuyLegs()
        {
            combs.AddComboArbitrage(account, NewComb("IF-IH"));
            CombInfo changed = NewComb("IF-IC");
            changed.BuyDict.Clear();
            changed.BuyDict.Add("IF2409", new CodeWeight { EntrustCode = "IF2409", Amount = 3 });

            combs.AddComboArbitrage(account, changed);

            CombInfo loaded = Assert.Single(combs.SelectComboArbitrage(account));
            Assert.Equal("IF-IC", loaded.CombName);
            Assert.Equal(new[] { "IF2409" }, loaded.BuyDict.Keys.ToArray());
        }

        [Fact]
        public void ACombinationWithoutIdIsNotStored()
        {
            CombInfo comb = NewComb("IF-IH");
            comb.CombId = "";

            combs.AddComboArbitrage(account, comb);

            Assert.Empty(combs.SelectComboArbitrage(account));
        }

        [Fact]
        public void DeletingACombinationRemovesIt()
        {
            CombInfo comb = NewComb("IF-IH");
            combs.AddComboArbitrage(account, comb);

            combs.DeleteComboArbitrage(account, comb);

            Assert.Empty(combs.SelectComboArbitrage(account));
        }

        [Fact]
        public void ACombinationNumberKeepsEachContractOnceAndLoadsThemIntoTheDataService()
        {
            CombRelationService relations = new CombRelationService(data.Instance);
            relations.Updata(account, new List<string> { "IF2406", "IH2406" });
            relations.Updata(account, new List<string> { "IF2406", "IH2406" });

            Assert.Equal(new[] { "IF2406", "IH2406" }, relations.Select()[account]);
            Assert.Contains(data.ArgsOf("LoadLocalCombReation"), a => (string)a[0] == account && (string)a[1] == "IH2406");

            relations.Updata(account);
            Assert.False(relations.Select().ContainsKey(account));
        }

        [Fact]
        public void ACombinationCodeIsLoadedWithItsLeftAndRightLegs()
        {
            CallRecorder<ISqlCallback> callback = new CallRecorder<ISqlCallback>();
            CombCodeService.GetInstance().InitCombCode(callback.Instance);
            CombCodeService.GetInstance().Insert(account, new RspQryHQSnapshot { CombCodeId = "C1", CodeName = "IF跨期", CombTye = 'S' });
            CCLeftService.GetInstance().Insert(account, "C1", new ReqEntrustField { EntrustCode = "IF2406", ExchangeType = "F3", Hedge = '1' });
            CCLeftService.GetInstance().Insert(account, "C1", new ReqEntrustField { EntrustCode = "IF2409", ExchangeType = "F3", Hedge = '1' });
            CCRightService.GetInstance().Insert(account, "C1", new ReqEntrustField { EntrustCode = "IF2412", ExchangeType = "F3", Hedge = '3' });

            RspQryHQSnapshot loaded = Assert.Single(CombCodeService.GetInstance().Select(account));
            Assert.Equal("IF2406+IF2409_IF2412", loaded.Code);
            Assert.Equal("1+1_3", loaded.SpOrArb);
            Assert.Equal("F3+F3_F3", loaded.OriginalExchangeType);
            Assert.Equal('S', loaded.CombTye);
            Assert.Equal(new object[] { "Combinati", loaded, -1 }, callback.ArgsOf("SetMarket").Single());
        }

        [Fact]
        public void ACombinationCodeIsRenamed()
        {
            CombCodeService.GetInstance().InitCombCode(new CallRecorder<ISqlCallback>().Instance);
            CombCodeService.GetInstance().Insert(account, new RspQryHQSnapshot { CombCodeId = "C1", CodeName = "IF跨期", CombTye = 'S' });
            CCLeftService.GetInstance().Insert(account, "C1", new ReqEntrustField { EntrustCode = "IF2406", Hedge = '1' });
            CCRightService.GetInstance().Insert(account, "C1", new ReqEntrustField { EntrustCode = "IF2409", Hedge = '1' });

            CombCodeService.GetInstance().UpdateCombHq(account, new RspQryHQSnapshot { CombCodeId = "C1", CodeName = "IF近远", CombTye = 'S' });

            Assert.Equal("IF近远", CombCodeService.GetInstance().Select(account).Single().CodeName);
        }

        [Fact]
        public void SavingACombinationAgainReplacesItsSellLegsAndEveryLegKeepsItsSide()
        {
            CombInfo comb = new CombInfo { CombId = account, CombName = "IF-IH", ProductAccount = "P1" };
            comb.BuyDict.Add("IF2406", new CodeWeight { EntrustCode = "IF2406", Amount = 1, EntrustBs = '1' });
            comb.SaleDict.Add("IH2406", new CodeWeight { EntrustCode = "IH2406", Amount = 2, EntrustBs = '2' });
            combs.AddComboArbitrage(account, comb);
            comb.SaleDict["IH2406"].Amount = 4;

            combs.AddComboArbitrage(account, comb);

            CombInfo loaded = Assert.Single(combs.SelectComboArbitrage(account));
            Assert.Equal(4, loaded.SaleDict["IH2406"].Amount);
            Assert.Equal('1', loaded.BuyDict["IF2406"].EntrustBs);
            Assert.Equal('2', loaded.SaleDict["IH2406"].EntrustBs);
        }

        [Fact]
        public void ACombinationCodeWithoutRightLegsIsStillLoaded()
        {
            CombCodeService.GetInstance().InitCombCode(new CallRecorder<ISqlCallback>().Instance);
            CombCodeService.GetInstance().Insert(account, new RspQryHQSnapshot { CombCodeId = "C1", CodeName = "IF单腿", CombTye = 'S' });
            CCLeftService.GetInstance().Insert(account, "C1", new ReqEntrustField { EntrustCode = "IF2406", ExchangeType = "F3", Hedge = '1' });

            RspQryHQSnapshot loaded = Assert.Single(CombCodeService.GetInstance().Select(account));
            Assert.Equal("IF2406_", loaded.Code);
        }
    }
}
