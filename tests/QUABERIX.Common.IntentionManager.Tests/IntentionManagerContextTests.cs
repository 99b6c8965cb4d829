using QUABERIX.Common.IntentionManager;
using Xunit;

namespace QUABERIX.Common.IntentionManager.Tests
{
    public class IntentionManagerContextTests
    {
        [Fact]
        public void GoingBackReturnsEachEarlierIntentionThenStaysOnTheFirst()
        {
            var a = new Intention { ID = "a" };
            var b = new Intention { ID = "b" };
            var c = new Intention { ID = "c" };
            Assert.Null(IntentionManagerContext.Pop());

            IntentionManagerContext.Push(a);
            IntentionManagerContext.Push(b);
            IntentionManagerContext.Push(b);
            IntentionManagerContext.Push(c);

            Assert.Same(b, IntentionManagerContext.Pop());
            Assert.Same(a, IntentionManagerContext.Pop());
            Assert.Same(a, IntentionManagerContext.Pop());
            Assert.Same(a, IntentionManagerContext.Pop());
        }
    }
}
