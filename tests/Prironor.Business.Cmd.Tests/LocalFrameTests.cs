using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using alnonex.t2sdk.Server;
using Google.Protobuf;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Tests;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using Xunit;

namespace Prironor.Business.Cmd.Tests
{
    /// <summary>
    /// The local command frame runs its commands for an account logged in on the T2 stand-in: their
    /// orders go to the counter and come back as the commands' leg orders.
    /// </summary>
    [Collection("ClientService")]
    public class LocalFrameTests : IDisposable
    {
        private const string Account = "cmd01";

        private static bool loggedIn;

        private readonly BlockingCollection<CmdEntrustInfo> legs = new BlockingCollection<CmdEntrustInfo>();

        private readonly BlockingCollection<TradeCmd> statuses = new BlockingCollection<TradeCmd>();

        public LocalFrameTests(TradeServerFixture trade)
        {
            if (!loggedIn)
            {
                // A counter of its own that fills an order crossing the last price the client has for its code.
                var server = new T2Server(new Dictionary<string, string> { { Account, TradeServerFixture.Password.Encrypt() } }) { LastPrice = code => PublicDataService.GetInstance().GetLastHQ(code, "SHF")?.LastPx ?? double.NaN };
                server.Start();
                var quote = new ServerConfig();
                quote.AddParams("ServerKey", "localframequote");
                quote.AddParams("SysType", ((char)SystemType.TDF).ToString());
                ConfigManager.GetInstance().ServerXmlConfig.QuoteServer.Add(quote);
                var counter = new ServerConfig();
                counter.AddParams("ServerKey", "localframe");
                counter.AddParams("IP", server.Address);
                counter.AddParams("SysType", ((char)SystemType.SysVelmeNia).ToString());
                counter.AddParams("Version", "1");
                counter.AddParams("QuoteKey", quote.ServerKey);
                ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Add(counter);
                Assert.Equal(0, trade.Login(Account, TradeServerFixture.Password, counter.ServerKey).ErrorNo);
                Assert.NotNull(trade.WaitLoginFinished(Account));
                // As the start does once logged in: the commands' leg orders are matched to the counter's orders.
                CMDCoreDataService.GetInstance().Init();
                loggedIn = true;
            }
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "ag2512", ExchangeType = "SHF", ProductType = '1', ContractUnit = 15, LastPx = 7800 });
            CMDService.GetInstance().RspCmdLegEntrustNotify += legs.Add;
            CMDService.GetInstance().RspCmdRunStautsNotify += OnStatus;
        }

        private void OnStatus(TradeCmd cmd, int errorNo, string message)
        {
            statuses.Add(cmd);
        }

        public void Dispose()
        {
            CMDService.GetInstance().RspCmdLegEntrustNotify -= legs.Add;
            CMDService.GetInstance().RspCmdRunStautsNotify -= OnStatus;
        }

        private static TradeCmd Create(TradeCmdParam param)
        {
            TradeCmd created = null;
            Action<TradeCmd, int, bool> onCreate = (cmd, req, last) => created = cmd;
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            try
            {
                Assert.Equal(0, CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, ClientService.GetInstance().CurOperatorNo, param, true, 1));
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
            }
            return created;
        }

        /// <summary>
        /// The next leg order of the command that the counter has numbered and that is not one of those already seen.
        /// </summary>
        private CmdEntrustInfo NextLeg(TradeCmd cmd, int timeout, params CmdEntrustInfo[] seen)
        {
            CmdEntrustInfo leg;
            while (legs.TryTake(out leg, timeout))
            {
                if (leg.CmdId == cmd.CmdId && leg.EntrustNo > 0 && seen.All(s => s.ChildCmdId != leg.ChildCmdId))
                {
                    return leg;
                }
            }
            return null;
        }

        private static TradeCmdParam Order(double amount, double price)
        {
            return new TradeCmdParam { AccountID = Account, EntrustCode = "ag2512", ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', HedgeType = '1', EntrustAmount = amount, EntrustPrice = price, TriggerID = "Entrust" };
        }

        [Fact]
        public void ARunningCommandSendsItsWholeAmountAtOnceAndEndsWhenItIsFilled()
        {
            TradeCmd cmd = Create(Order(4, 7810));

            CmdEntrustInfo leg = NextLeg(cmd, 10000);
            Assert.Equal(4, leg.EntrustAmount);
            Assert.Equal(7810, leg.EntrustPrice);
            Assert.True(SpinWait.SpinUntil(() => ClientService.GetInstance().GetAllOrders("").Any(o => o.CmdId == cmd.CmdId && o.EntrustNo == leg.EntrustNo && o.EntrustAmount == 4), 10000));
            // The counter fills it at the last price: the command is done.
            TradeCmd done;
            while (statuses.TryTake(out done, 10000) && (done.CmdId != cmd.CmdId || done.RunStatus != (char)CmdRunStatus.Stoped))
            {
            }
            Assert.Equal((char)StrategyStatus.Traded, cmd.StrategyStatus);
            Assert.Equal(4, cmd.TradeAmount);
            Assert.Equal(7800, cmd.TradePrice);
            Assert.Contains(ClientService.GetInstance().GetAllTrades(""), t => t.EntrustNo == leg.EntrustNo && t.BusinessAmount == 4);
        }

        [Fact]
        public void ATwapSendsOneSliceAtTheMarketPriceAtEachInterval()
        {
            byte[] twap = new TwapOrderModelProto { Mode = OrderMode.Volume, OrderAmount = 1, OrderInterval = 2, StartTime = Util.TimeToLong(DateTime.Now), EndTime = Util.TimeToLong(DateTime.Now.AddHours(1)) }.ToByteArray();
            TradeCmdParam param = Order(2, 0);
            param.StrategyKey = "TWAPORDER";
            param.TriggerID = "100500";
            param.ExtraParam = twap;
            param.ExtraParamLen = twap.Length;
            TradeCmd cmd = Create(param);

            CmdEntrustInfo first = NextLeg(cmd, 10000);
            DateTime firstAt = DateTime.Now;
            CmdEntrustInfo second = NextLeg(cmd, 10000, first);
            Assert.InRange((DateTime.Now - firstAt).TotalSeconds, 1.5, 3.5);
            Assert.Equal(new[] { 1.0, 1.0 }, new[] { first.EntrustAmount, second.EntrustAmount });
            Assert.Equal(7800, second.EntrustPrice);
            // Its 2 lots are sent: no third slice follows.
            Assert.Null(NextLeg(cmd, 3000, first, second));
        }

        [Fact]
        public void AWithdrawnCommandStopsAndItsOpenOrderIsWithdrawn()
        {
            TradeCmd cmd = Create(Order(3, 7700));
            CmdEntrustInfo leg = NextLeg(cmd, 10000);

            Assert.Equal(0, CMDService.GetInstance().Withdraw(TradeCmdFrameType.Local, "", cmd.CmdId, 2));
            Assert.Equal((char)CmdRunStatus.Stoped, cmd.RunStatus);
            Assert.Equal((char)StrategyStatus.Canceled, cmd.StrategyStatus);
            Assert.Equal(3, cmd.CancelAmount);
            Assert.True(SpinWait.SpinUntil(() => ClientService.GetInstance().GetAllOrders("").Any(o => o.EntrustNo == leg.EntrustNo && o.EntrustStatus == '6'), 10000));
        }
    }
}
