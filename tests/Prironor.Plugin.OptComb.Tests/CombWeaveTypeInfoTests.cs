using Prironor.Plugin.OptComb.Model;
using Xunit;

namespace Prironor.Plugin.OptComb.Tests
{
    public class CombWeaveTypeInfoTests
    {
        [Fact]
        public void KnownTypesHaveNamesAndOthersNone()
        {
            var info = new CombWeaveTypeInfo();
            Assert.Equal("BullSpreadType", info.GetWeaveTypeName("921"));
            Assert.Equal("BoxSpreadType", info.GetWeaveTypeName("9B2"));
            Assert.Null(info.GetWeaveTypeName("923"));
            Assert.Equal(('0', '1'), (info.DirectionCombo, info.DirectionSplit));
        }
    }
}
