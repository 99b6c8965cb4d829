using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using alnonex.t2sdk.Server;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// A stand-in counter of its own, listed as a trade server with a quote server, and the account
    /// logged in on it through ClientService (once per account for the test run).
    /// </summary>
    public class TradeLogin : IHandle<UserBase>
    {
        private static readonly Dictionary<string, UserBase> Users = new Dictionary<string, UserBase>();

        private readonly BlockingCollection<UserBase> published = new BlockingCollection<UserBase>();

        public void MsgHandle(UserBase value, string srcHandleID)
        {
            published.Add(value);
        }

        public static UserBase Login(string account, string password)
        {
            lock (Users)
            {
                if (Users.TryGetValue(account, out UserBase user))
                {
                    return user;
                }
                Prironor.Business.Core.Tests.LocalStore.Open();
                var server = new T2Server(new[] { account }.ToDictionary(a => a, a => password.Encrypt()));
                server.Start();
                var quote = new ServerConfig();
                quote.AddParams("ServerKey", Guid.NewGuid().ToString("N"));
                quote.AddParams("SysType", ((char)SystemType.TDF).ToString());
                ConfigManager.GetInstance().ServerXmlConfig.QuoteServer.Add(quote);
                var trade = new ServerConfig();
                trade.AddParams("ServerKey", Guid.NewGuid().ToString("N"));
                trade.AddParams("Name", "UFX");
                trade.AddParams("IP", server.Address);
                trade.AddParams("SysType", ((char)SystemType.SysVelmeNia).ToString());
                trade.AddParams("Version", "1");
                trade.AddParams("QuoteKey", quote.ServerKey);
                ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Add(trade);

                var login = new TradeLogin();
                UcfContext.EventAggregator.Subscribe(login);
                var replies = new BlockingCollection<RspLogin>();
                Action<RspLogin> onLogin = rsp => replies.Add(rsp);
                ClientService.GetInstance().RspLoginNotify += onLogin;
                try
                {
                    ClientService.GetInstance().Login(new ReqLoginField { AccountContent = account, Password = password, ServerKey = trade.ServerKey });
                    Assert.True(replies.TryTake(out RspLogin reply, 30000));
                    Assert.Equal(0, reply.ErrorNo);
                    while (user == null && login.published.TryTake(out UserBase logged, 60000))
                    {
                        if (logged.AccountID == account)
                        {
                            user = logged;
                        }
                    }
                }
                finally
                {
                    ClientService.GetInstance().RspLoginNotify -= onLogin;
                    UcfContext.EventAggregator.Unsubscribe(login);
                }
                Assert.NotNull(user);
                Users[account] = user;
                return user;
            }
        }
    }
}
