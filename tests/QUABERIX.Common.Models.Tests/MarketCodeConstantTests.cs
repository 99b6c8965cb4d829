using QUABERIX.Common.Models;
using Xunit;

namespace QUABERIX.Common.Models.Tests
{
    public class MarketCodeConstantTests
    {
        [Fact]
        public void TheMicIsThePartBeforeTheFirstDot()
        {
            Assert.Equal("XSHG", MarketCodeConstant.GetMic("XSHG.EM.ETF"));
            Assert.Equal("XHKG-M", MarketCodeConstant.GetMic("XHKG-M"));
            Assert.Null(MarketCodeConstant.GetMic(null));
            Assert.True(MarketCodeConstant.IsUSAMarket("XNAS.ES"));
            Assert.False(MarketCodeConstant.IsUSAMarket("XNASX"));
        }

        [Fact]
        public void OptionMarketsAreNotTakenForTheFuturesTheyContain()
        {
            Assert.True(MarketCodeConstant.IsFutureData("XDCE.F"));
            Assert.False(MarketCodeConstant.IsFutureData("XDCE-O"));
            Assert.True(MarketCodeConstant.IsOptionData("XDCE-O"));
            Assert.True(MarketCodeConstant.IsFutureOrOptionData("XSHO"));
            Assert.False(MarketCodeConstant.IsFutureOrOptionData(null));
        }

        [Fact]
        public void QuoteFeedsMapToTheirBestPriceFeedsAndOthersToTheRoot()
        {
            Assert.Equal(MarketCodeConstant.FXCFESSpotBestPrice, MarketCodeConstant.GetSpotBestPriceMarketCode(MarketCodeConstant.FXCFESSpotExchange));
            Assert.Equal(MarketCodeConstant.FXCFESSwapBestPrice, MarketCodeConstant.GetSwapBestPriceMarketCode(MarketCodeConstant.FXCFESSwapExchange));
            Assert.Equal(MarketCodeConstant.FXCFES, MarketCodeConstant.GetSpotBestPriceMarketCode(MarketCodeConstant.FXCFESSpotBestPrice));
            Assert.True(MarketCodeConstant.IsSwapForeignExchange(MarketCodeConstant.GetSwapBestPriceMarketCode(MarketCodeConstant.FXCFESSwapExchangeMatch)));
        }

        [Fact]
        public void InterbankSegmentsBelongToTheirRootMarkets()
        {
            Assert.True(MarketCodeConstant.IsMMCFESRate(MarketCodeConstant.MMCFESSHIBOR));
            Assert.False(MarketCodeConstant.IsMMCFESRate(MarketCodeConstant.MMCFESSDREPO));
            Assert.True(MarketCodeConstant.IsMMCFES(MarketCodeConstant.MMCFESSDREPO));
            Assert.True(MarketCodeConstant.IsMMCFESBuyBack(MarketCodeConstant.MMCFESSDREPO));
            Assert.True(MarketCodeConstant.IsBONDCFES(MarketCodeConstant.BondForward));
            Assert.True(MarketCodeConstant.IsBondFwdContract(MarketCodeConstant.BondOutrightForward));
            Assert.False(MarketCodeConstant.IsBONDCFESIndex(MarketCodeConstant.BONDCFESINDEX));
        }

        [Fact]
        public void ExchangeBondsLeaveOutTheirWOCodes()
        {
            Assert.True(MarketCodeConstant.IsHSExBond(MarketCodeConstant.XSHP + ".D"));
            Assert.False(MarketCodeConstant.IsHSExBond(MarketCodeConstant.XSHP + "." + MarketCodeConstant.XSHGWO));
            Assert.False(MarketCodeConstant.IsHSExBond(""));
            Assert.True(MarketCodeConstant.IsNEEQ(MarketCodeConstant.NEEQConvertibleBond));
            Assert.False(MarketCodeConstant.IsKSH(null));
        }

        [Fact]
        public void GuangzhouOptionsAreNotTakenForFutures()
        {
            Assert.True(MarketCodeConstant.IsFutureData(MarketCodeConstant.XGFE));
            Assert.False(MarketCodeConstant.IsFutureData(MarketCodeConstant.XGFEOptions));
            Assert.True(MarketCodeConstant.IsOptionData(MarketCodeConstant.XGFEOptions));
        }
    }
}
