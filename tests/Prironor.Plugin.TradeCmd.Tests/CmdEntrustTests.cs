using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using OrderSync;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.ViewModel;
using Xunit;

namespace Prironor.Plugin.TradeCmd.Tests
{
    public class CmdEntrustTests
    {
        private static readonly UserBase User = new UserBase { AccountID = "8001", BusiType = BusiType.BusiFutu };

        public CmdEntrustTests()
        {
            WpfTypes.Install();
        }

        /// <summary>
        /// What the counter's order and fill pushes hand the order manager.
        /// </summary>
        private static void Push(string method, object rtn)
        {
            typeof(TradeOrderMgr).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TradeOrderMgr.GetInstance(), new[] { User, rtn });
        }

        private static PushOrderRtn Order(int entrustNo)
        {
            return new PushOrderRtn { FundAccount = "8001", ExchangeType = "SHF", Code = "rb2505", EntrustBs = '1', EntrustNo = entrustNo, SessionNo = 3, EntrustReference = "R" + entrustNo, EntrustAmount = 5, BusinessAmount = 3, EntrustPrice = 3500, EntrustStatus = '7', EntrustTime = 93000 + entrustNo, InitDate = 20250102 };
        }

        private static PushTradeRtn Fill(int entrustNo, string id, int amount, int time)
        {
            return new PushTradeRtn { FundAccount = "8001", ExchangeType = "SHF", Code = "rb2505", EntrustBs = '1', EntrustNo = entrustNo, SessionNo = 3, EntrustReference = "R" + entrustNo, BusinessId = id, BusinessAmount = amount, BusinessPrice = 3500, BusinessTime = time, EntrustAmount = 5, EntrustStatus = '7', InitDate = 20250102 };
        }

        [Fact]
        public void ACommandIsListedWithItsOrdersAndTheirFills()
        {
            // The command data service, started once the login is done, keeps the commands' leg orders.
            CMDCoreDataService.GetInstance().Init();
            var param = new TradeCmdParam { EntrustCode = "rb2505", ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 5, EntrustPrice = 3500, TriggerID = "Entrust" };
            // Created paused: running, the command would send its order, and no account is logged in here.
            Assert.Equal(0, CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, "op1", param, false, 1));
            CmdInfo cmd = Assert.Single(new QryCmdViewModel().CmdColl, c => c.Code == "rb2505");
            Assert.Equal(CmdRunStatus.Pause, cmd.RunStatus);

            // Order 501 is the command's leg, 502 an order of its own; each has fills.
            Push("OnOrderPush", Order(501));
            Push("OnOrderPush", Order(502));
            Push("OnTradePush", Fill(501, "T2", 1, 93012));
            Push("OnTradePush", Fill(502, "T3", 3, 93011));
            Push("OnTradePush", Fill(501, "T1", 2, 93010));
            Assert.True(SpinWait.SpinUntil(() => ClientService.GetInstance().GetAllTrades("").Count(t => t.EntrustCode == "rb2505") == 3, 10000));
            CMDService.GetInstance().NtfCmdLegEntrustRsp(new CmdEntrustInfo { CmdId = cmd.CmdId, EntrustNo = 501, SessionNo = 3, EntrustReference = "R501", FundAccount = "8001", Code = "rb2505" });
            Assert.True(SpinWait.SpinUntil(() => ClientService.GetInstance().GetAllOrders("").Any(o => o.CmdId == cmd.CmdId), 10000));

            var vm = new CmdEntrustViewModel(cmd.CmdId);
            vm.LoadedCommand.Execute(null);
            vm.UnLoadedCommand.Execute(null);
            Assert.Equal(501, Assert.Single(vm.cmdEntrustColl).EntrustNo);
            Assert.Equal(new[] { "T1", "T2" }, vm.cmdFillColl.Select(t => t.BusinessId).OrderBy(id => id));
        }
    
        [Fact]
        public void WithdrawingAllEndsTheRunningCommandsOfTheList()
        {
            var param = new TradeCmdParam { EntrustCode = "ag2506", ExchangeType = "SHF", EntrustBs = '2', EntrustKp = '1', EntrustAmount = 4, EntrustPrice = 7800, TriggerID = "Entrust" };
            Assert.Equal(0, CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, "op1", param, false, 2));
            var list = new QryCmdViewModel();
            list.SetFilter("Running");
            CmdInfo cmd = Assert.Single(list.CmdColl, c => c.Code == "ag2506");

            Assert.True(list.WithdrawAll() >= 1);
            Assert.Equal(CmdRunStatus.Stoped, cmd.RunStatus);
            Assert.Equal(4, cmd.CancelAmount);
            Assert.DoesNotContain(cmd, list.CmdColl);
            list.SetFilter("Final");
            Assert.Contains(cmd, list.CmdColl);
        }

        [Fact]
        public void ExportedCombinationCommandsAreImportedWithTheirLegs()
        {
            var cmd = new CombCmd { StrategyKey = CmdBLL.StrategyKeyDefine.USER_COMBINATION_STRATEGY, EntrustHandle = "C1", Code = "SP rb2505&rb2510", ExchangeType = "SHF", EntrustBs = '1', EntrustPrice = -12, EntrustAmount = 3, Remark = "r1", RunStatus = CmdRunStatus.Pause };
            cmd.LegInfo.Add(new CombLeg { Contract = "rb2505", ExchangeType = "SHF", Direction = '1', OCFlag = '1', HedgeFlag = '1', BaseSize = 1 });
            cmd.LegInfo.Add(new CombLeg { Contract = "rb2510", ExchangeType = "SHF", Direction = '2', OCFlag = '2', HedgeFlag = '1', BaseSize = 1 });
            string file = Path.GetTempFileName();
            try
            {
                string err = "";
                Assert.True(QryCombCmdViewModel.Export(new List<CombCmd> { cmd }, file, ref err));
                CombCmd back = Assert.Single(QryCombCmdViewModel.Import(file, ref err));
                Assert.Equal("SP rb2505&rb2510", back.Code);
                Assert.Equal(-12, back.EntrustPrice);
                Assert.Equal(3, back.UnfilledAmount);
                Assert.Equal("r1", back.Remark);
                Assert.Equal(new[] { "rb2505", "rb2510" }, back.LegInfo.Select(l => l.Contract));
                Assert.Equal('2', back.LegInfo[1].OCFlag);

                // A file of another kind is refused.
                File.WriteAllText(file, "code,price\n");
                Assert.Null(QryCombCmdViewModel.Import(file, ref err));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
