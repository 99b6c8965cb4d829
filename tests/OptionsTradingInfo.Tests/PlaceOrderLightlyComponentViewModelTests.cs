using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using Prironor.Business.Core.Tests;
using Prironor.DataModel.Common;
using Xunit;

namespace OptionsTradingInfo.Tests
{
    [Collection("ClientService")]
    public class PlaceOrderLightlyComponentViewModelTests
    {
        private static bool online;

        public PlaceOrderLightlyComponentViewModelTests(TradeServerFixture trade)
        {
            lock (typeof(PlaceOrderLightlyComponentViewModelTests))
            {
                if (!online)
                {
                    // The T2 stand-in's account is the option account the panel trades with; it
                    // holds no positions and reports no funds.
                    Assert.Equal(0, trade.Login("op1", TradeServerFixture.Password).ErrorNo);
                    trade.WaitLoginFinished("op1").BusiType = BusiType.BusiSopt;
                    online = true;
                }
            }
        }

        private static PlaceOrderLightlyComponentViewModel PanelWithContract()
        {
            var panel = new PlaceOrderLightlyComponentViewModel();
            panel.CurrentOptionPlaceOrderModel.HasSelectedOption = true;
            panel.CurrentOptionPlaceOrderModel.OptionCode = "10000001";
            panel.CurrentOptionPlaceOrderModel.AmountPerHand = "10000";
            panel.CurrentOptionPlaceOrderModel.BuyInPrice = "0.0500";
            panel.CurrentOptionPlaceOrderModel.AvailableBuyAmount = 7;
            panel.CurrentOptionPlaceOrderModel.AvailableSaleAmount = 7;
            return panel;
        }

        [Fact]
        public void TheAvailableAmountsAreWhatTheTradeInterfaceHolds()
        {
            Assert.Null(TradeUtility.getInstance().GetOptionTradeHoldSingle("10000001", '0'));
            var panel = PanelWithContract();

            // 查可平: the enabled amounts of the positions the account holds: none.
            panel.CurrentOptionPlaceOrderModel.PositionType = 2;
            panel.ClosePositionChecked.Execute(null);

            Assert.Equal("查可平", panel.QueryAvailableEntrustAmountContent);
            Assert.Equal(0, panel.CurrentOptionPlaceOrderModel.AvailableBuyAmount);
            Assert.Equal(0, panel.CurrentOptionPlaceOrderModel.AvailableSaleAmount);

            // 查可开: the premium is paid out of funds the account does not report.
            panel.CurrentOptionPlaceOrderModel.AvailableBuyAmount = 7;
            panel.CurrentOptionPlaceOrderModel.PositionType = 1;
            panel.OpenPositionChecked.Execute(null);

            Assert.Equal("查可开", panel.QueryAvailableEntrustAmountContent);
            Assert.Equal(0, panel.CurrentOptionPlaceOrderModel.AvailableBuyAmount);
            Assert.Equal(0, panel.CurrentOptionPlaceOrderModel.AvailableSaleAmount);
        }

        [Fact]
        public void APriceTypedByHandHoldsUntilAPriceTypeIsChosen()
        {
            var panel = PanelWithContract();
            Assert.Equal("对手价", panel.CurrentOptionPlaceOrderModel.EntrustPriceType);

            // A change while quotes fill the price is not the trader's.
            panel.CurrentOptionPlaceOrderModel.EntrustPrice = 0.0512;
            panel.HsNumericUpDown1ValueChanged.Execute(null);
            Assert.Equal("对手价", panel.CurrentOptionPlaceOrderModel.EntrustPriceType);

            panel.HsNumericUpDown1GotFocus.Execute(null);
            panel.HsNumericUpDown1ValueChanged.Execute(null);

            Assert.Equal("", panel.CurrentOptionPlaceOrderModel.EntrustPriceType);
            Assert.Equal(0.0512.ToString(), panel.CurrentOptionPlaceOrderModel.BuyInPrice);
            Assert.Equal(0.0512.ToString(), panel.CurrentOptionPlaceOrderModel.SaleOutPrice);

            panel.EntrustPriceTypeSelectionChanged.Execute(1);
            Assert.Equal("最新价", panel.CurrentOptionPlaceOrderModel.EntrustPriceType);
        }

        [Fact]
        public void ThePricePanelShowsTheLimitsOfAContractPickedBeforeItsQuoteIsCached()
        {
            var panel = new PriceInfoComponentViewModel();
            Assert.False(TradeUtility.getInstance().GetMarketData().ContainsKey("10000051"));

            // As the order panel hands over the contract the trader picked, before its quote is in the market data.
            UcfContext.EventAggregator.Publish(new OptionInfo { PrimaryCode = "10000051", ExchangeType = "SHO", OptionlLevel = 3, OptUpPrice = "0.3000", OptDownPrice = "0.0001" },
                false, PlaceOrderLightlyComponentViewModel.currentHandleId, PriceInfoComponentViewModel.CurrentHandleId);

            Assert.Equal("10000051", panel.CurrentOptionPriceInfoModel.OptionCode);
            Assert.Equal("0.3000", panel.CurrentOptionPriceInfoModel.LimitUpPrice);
            Assert.Equal("0.0001", panel.CurrentOptionPriceInfoModel.LimitDownPrice);
            Assert.Equal("--", panel.CurrentOptionPriceInfoModel.LastPrice);
            Assert.Equal("--", panel.CurrentOptionPriceInfoModel.BuyPrice1);
        }
    }
}
