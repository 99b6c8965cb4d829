using Prironor.Common.Utilities;
using Xunit;

namespace Prironor.Common.Tests
{
    public class ResourceUtilityTests
    {
        [Fact]
        public void AKnownKeyGivesItsTextFromTheShippedFile()
        {
            Assert.Equal("合约信息", ResourceUtility.LoadString(ResourceKey.load_instrument));
        }

        [Fact]
        public void AnUnknownKeyIsShownAsWritten()
        {
            Assert.Equal("查询", ResourceUtility.LoadString("查询"));
            Assert.Equal("ab1", ResourceUtility.LoadString("ab{0}", new[] { "1" }));
            Assert.Equal(string.Empty, ResourceUtility.LoadString(null));
        }
    }
}
