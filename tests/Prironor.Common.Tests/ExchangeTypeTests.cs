using Prironor.Common.Extend;
using Xunit;

namespace Prironor.Common.Tests
{
    public class ExchangeTypeTests
    {
        [Fact]
        public void AQuoteMarketCodeMapsByItsExchange()
        {
            Assert.Equal("SH", "XSHG.ESA.M".H5TypeToSelf());
            Assert.Equal("SZ", "XSHE.ARGUS.ESA.M".H5TypeToSelf());
            Assert.Equal("SH", "XSHG".H5TypeToSelf());
        }
    }
}
