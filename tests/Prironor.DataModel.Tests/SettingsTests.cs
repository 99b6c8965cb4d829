using System.Collections.ObjectModel;
using System.Linq;
using Prironor.DataModel.Common;
using Xunit;

namespace Prironor.DataModel.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void EditingAClonedGroupLeavesTheOriginalAndKeepsLoadedAccounts()
        {
            var group = new GroupUser("G1", new ObservableCollection<UserBase> { new UserBase { AccountID = "A" }, new UserBase { AccountID = "B" } });
            var copy = (GroupUser)group.Clone();

            copy.RestUserBase.RemoveAt(0);

            Assert.Equal(new[] { "A", "B" }, group.RestUserBase.Select(u => u.AccountID));
            // An entry read from the group file names its account by AccountID alone.
            var loaded = new GroupUserBase { AccountID = "C", Multiply = 2 };
            Assert.Equal("C", ((GroupUserBase)loaded.Clone()).AccountID);
        }

        [Fact]
        public void ServerSettingsAssignedThroughTheirPropertiesReadBack()
        {
            var cfg = new ServerConfig { SysType = SystemType.SysUfxOpt, RegisterType = RegisterType.RegisterFens, SysAction = SysAction.Real };

            Assert.Equal(SystemType.SysUfxOpt, cfg.SysType);
            Assert.Equal(RegisterType.RegisterFens, cfg.RegisterType);
            Assert.Equal(SysAction.Real, cfg.SysAction);
            Assert.Equal(BusiType.BusiSopt, cfg.GetBusinType());
        }
    }
}
