using System;
using QUABERIX.Common.Keys;
using Xunit;

namespace QUABERIX.Common.Keys.Tests
{
    public class RegisterKeyCommandTests
    {
        [Fact]
        public void ACommandWithoutCallbackIsRefused()
        {
            Assert.Throws<ArgumentNullException>(() => new RegisterKeyCommand(null));
        }
    }
}
