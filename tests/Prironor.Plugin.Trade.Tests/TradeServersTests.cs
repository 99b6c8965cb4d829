using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using alnonex.t2sdk.Server;
using H5QuoteServer;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// The shipped trade servers (Config/Server.xml: their system type and version pick the connector), each at a
    /// stand-in exchange of its own, logged in through ClientService as the login window does.
    /// </summary>
    [Collection("ClientService")]
    public class TradeServersTests : IHandle<UserBase>, IDisposable
    {
        private readonly BlockingCollection<UserBase> finished = new BlockingCollection<UserBase>();

        public TradeServersTests()
        {
            Prironor.Business.Core.Tests.LocalStore.Open();
            UcfContext.EventAggregator.Subscribe(this);
        }

        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        void IHandle<UserBase>.MsgHandle(UserBase user, string srcHandleID)
        {
            finished.Add(user);
        }

        private static string Shipped(string key, T2Server server)
        {
            var quote = new ServerConfig();
            quote.AddParams("ServerKey", Guid.NewGuid().ToString("N"));
            quote.AddParams("SysType", ((char)SystemType.TDF).ToString());
            ConfigManager.GetInstance().ServerXmlConfig.QuoteServer.Add(quote);
            ServerConfig config = ConfigManager.GetInstance().ServerXmlConfig.TradeServer.First(s => s.ServerKey == key).GetCopy();
            config.ServerKey = Guid.NewGuid().ToString("N");
            config.IP = server.Address;
            config.AddParams("QuoteKey", quote.ServerKey);
            ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Add(config);
            return config.ServerKey;
        }

        private static int Login(string account, string password, string serverKey)
        {
            var replies = new BlockingCollection<RspLogin>();
            Action<RspLogin> onLogin = rsp => replies.Add(rsp);
            ClientService.GetInstance().RspLoginNotify += onLogin;
            try
            {
                ClientService.GetInstance().Login(new ReqLoginField { AccountContent = account, Password = password, ServerKey = serverKey });
                Assert.True(replies.TryTake(out RspLogin reply, 30000));
                return reply.ErrorNo;
            }
            finally
            {
                ClientService.GetInstance().RspLoginNotify -= onLogin;
            }
        }

        private UserBase Finished(string account)
        {
            UserBase user;
            do
            {
                Assert.True(finished.TryTake(out user, 60000));
            }
            while (user.AccountID != account);
            return user;
        }

        private static void Until(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(done());
        }

        [Theory]
        [InlineData("futu")]
        [InlineData("secu")]
        public void A_shipped_server_refuses_wrong_logins_and_then_logs_the_right_one_in(string key)
        {
            string account = key + "1";
            var server = new T2Server(new Dictionary<string, string> { { account, "pw".Encrypt() } });
            server.Start();
            try
            {
                string serverKey = Shipped(key, server);

                Assert.Equal(1001, Login(account, "wrong", serverKey));
                Assert.Equal(1001, Login("nobody", "pw", serverKey));
                // The login window takes a refused login back before the next one.
                ClientService.GetInstance().RemoveLoginInfo();

                Assert.Equal(0, Login(account, "pw", serverKey));
                Assert.Equal(account, Finished(account).AccountID);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void The_shipped_option_server_logs_in_an_option_account()
        {
            var server = new T2Server(new Dictionary<string, string> { { "opt1", "pw".Encrypt() } });
            server.Start();
            try
            {
                Assert.Equal(0, Login("opt1", "pw", Shipped("sopt", server)));

                UserBase user = Finished("opt1");
                Assert.Equal(BusiType.BusiSopt, user.BusiType);
                Assert.Contains(user, ClientService.GetInstance().GetUserBasesByBusiType(BusiType.BusiSopt));
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>
        /// The option server lists the quote stand-in's contracts, as LocalServers hands them over: logged in there, the
        /// code table holds the ETF's calls and puts on the option exchange with their strikes and multiplier.
        /// </summary>
        [Fact]
        public void A_login_on_the_shipped_option_server_fills_the_code_table_with_its_options()
        {
            MarketData data = MarketData.LoadDefault();
            var server = new T2Server(new Dictionary<string, string> { { "opt2", "pw".Encrypt() } })
            {
                Contracts = data.Instruments().Select(i => new T2Contract { Code = i.Code, Name = i.Name, Exchange = i.Exchange, Board = i.Board,
                    Underlying = i.Underlying, CallPut = i.CallPut, Strike = i.Strike, Expiry = i.Expiry, Multiplier = i.Multiplier }).ToList(),
                ContractsDate = data.TradeDate
            };
            server.Start();
            try
            {
                Assert.Equal(0, Login("opt2", "pw", Shipped("sopt", server)));
                Finished("opt2");

                List<RspQryHQSnapshot> options = PublicDataService.GetInstance().GetMarket("SHO").Where(o => o.UnderlyingCode == "510050").ToList();
                Assert.Equal(new[] { "10006001 C 2.7", "10006002 C 2.8", "10006003 P 2.7", "10006004 P 2.8" }, options.Select(o => o.Code + " " + o.OptionsType + " " + o.ExePrice).OrderBy(c => c));
                Assert.All(options, o => Assert.Equal(10000, o.ContractUnit));
                Assert.Contains(PublicDataService.GetInstance().GetUnderlyingCodes(), u => u.SubjectCode == "510050");
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>
        /// Two orders at the stand-in exchange, whose last price of the code is 12.35: the one above it fills there,
        /// the one below stays open and is cancelled; the queries and the panels of the current user show the fill.
        /// </summary>
        [Fact]
        public void An_order_crossing_the_last_price_fills_and_the_panels_of_the_current_user_show_it()
        {
            var server = new T2Server(new Dictionary<string, string> { { "fill1", "pw".Encrypt() } }) { LastPrice = code => code == "600011" ? 12.35 : double.NaN, StartBalance = 100000 };
            server.Start();
            var orders = new BlockingCollection<RspQryOrder>();
            Action<RspQryOrder> onOrder = o => { if (o.EntrustCode == "600011") orders.Add(o); };
            ClientService service = ClientService.GetInstance();
            service.OrderNotify += onOrder;
            try
            {
                Assert.Equal(0, Login("fill1", "pw", Shipped("ufx", server)));
                UserBase user = Finished("fill1");
                // As the start does once logged in.
                service.SetCurUserBase(user);
                PublicDataService.GetInstance().SetMarket("1", new RspQryHQSnapshot { Code = "600011", ExchangeType = "1", ProductType = '1', ContractUnit = 1, LastPx = 12.35 });
                Func<double, char, RspQryOrder> place = (price, status) =>
                {
                    Assert.True(service.Entrust(new ReqEntrustField { ExchangeType = "1", EntrustCode = "600011", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 100, EntrustPrice = price }, user));
                    RspQryOrder order;
                    do
                    {
                        Assert.True(orders.TryTake(out order, 15000));
                    }
                    while (order.EntrustPrice != price || order.EntrustStatus != status);
                    return order;
                };

                RspQryOrder filled = place(13, '8');
                RspQryOrder open = place(10, '2');
                Assert.Equal(100, filled.BusinessAmount);
                Assert.NotEqual(filled.EntrustNo, open.EntrustNo);
                Assert.True(service.Withdraw(new ReqWithdrawField { EntrustNo = open.EntrustNo, ExchangeType = open.ExchangeType, EntrustCode = open.EntrustCode, InitDate = open.InitDate }, user));
                Until(() => service.GetOrderByUserBase(user, "").Any(o => o.EntrustNo == open.EntrustNo && o.EntrustStatus == '6'));

                service.QryHold(new ReqQryField(), user);
                service.QryFunds(new ReqQryField(), user);
                service.QryBusiness(new ReqQryField(), user);
                Until(() => service.GetFutuFundListByUserBase(user).Any(f => f.EnableBalance == 100000 - 1235));
                Until(() => service.GetHoldByUserBase(user, "").Any(h => h.EntrustCode == "600011" && h.HoldAmount == 100));
                Until(() => service.GetBusByUserBase(user, "").Any(t => t.EntrustNo == filled.EntrustNo));

                RspQryHold hold = Assert.Single(new QryHoldVM().Holds);
                Assert.Equal(100, hold.HoldAmount);
                var trades = new QryTradeVM2();
                trades.LoadCommand.Execute(null);
                // The panel loads the trades on a task of its own.
                Until(() => trades.BusinessDetailsList.Count > 0);
                RspQryBusiness trade = Assert.Single(trades.BusinessDetailsList);
                Assert.Equal(filled.EntrustNo, trade.EntrustNo);
                Assert.Equal(12.35, trade.BusinessPrice, 6);
            }
            finally
            {
                service.OrderNotify -= onOrder;
                server.Stop();
            }
        }
    }
}
