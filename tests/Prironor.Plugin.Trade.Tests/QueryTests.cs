using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    public class QueryTests
    {
        private static RspQryBusiness Fill(int entrustNo, int amount, double price, double fare)
        {
            return new RspQryBusiness { FundAccount = "8001", ExchangeType = "F1", EntrustCode = "IF2406", CodeName = "IF2406", EntrustNo = entrustNo, BusinessAmount = amount, BusinessPrice = price, BusinessFare = fare };
        }

        [Fact]
        public void Fills_of_one_order_collect_into_one_row_at_the_volume_weighted_price()
        {
            var processor = new EntrustCollectProcessor();
            processor.ResetBusinessDatas(new List<RspQryBusiness> { Fill(11, 100, 10.0, 1), Fill(11, 50, 10.6, 0.5), Fill(12, 7, 9.0, 0.1) });

            Assert.Equal(2, processor.BussinessColl.Count);
            RspQryBusiness row = processor.BussinessColl.Single(b => b.EntrustNo == 11);
            Assert.Equal(150, row.BusinessAmount);
            Assert.Equal(10.2, row.BusinessPrice, 6);
            Assert.Equal(1.5, row.BusinessFare, 6);
        }
    }
}
