using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using alnonex.t2sdk.Server;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Tests;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Business.Cmd.Tests
{
    /// <summary>
    /// The order pad sends the amount it is given, 0 included: the counter is what refuses it.
    /// </summary>
    [Collection("ClientService")]
    public class OrderAmountTests
    {
        private const string Account = "pad01";

        private readonly TradeServerFixture trade;

        public OrderAmountTests(TradeServerFixture trade)
        {
            this.trade = trade;
        }

        [Fact]
        public void AnOrderOfNoAmountIsRefusedByTheCounterAndLeavesNoTrade()
        {
            // A counter whose last price the order crosses.
            var server = new T2Server(new Dictionary<string, string> { { Account, TradeServerFixture.Password.Encrypt() } }) { LastPrice = code => 7800 };
            server.Start();
            var counter = new ServerConfig();
            counter.AddParams("ServerKey", "orderamount");
            counter.AddParams("IP", server.Address);
            counter.AddParams("SysType", ((char)SystemType.SysVelmeNia).ToString());
            counter.AddParams("Version", "1");
            ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Add(counter);
            Assert.Equal(0, trade.Login(Account, TradeServerFixture.Password, counter.ServerKey).ErrorNo);
            UserBase user = trade.WaitLoginFinished(Account);
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "ag2512", ExchangeType = "SHF", ProductType = '1', ContractUnit = 15, LastPx = 7800 });
            var replies = new BlockingCollection<RspEntrust>();
            var trades = new BlockingCollection<RspQryBusiness>();
            Action<RspEntrust> onReply = replies.Add;
            Action<RspQryBusiness> onTrade = trades.Add;
            ClientService.GetInstance().RspEntrustNotice += onReply;
            ClientService.GetInstance().TradeNotify += onTrade;
            try
            {
                var req = new ReqEntrustField { ExchangeType = "SHF", EntrustCode = "ag2512", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 0, EntrustPrice = 7800 };
                Assert.True(ClientService.GetInstance().Entrust(req, user, OrderRefSource.MTOrderRef));

                RspEntrust reply;
                do
                {
                    Assert.True(replies.TryTake(out reply, 15000));
                }
                while (reply.EntrustReference != req.EntrustReference);
                Assert.NotEqual(0, reply.ErrorNo);
                Assert.False(string.IsNullOrEmpty(reply.ErrorInfo));
                Assert.False(trades.TryTake(out RspQryBusiness pushed, 2000));
                Assert.DoesNotContain(ClientService.GetInstance().GetAllTrades(""), t => t.EntrustCode == "ag2512" && t.FundAccount == Account);
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onReply;
                ClientService.GetInstance().TradeNotify -= onTrade;
                server.Stop();
            }
        }
    }
}
