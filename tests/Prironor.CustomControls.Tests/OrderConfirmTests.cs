using System.Collections.ObjectModel;
using System.Linq;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Xunit;

namespace Prironor.CustomControls.Tests
{
    public class OrderConfirmTests
    {
        [Fact]
        public void AGroupOrderIsSplitPerAccountAndTheSummaryShowsWhatTheAccountsGet()
        {
            var a = new GroupUserBase(new UserBase { AccountID = "A" }) { Multiply = 1 };
            var b = new GroupUserBase(new UserBase { AccountID = "B" }) { Multiply = 3 };
            var group = new GroupUser { Mode = GroupModeType.权重, Users = new ObservableCollection<GroupUserBase> { a, b } };
            var vm = new MtOrderConfirmVM();

            vm.SetOrder(new GroupEntrust { GroupUser = group, Code = "IF2406", Direction = "1", Offset = "1", Volume = 10, Price = 3500.2 });

            Assert.Equal(new[] { 2, 7 }, vm.Orders.Select(o => o.Volume));
            Assert.Equal(new[] { "A", "B" }, vm.Orders.Select(o => o.User.AccountID));
            Assert.All(vm.Orders, o => Assert.Equal("买入", o.Direction));
            Assert.All(vm.Orders, o => Assert.Equal("开仓", o.Offset));
            // Rounding down leaves 9 of the 10 lots.
            Assert.Equal(9, vm.Volume);
            Assert.Equal(9, vm.Summary.Single().Sum);
        }
    }
}
