using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Google.Protobuf.Group;
using Prironor.Business.Cmd.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.Trade.ViewModel;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// The group order pad: what it hands the command service (039's CMDClientService, local
    /// command frame). The batch and iceberg pads keep trader rows (TraderInfo, with WPF brushes)
    /// and cannot load under Mono.
    /// </summary>
    [Collection("FastOrders")]
    public class FastOrdersTests
    {
        public FastOrdersTests()
        {
            ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
        }

        private static List<TradeCmd> Created(Action send, string strategyKey)
        {
            var created = new List<TradeCmd>();
            Action<TradeCmd, int, bool> onCreate = (cmd, req, last) =>
            {
                lock (created)
                {
                    if (cmd.StrategyKey == strategyKey)
                    {
                        created.Add(cmd);
                    }
                }
            };
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            try
            {
                send();
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
            }
            return created;
        }

        private static GroupUserBase Member(string account, double multiply, int level)
        {
            return new GroupUserBase(new UserBase { AccountID = account, Password = "pw" }) { Multiply = multiply, Level = level };
        }

        private static OrderInsertGroupVm GroupPad(GroupUser group, int volume)
        {
            OrderInsertGroupVm pad = OrderInsertGroupVm.GetInstance();
            pad.BindGroup = group;
            pad.SelectedCode = new RspQryHQSnapshot { Code = "IF2512", ExchangeType = "CFF", SharesPerHand = 1 };
            pad.EntrustBs = '1';
            pad.EntrustKp = '1';
            pad.HedgeType = '0';
            pad.EntrustPrice = 3500.2;
            pad.EntrustAmount = volume;
            return pad;
        }

        [Fact]
        public void A_group_order_becomes_one_command_carrying_every_account_of_the_group_lowest_level_first()
        {
            var group = new GroupUser { Name = "g1", Mode = GroupModeType.权重, Users = new ObservableCollection<GroupUserBase> { Member("A", 1, 2), Member("B", 3, 1) } };
            OrderInsertGroupVm pad = GroupPad(group, 10);

            TradeCmd cmd = Assert.Single(Created(pad.EntrustOrder, "Group"));

            Assert.Equal("IF2512", cmd.EntrustCode);
            Assert.Equal(10, cmd.EntrustAmount);
            GroupEntrustProto order = GroupEntrustProto.Parser.ParseFrom(cmd.ExtraParam);
            Assert.Equal("g1", order.Groupname);
            Assert.Equal(ModeType.Weight, order.Mode);
            Assert.Equal(4, order.Totalweight);
            Assert.Equal(new[] { "B", "A" }, order.Users.Select(u => u.FundAccount));
            Assert.Equal(new[] { 3.0, 1.0 }, order.Users.Select(u => u.Multiply));
        }

        [Fact]
        public void A_group_without_accounts_or_an_order_without_volume_sends_nothing()
        {
            OrderInsertGroupVm empty = GroupPad(new GroupUser { Name = "none" }, 10);
            Assert.Empty(Created(empty.EntrustOrder, "Group"));

            var group = new GroupUser { Name = "g2", Users = new ObservableCollection<GroupUserBase> { Member("A", 1, 1) } };
            OrderInsertGroupVm noVolume = GroupPad(group, 0);
            Assert.Empty(Created(noVolume.EntrustOrder, "Group"));
        }
    }
}
