using System.Collections.Generic;
using Prironor.Business.ExpCalc.Service;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb.Spread;
using Xunit;

namespace Prironor.Business.Cmd.Tests
{
    public class CombQuoteTests
    {
        private class Spread : IUserCombSpreadCalc
        {
            public double Calculate(double p1 = 0, double p2 = 0, double p3 = 0, double p4 = 0, double p5 = 0, double p6 = 0, double p7 = 0, double p8 = 0, double p9 = 0, double p10 = 0, double p11 = 0, double p12 = 0)
            {
                return p1 - p2;
            }
        }

        public CombQuoteTests()
        {
            WpfTypes.Install();
        }

        [Fact]
        public void ACombQuoteBuysTheBuyLegAtItsAskAndSellsTheSellLegAtItsBid()
        {
            var comb = new UserCombContractModel { CombCode = "SP cu", ExchangeType = "COMB" };
            var legs = new List<UserCombLegModel>
            {
                new UserCombLegModel { Contract = "cu2501", Direction = '1', BaseSize = 1 },
                new UserCombLegModel { Contract = "cu2502", Direction = '2', BaseSize = 2 }
            };
            var quotes = new List<RspQryHQSnapshot>
            {
                new RspQryHQSnapshot { BuyPx = 100, BuyAmount = 10, SalePx = 101, SaleAmount = 20, LastPx = 100.5 },
                new RspQryHQSnapshot { BuyPx = 50, BuyAmount = 8, SalePx = 52, SaleAmount = 6, LastPx = 51 }
            };

            RspQryHQSnapshot q = CMDExpCalcService.Calculate(comb, legs, new Spread(), quotes);

            Assert.Equal("SP cu", q.Code);
            Assert.Equal(51, q.SalePx);
            Assert.Equal(48, q.BuyPx);
            Assert.Equal(49.5, q.LastPx);
            Assert.Equal(4, q.SaleAmount);
            Assert.Equal(3, q.BuyAmount);

            quotes[1] = null;
            Assert.Null(CMDExpCalcService.Calculate(comb, legs, new Spread(), quotes));
        }
    }
}
