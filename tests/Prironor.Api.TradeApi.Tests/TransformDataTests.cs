using Prironor.Api.TradeApi.Extend;
using Prironor.Api.Ufx.Response;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Api.TradeApi.Tests
{
    public class TransformDataTests
    {
        [Fact]
        public void FuturesOptionContractBecomesASnapshotWithItsUnderlyingAndAMinimumLotOfOne()
        {
            var contract = new Rsp330851 { FutuCode = "m2505-C-3000", ExchangeType = "DCE", FutuPriceStep = 0.5, MinLimitedAmount = 0, FutuProductType = '8' };

            RspQryHQSnapshot snapshot = TransformData.FutuCodeInfoToHQCode(contract);

            Assert.Equal("m2505-C-3000", snapshot.Code);
            Assert.Equal(0.5, snapshot.TickSize);
            Assert.Equal(0.5, snapshot.PriceStep);
            Assert.Equal(1, snapshot.MinLimitedAmount);
            Assert.Equal("m2505", snapshot.UnderlyingCode);
            Assert.Equal(BusiType.BusiFutu, snapshot.BusiType);
        }

        [Fact]
        public void CombinationOrderPushHasNoDirectionAndItsReportNumberAsConfirmation()
        {
            var push = new Push23 { StockCode = "600000", EntrustBs = '2', EntrustNo = 15, ReportNo = 4021 };

            PushOrderRtn order = push.TransformUfx();

            Assert.Equal("600000", order.Code);
            Assert.Equal('2', order.EntrustBs);
            Assert.Equal(15, order.EntrustNo);
            Assert.Equal('\0', order.FuturesDirection);
            Assert.Equal('-', order.HedgeType);
            Assert.Equal("4021", order.ConfirmId);
        }
    }
}
