using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.QuoteCommon;
using Xunit;

namespace QUABERIX.QuoteAdapter.QuoteCommon.Tests
{
    public class SubscribeManagerTests
    {
        private readonly SubscribeManager manager = new SubscribeManager();
        private readonly QuoteCode code = new QuoteCode("600000", "XSHG.ESA.M");

        [Fact]
        public void OnlyTheFirstAndTheLastListenerOfAProductAreReported()
        {
            object board = new object(), chart = new object();

            Assert.True(manager.Subscribe(board, code, SubscribeType.Real));
            Assert.False(manager.Subscribe(chart, code, SubscribeType.Real));
            Assert.True(manager.IsSubscribed(chart, new QuoteCode("600000", "XSHG")));
            Assert.False(manager.Subscribe(board, code, SubscribeType.CancelReal));
            Assert.False(manager.IsSubscribed(board, code));
            Assert.True(manager.Subscribe(chart, code, SubscribeType.CancelReal));
            Assert.True(manager.Subscribe(chart, code, SubscribeType.Real));
        }

        [Fact]
        public void CancellingAnUnknownProductOrAnotherTypeChangesNothing()
        {
            object board = new object();

            Assert.False(manager.Subscribe(board, code, SubscribeType.CancelReal));
            Assert.False(manager.Subscribe(board, code, SubscribeType.Over));
            Assert.False(manager.IsSubscribed(board, code));
        }
    }
}
