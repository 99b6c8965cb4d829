using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using Google.Protobuf.Group;
using NLog;
using NLog.Targets;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// The group order pad: what it hands the command service (039's CMDClientService, local
    /// command frame). The batch and iceberg pads keep trader rows (TraderInfo, with WPF brushes)
    /// and cannot load under Mono. The loop order of the combination pad (LoopOrderModel, through
    /// 039's local command frame) shares the command service with the group pad, so it runs here
    /// too, as do the strategy pad, the close-out settings dialog (HedgingsettingVM) and the
    /// percentage close of the hold query on plain input.
    /// </summary>
    [Collection("FastOrders")]
    public class FastOrdersTests
    {
        public FastOrdersTests()
        {
            ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
            ConfigManager.GetInstance().BizConfig.FastClosePrompt = false;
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

        [Fact]
        public void A_group_order_with_combo_shift_on_carries_the_combo_flag()
        {
            var group = new GroupUser { Name = "g3", Mode = GroupModeType.倍率, Users = new ObservableCollection<GroupUserBase> { Member("A3", 1, 1) } };
            OrderInsertGroupVm pad = OrderInsertGroupVm.GetInstance();
            pad.BindGroup = group;
            pad.SelectedCode = new RspQryHQSnapshot { Code = "SP a2601&a2603", ExchangeType = "DCE", SharesPerHand = 1 };
            pad.EntrustBs = '1';
            pad.EntrustKp = '1';
            pad.HedgeType = '0';
            pad.EntrustPrice = 12;
            pad.EntrustAmount = 2;
            pad.IsComboShift = true;

            List<TradeCmd> created;
            try
            {
                created = Created(pad.EntrustOrder, "Group");
            }
            finally
            {
                pad.IsComboShift = false;
            }

            TradeCmd sent = Assert.Single(created);
            Assert.Equal("1", GroupEntrustProto.Parser.ParseFrom(sent.ExtraParam).Weavetype);
        }

        [Fact]
        public void A_loop_order_whose_send_the_command_service_refuses_stops_instead_of_waiting()
        {
            LoopOrderModel model = LoopOrderModel.GetInstance();
            // The model posts the service's replies to the WPF dispatcher, which no test runs; the
            // refused send below gets no reply, and the group pad's commands must not reach it.
            CMDService.GetInstance().RspCreateTradeCmdNotify -= model.OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspCmdRunStautsNotify -= model.OnCmdRunStatusRsp;
            // The local command frame refuses a command without volume.
            var loop = new LoopOrder
            {
                EntrustCode = "SPD rb2510&rb2601",
                ExchangeType = "SHF",
                EntrustBs = '1',
                EntrustAmount = 0,
                EntrustPrice = 12,
                ReversePrice = 20,
                TriggerTimes = 3,
                combContract = new UserCombContractModel { ExchangeType = "SHF", ProductID = "SPDrb", ExpireDate = "20251015", SpreadFormula = "A-B" },
                entrustLegInfo = new List<CombEntrustLeg>()
            };

            model.MonitorLoopData(loop);

            Assert.Equal(1, loop.RunTimes);
            Assert.Equal(CmdRunStatus.Stoped, loop.RunStatus);
            Assert.DoesNotContain("成功", loop.ErrorMessage);
        }

        [Fact]
        public void A_quote_click_for_a_contract_the_strategy_pad_does_not_list_leaves_it_without_a_contract()
        {
            var pad = new StrategyOrderInsertViewModel();
            var click = new EntrustHq { HQ = new RspQryHQSnapshot { Code = "nolist2601", ExchangeType = "SHF" }, TradeDirection = '1' };

            Assert.Null(Record.Exception(() => pad.MsgHandle(click)));
            Assert.Null(pad.SelectedCode);
            Assert.Equal(1, pad.EntrustAmount);
        }

        [Fact]
        public void Confirming_the_close_out_of_a_hold_from_an_exchange_the_dialog_does_not_list_does_not_throw()
        {
            HedgingsettingVM dialog = null;
            Exception thrown = null;
            // The dialog's timer starts a WPF dispatcher on the thread that builds it, so it is built
            // on a thread of its own, away from the threads that the other tests publish from.
            var ui = new Thread(() =>
            {
                dialog = new HedgingsettingVM();
                dialog.SetOrderInfo(new RspQryHold { ExchangeType = "SHF", EntrustCode = "rb2510", EnableAmount = 3 });
                thrown = Record.Exception(() => dialog.BtnokCommand.Execute(null));
            });
            ui.Start();
            ui.Join();

            Assert.Null(dialog.Exch);
            Assert.Null(thrown);
        }

        [Fact]
        public void A_percentage_close_of_a_hold_without_a_cached_quote_goes_on_to_the_close()
        {
            var account = new UserBase { AccountID = "8804" };
            var holds = new QryHoldVM();
            holds.SelectedHoldInfo = new RspQryHold { FundAccount = account.AccountID, UserInfo = account, ExchangeType = "SHF", EntrustCode = "noquote2601", EntrustBs = '1', Hedge = '0', HoldAmount = 4, EnableAmount = 4 };

            Assert.Null(Record.Exception(() => holds.PercentCloseCommand.Execute("2")));
        }

        [Fact]
        public void A_ten_percent_close_of_a_securities_hold_sells_a_tenth_of_it()
        {
            PublicDataService.GetInstance().SetMarket("1", new RspQryHQSnapshot { Code = "600911", ExchangeType = "1", ProductType = '1', BuyPx = 10 });
            var holds = new SecuQryHoldVM();
            holds.SelectedHoldInfo = new SecuPositionInfo { ExchangeType = "1", EntrustCode = "600911", EnableAmount = 1000 };

            NLogger.LogSysDebug("percentage close test");
            var log = new MemoryTarget("secuclose") { Layout = "${message}" };
            LogManager.Configuration.AddRule(NLog.LogLevel.Info, NLog.LogLevel.Info, log, LogType.LOGBUSINESS.ToString());
            LogManager.ReconfigExistingLoggers();
            holds.PercentCloseCommand.Execute("10%");

            Assert.Contains(log.Logs, l => l.Contains("600911") && l.Contains(ResourceUtility.LoadString("LS_STR_AMOUNT") + ":100,"));
        }

        [Fact]
        public void A_quote_push_for_the_ladder_contract_is_kept_and_priced()
        {
            // The click-price ladder's view model is internal to the plugin.
            Type type = typeof(SecuQryHoldVM).Assembly.GetType("Prironor.Plugin.Trade.ViewModel.QuickOrderVM");
            object ladder = Activator.CreateInstance(type, true);
            PropertyInfo curHq = type.GetProperty("CurHQ");
            try
            {
                curHq.SetValue(ladder, new RspQryHQSnapshot { Code = "ladder2601", ExchangeType = "SHF", LastPx = 100, SalePx = 101, BuyPx = 99 });
                var pushed = new RspQryHQSnapshot { Code = "ladder2601", ExchangeType = "SHF", LastPx = 105, SalePx = 106, BuyPx = 104 };
                curHq.SetValue(ladder, pushed);

                Assert.Same(pushed, curHq.GetValue(ladder));
                Assert.Equal(106.0, type.GetProperty("AskPx").GetValue(ladder));
            }
            finally
            {
                type.GetMethod("Deactivate").Invoke(ladder, null);
            }
        }

        [Fact]
        public void A_ladder_first_built_without_a_step_announces_its_rows_once_a_depth_update_builds_them()
        {
            Type book = typeof(SecuQryHoldVM).Assembly.GetType("Prironor.Plugin.Trade.Widgets.OrderBookViewModel");
            var model = (INotifyPropertyChanged)Activator.CreateInstance(book, new UserBase { AccountID = "8806" }, new RspQryHQSnapshot { Code = "book2601", ExchangeType = "SHF", LastPx = 100 });
            var changed = new List<string>();
            model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            book.GetMethod("UpdateDepth", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(model, new object[] { new RspQryHQSnapshot { Code = "book2601", ExchangeType = "SHF", LastPx = 100, PriceStep = 1 } });

            Assert.Contains("PriceList", changed);
        }
    }
}
