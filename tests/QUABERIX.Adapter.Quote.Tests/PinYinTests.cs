using QUABERIX.Adapter.Quote;
using Xunit;

namespace QUABERIX.Adapter.Quote.Tests
{
    public class PinYinTests
    {
        [Fact]
        public void ChineseNamesGiveTheirPinyinInitialsAndOtherCharactersStay()
        {
            Assert.Equal(new[] { "ZGPA" }, "中国平安".GetFirstPinyin());
            Assert.Equal(new[] { "SZAG" }, "深证A股".GetFirstPinyin());
        }
    }
}
