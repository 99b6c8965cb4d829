using System;
using System.Collections.Generic;
using System.Threading;
using alnonex.t2sdk.Server;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Tests;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserBatchOrder;
using Xunit;

namespace Prironor.Business.Cmd.Tests
{
    public class CmdServiceTests
    {
        public CmdServiceTests()
        {
            WpfTypes.Install();
        }

        private static TradeCmdParam NewParam(double amount)
        {
            return new TradeCmdParam { EntrustCode = "cu2501", ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', EntrustAmount = amount, EntrustPrice = 70000, TriggerID = "Entrust" };
        }

        [Fact]
        public void APausedLocalCommandSendsOnlyWhenRunAndStopsWithTheReasonWhenItsOrderIsRefused()
        {
            CMDService service = CMDService.GetInstance();
            var created = new List<TradeCmd>();
            var statuses = new List<char>();
            Action<TradeCmd, int, bool> onCreate = (cmd, req, last) => created.Add(cmd);
            Action<TradeCmd, int, string> onStatus = (cmd, err, msg) => statuses.Add(cmd.RunStatus);
            service.RspCreateTradeCmdNotify += onCreate;
            service.RspCmdRunStautsNotify += onStatus;
            try
            {
                Assert.Equal(0, service.CreateTradeCmd(TradeCmdFrameType.Local, "op1", NewParam(10), false, 7));
                TradeCmd cmd = Assert.Single(created);
                Assert.Equal((char)CmdRunStatus.Pause, cmd.RunStatus);
                Assert.False(cmd.IsServer);
                Assert.Empty(statuses);

                // Run, the command sends its order; no account is logged in, so it is refused and the command stops.
                Assert.Equal(0, service.Run(TradeCmdFrameType.Local, "op1", cmd.CmdId, 9));
                Assert.True(SpinWait.SpinUntil(() => statuses.Count == 2, 5000));
                Assert.Equal(new[] { '0', '2' }, statuses.ToArray());
                Assert.Equal((char)StrategyStatus.Canceled, cmd.StrategyStatus);
                Assert.Equal(10, cmd.CancelAmount);
                Assert.StartsWith("报单失败", cmd.Message);

                // A stopped command can no longer be run, and an unknown one is refused.
                Assert.True(service.Run(TradeCmdFrameType.Local, "op1", cmd.CmdId, 11) < 0);
                Assert.True(service.Pause(TradeCmdFrameType.Local, "op1", "nosuch", 12) < 0);
                Assert.Equal(2, statuses.Count);
            }
            finally
            {
                service.RspCreateTradeCmdNotify -= onCreate;
                service.RspCmdRunStautsNotify -= onStatus;
            }
        }

        [Fact]
        public void ACommandWithoutVolumeIsRefused()
        {
            Assert.True(CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, "op1", NewParam(0), true, 1) < 0);
        }

        [Fact]
        public void ABatchOrderBecomesACommandCarryingItsBatchParameters()
        {
            var created = new List<TradeCmd>();
            Action<TradeCmd, int, bool> onCreate = (cmd, req, last) => created.Add(cmd);
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            try
            {
                var order = new UserBatchOrder { EntrustCode = "IF2501", ExchangeType = "CFFEX", EntrustBs = '2', EntrustKp = '1', HedgeFlag = '1', EntrustAmount = 20, EntrustPrice = 3900.2, SplitAmount = 5, Spread = 0.4, TraderId = "t1", Password = "p1", SwapOrderFlag = '0' };
                Assert.True(CMDClientService.GetInstance().EntrustUserBatch(order, false, 3));

                TradeCmd cmd = Assert.Single(created);
                Assert.Equal(CmdBLL.StrategyKeyDefine.USER_BATCH_ORDER, cmd.StrategyKey);
                Assert.Equal((char)CmdRunStatus.Pause, cmd.RunStatus);
                Assert.Equal(20, cmd.EntrustAmount);
                Assert.Equal(cmd.ExtraParam.Length, cmd.ExtraParamLen);
                UserBatchOrderModelproto p = UserBatchOrderModelproto.Parser.ParseFrom(cmd.ExtraParam);
                Assert.Equal("IF2501", p.Contract);
                Assert.Equal(5, p.SplitAmount);
                Assert.Equal(0.4, p.Spread);
                Assert.Equal("2", p.EntrustBs);
                Assert.Equal("1", p.OCFlag);
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
            }
        }

        [Fact]
        public void AModifyTheFrameRefusesIsReportedAsFailed()
        {
            var cmd = new CombCmd { EntrustHandle = "nosuchcmd", EntrustAmount = 1, EntrustPrice = 70000, IsServer = false };

            Assert.False(CMDClientService.GetInstance().ActionUserComb(cmd, null, 1));
        }
    }

    /// <summary>
    /// A stop-loss command, built while a command user is logged in (its password goes with the order).
    /// </summary>
    [Collection("ClientService")]
    public class StopLossCommandTests
    {
        private const string Account = "stopcmd";

        private readonly TradeServerFixture trade;

        public StopLossCommandTests(TradeServerFixture trade)
        {
            this.trade = trade;
        }

        [Fact]
        public void AStopLossCommandSendsTheEntrustsHedgeFlag()
        {
            if (ClientService.GetInstance().GetCmdUsers() == null)
            {
                var server = new T2Server(new Dictionary<string, string> { { Account, TradeServerFixture.Password.Encrypt() } });
                server.Start();
                var counter = new ServerConfig();
                counter.AddParams("ServerKey", "stopcmd");
                counter.AddParams("IP", server.Address);
                counter.AddParams("SysType", ((char)SystemType.SysVelmeNia).ToString());
                counter.AddParams("Version", "1");
                ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Add(counter);
                Assert.Equal(0, trade.Login(Account, TradeServerFixture.Password, counter.ServerKey).ErrorNo);
                Assert.NotNull(trade.WaitLoginFinished(Account));
            }
            TradeCmd created = null;
            Action<TradeCmd, int, bool> onCreate = (cmd, req, last) => created = cmd;
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            try
            {
                // A hedge (3) stop-loss order, kept paused.
                var entrust = new StopLossEntrust { AccountID = Account, EntrustCode = "ag2512", ExchangeType = "SHF", EntrustBS = '2', KpFlag = '2', Hedge = '3', EntrustAmount = 2, EntrustPrice = 7800 };
                Assert.True(CMDClientService.GetInstance().EntrustStopLossStrategy(entrust, false, 5));
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
            }

            OrderModel order = OrderModel.Parser.ParseFrom(created.ExtraParam);
            Assert.Equal("3", order.UfxOrder[0].HedgeType.ToStringUtf8());
            Assert.Equal("3", order.InsApiOrder[0].HedgeType.ToStringUtf8());
        }
    }
}
