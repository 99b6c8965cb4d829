using System.Collections.Generic;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Interface;
using Prironor.Business.ExpCalc.Service;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb;
using Prironor.Plugin.CombHQ.ViewModel;
using Xunit;

namespace Prironor.Plugin.CombHQ.Tests
{
    public class CombQuoteTests
    {
        /// <summary>Keeps the combinations in memory instead of the local database.</summary>
        private class MemoryCombDao : IUserCombContractDao
        {
            public List<UserCombContractModel> Combs = new List<UserCombContractModel>();
            public List<UserCombContractModel> GetUserCombContractList() { return Combs; }
            public bool AddUserCombContract(UserCombContractModel userComb) { Combs.Add(userComb); return true; }
            public bool UpdateUserCombContract(UserCombContractModel userComb) { return true; }
            public bool DeleteUserCombContract(UserCombContractModel userComb) { return Combs.Remove(userComb); }
            public Dictionary<string, int> GetUserCombProductSort() { return new Dictionary<string, int>(); }
            public bool SetUserCombProductSort(Dictionary<string, int> sort) { return true; }
            public Dictionary<long, int> GetUserCombCodeSort() { return new Dictionary<long, int>(); }
            public bool SetUserCombCodeSort(Dictionary<long, int> sort) { return true; }
        }

        [Fact]
        public void ThePagesCombinationIsQuotedFromItsLegQuotes()
        {
            WpfTypes.Install();
            PublicDataService pds = PublicDataService.GetInstance();
            pds.InitPublicDataService(new MemoryCombDao());
            pds.SetMarket("F1", new RspQryHQSnapshot { Code = "cu2501", ExchangeType = "F1" });
            pds.SetMarket("F1", new RspQryHQSnapshot { Code = "cu2502", ExchangeType = "F1" });

            var comb = new UserCombContractModel { LocalID = 7, CombCode = "cu01-02", CombName = "cu spread", SpreadFormula = "return p1 - 2 * p2;" };
            comb.AddUserCombLeg(new UserCombLegModel { SequenceID = 1, Contract = "cu2501", ExchangeType = "F1", Direction = '1', BaseSize = 1 });
            comb.AddUserCombLeg(new UserCombLegModel { SequenceID = 2, Contract = "cu2502", ExchangeType = "F1", Direction = '2', BaseSize = 2 });
            Assert.True(pds.AddUserCombContract(comb, true));

            // The board shows the page's saved combinations.
            var page = new UserCombPageModel { PageName = "Page1" };
            page.UserCustomHqInfos.Add(new SelfHqInfo { LocalID = 7 });
            var board = new CombHQViewModel { CurrentUserCombPage = page };
            RspQryHQSnapshot row = Assert.Single(board.SelectedCombHQList);
            Assert.Equal("cu01-02", row.Code);

            // Subscribing the row has the combination priced whenever one of its legs is quoted.
            var quotes = new List<RspQryHQSnapshot>();
            CMDExpCalcService.GetInstance().OnRtnDepthMarketDataNotify += q => quotes.Add(q);
            pds.ReqSubUserCombContract(row);
            pds.SetLastHQ(new RspQryHQSnapshot { Code = "cu2501", ExchangeType = "F1", LastPx = 70100, BuyPx = 70090, BuyAmount = 12, SalePx = 70110, SaleAmount = 9 }, true);
            pds.SetLastHQ(new RspQryHQSnapshot { Code = "cu2502", ExchangeType = "F1", LastPx = 35020, BuyPx = 35010, BuyAmount = 10, SalePx = 35030, SaleAmount = 3 }, true);

            RspQryHQSnapshot combQuote = quotes[quotes.Count - 1];
            Assert.Equal("cu01-02", combQuote.Code);
            // Buying the spread buys cu2501 at its ask and sells two cu2502 at their bid.
            Assert.Equal(70110 - 2 * 35010, combQuote.SalePx);
            Assert.Equal(70090 - 2 * 35030, combQuote.BuyPx);
            Assert.Equal(70100 - 2 * 35020, combQuote.LastPx);
            Assert.Equal(5, combQuote.SaleAmount);
            Assert.Equal(1, combQuote.BuyAmount);
        }
    }
}
