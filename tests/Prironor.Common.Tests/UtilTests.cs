using Prironor.Common.Extend;
using Xunit;

namespace Prironor.Common.Tests
{
    public class UtilTests
    {
        [Fact]
        public void AnEncryptedPasswordDecryptsBackAndAPlainOneIsKept()
        {
            string secret = "pass123".Encrypt();

            Assert.NotEqual("pass123", secret);
            Assert.Equal("pass123", secret.Decrypt());
            Assert.Equal("plain pw", "plain pw".Decrypt());
        }
    }
}
