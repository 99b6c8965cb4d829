using Google.Protobuf;
using Prironor.Business.Cmd.Services.Proto;
using Xunit;

namespace Prironor.Business.Cmd.Tests
{
    public class ProtoTests
    {
        [Fact]
        public void AnOrderModelSurvivesTheWire()
        {
            var model = new OrderModel();
            model.UfxOrder.Add(new UfxOrderModel { FutuEntrustPrice = 70010, EntrustAmount = 3, HedgeType = ByteString.CopyFromUtf8("1"), BranchNo = -1 });
            model.InsApiOrder.Add(new InsApiOrderModel { InstrumentID = ByteString.CopyFromUtf8("cu2501"), OrderVolume = 3, OrderPrice = 70010, IsEnablePriceIndex = true });

            OrderModel back = OrderModel.Parser.ParseFrom(model.ToByteArray());

            Assert.Equal(model, back);
            Assert.Equal(-1, back.UfxOrder[0].BranchNo);
            Assert.Equal("cu2501", back.InsApiOrder[0].InstrumentID.ToStringUtf8());
            Assert.True(back.InsApiOrder[0].IsEnablePriceIndex);
        }

        [Fact]
        public void APositionSyncRecordFormatsItsFields()
        {
            var model = new UserPositionSyncModel { InstrumentID = "cu2501", NetPosition = 3, TargetPosition = 5 };

            Assert.Equal("{ \"InstrumentID\": \"cu2501\", \"NetPosition\": 3, \"TargetPosition\": 5 }", model.ToString());
        }
    }
}
