using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.DataModel.Tests
{
    public class PriceCalculationTests
    {
        private static RspQryBusiness Fill(string id, string code, int amount, double price, int total)
        {
            return new RspQryBusiness { BusinessId = id, EntrustCode = code, BusinessAmount = amount, BusinessPrice = price, BusinessAmountTot = total };
        }

        [Fact]
        public void PlainOrderGetsTheVolumeWeightedAverageOfItsFills()
        {
            var order = new RspQryOrder { EntrustCode = "IF2403", EntrustAmount = 10, EntrustStatus = '2' };

            order.UpdateValue(Fill("1", "IF2403", 2, 10, 2));
            order.UpdateValue(Fill("2", "IF2403", 3, 20, 5));
            // A repeated fill is not counted again.
            order.UpdateValue(Fill("2", "IF2403", 3, 20, 5));

            Assert.Equal(16, order.BusinessPrice, 6);
            Assert.Equal(5, order.BusinessAmount);
            Assert.Equal('7', order.EntrustStatus);
        }

        [Fact]
        public void CombinedOrderGetsTheSpreadOfItsLegsOnceBothLegsAreFilled()
        {
            var order = new RspQryOrder { EntrustCode = "SP m2405&m2409", EntrustAmount = 4, EntrustStatus = '2' };

            order.UpdateValue(Fill("1", "m2405", 2, 10, 1));
            Assert.Equal(0, order.BusinessPrice);

            order.UpdateValue(Fill("2", "m2409", 1, 7, 2));
            Assert.Equal(3, order.BusinessPrice, 6);
        }
    }
}
