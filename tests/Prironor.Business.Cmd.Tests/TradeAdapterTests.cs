using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using alnonex.t2sdk.Server;
using CMDBridge;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Tests;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Business.Cmd.Tests
{
    /// <summary>
    /// The command frame's trade adapter logs a strategy's user in on the command user's server.
    /// </summary>
    [Collection("ClientService")]
    public class TradeAdapterTests
    {
        private const string Operator = "stratop";

        private const string Account = "stratusr";

        private readonly TradeServerFixture trade;

        public TradeAdapterTests(TradeServerFixture trade)
        {
            this.trade = trade;
        }

        [Fact]
        public void AStrategyLoginGoesOutWithItsOwnAccountAndPasswordAndALoginThatCannotStartIsReported()
        {
            var server = new T2Server(new[] { Operator, Account }.ToDictionary(a => a, a => TradeServerFixture.Password.Encrypt()));
            server.Start();
            if (ClientService.GetInstance().GetCmdUsers() == null)
            {
                var counter = new ServerConfig();
                counter.AddParams("ServerKey", "stratlogin");
                counter.AddParams("IP", server.Address);
                counter.AddParams("SysType", ((char)SystemType.SysVelmeNia).ToString());
                counter.AddParams("Version", "1");
                ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Add(counter);
                Assert.Equal(0, trade.Login(Operator, TradeServerFixture.Password, counter.ServerKey).ErrorNo);
                Assert.NotNull(trade.WaitLoginFinished(Operator));
            }
            // The command user's server, pointed for this login at a counter that knows the strategy's account.
            ServerConfig config = ConfigManager.GetInstance().ServerXmlConfig.TradeServer.First(x => x.ServerKey == ClientService.GetInstance().GetCmdUsers().ServerKey);
            string ip = config.IP;
            config.IP = server.Address;
            var got = new BlockingCollection<RspLogin>();
            Action<RspLogin> handler = got.Add;
            ClientService.GetInstance().RspLoginNotify += handler;
            try
            {
                object adapter = Activator.CreateInstance(typeof(CMDService).Assembly.GetType("TradeAdapterBridge.TradeAdapter"), true);
                MethodInfo login = adapter.GetType().GetMethod("LoginUser");
                Assert.Equal(0, login.Invoke(adapter, new object[] { new TALBERIAReqUserLoginField { OperatorID = Account, Password = TradeServerFixture.Password }, 3 }));
                Assert.True(got.TryTake(out RspLogin rsp, 30000));
                Assert.Equal(0, rsp.ErrorNo);
                Assert.NotNull(trade.WaitLoginFinished(Account));

                // A field without an account cannot be logged in: the adapter says so.
                Assert.Equal(1, login.Invoke(adapter, new object[] { new TALBERIAReqUserLoginField(), 4 }));
            }
            finally
            {
                ClientService.GetInstance().RspLoginNotify -= handler;
                config.IP = ip;
            }
        }
    }
}
