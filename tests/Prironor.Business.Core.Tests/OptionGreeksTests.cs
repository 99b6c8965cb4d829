using Prironor.Business.Core.Pub;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Xunit;

namespace Prironor.Business.Core.Tests
{
    [Collection("ClientService")]
    public class OptionGreeksTests
    {
        private static RspQryHQSnapshot Option(string code, char type)
        {
            return new RspQryHQSnapshot
            {
                Code = code, ExchangeType = "SHO", ProductType = '7', OptionsType = type, UnderlyingCode = "510050",
                ExePrice = 2.5, ExeBeginDate = 21991231, ExeEndDate = 21991231, CurrMonth = "9912",
            };
        }

        [Fact]
        public void TheGreeksOfACallComeFromItsPairsParityPrice()
        {
            WpfTypes.Install();
            PublicDataService data = PublicDataService.GetInstance();
            data.SetMarket("SSE", new RspQryHQSnapshot { Code = "510050", ExchangeType = "SSE", ProductType = '6' });
            data.SetMarket("SHO", Option("10000001", 'C'));
            data.SetMarket("SHO", Option("10000002", 'P'));
            OptionGreeksCalc.GetInstance().Init();

            data.SetLastHQ(new RspQryHQSnapshot { Code = "10000002", ExchangeType = "SHO", LastPx = 0.0050 }, true);
            data.SetLastHQ(new RspQryHQSnapshot { Code = "10000001", ExchangeType = "SHO", LastPx = 0.2050 }, true);

            // One day to expiry, r = 3%: underlying 2.69979 from parity, implied volatility 103.86%.
            RspQryHQSnapshot call = data.GetLastHQ("10000001", "SHO");
            Assert.Equal(0.925484, call.Delta, 4);
            Assert.Equal(0.959709, call.Gamma, 4);
            Assert.Equal(0.000199051, call.Vega, 6);
            Assert.Equal(0.205, call.ValueIntrinsic + call.ValueTime, 6);
        }
    }
}
