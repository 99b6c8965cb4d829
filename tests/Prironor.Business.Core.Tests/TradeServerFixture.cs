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

namespace Prironor.Business.Core.Tests
{
    /// <summary>
    /// The T2 stand-in trade server, listed among the trade servers the login offers with a quote
    /// server, and logins
    /// through ClientService against it. The server knows each password as the login sends it:
    /// encrypted the way UserLoginMgr.Login encrypts it.
    /// </summary>
    public class TradeServerFixture : IDisposable, IHandle<UserBase>
    {
        public const string Password = "pw1";

        private readonly T2Server server;

        private readonly string quoteKey;

        private readonly BlockingCollection<UserBase> published = new BlockingCollection<UserBase>();

        public TradeServerFixture()
        {
            WpfTypes.Install();
            LocalStore.Open();
            server = new T2Server(new[] { "op1", "op2", "op3", "op4" }.ToDictionary(a => a, a => Password.Encrypt()));
            server.Start();
            // A QUABERIX quote server (its quote adapter not configured, so requests wait for it).
            var quote = new ServerConfig();
            quote.AddParams("ServerKey", Guid.NewGuid().ToString("N"));
            quote.AddParams("SysType", ((char)SystemType.TDF).ToString());
            ConfigManager.GetInstance().ServerXmlConfig.QuoteServer.Add(quote);
            quoteKey = quote.ServerKey;
            ServerKey = AddServer(false);
            TradeCalcServerKey = AddServer(true);
            UcfContext.EventAggregator.Subscribe(this);
        }

        public string ServerKey { get; }

        /// <summary>
        /// The same counter with the positions and funds worked out locally (TradeCalc).
        /// </summary>
        public string TradeCalcServerKey { get; }

        private string AddServer(bool tradeCalc)
        {
            var config = new ServerConfig();
            config.AddParams("ServerKey", Guid.NewGuid().ToString("N"));
            config.AddParams("Name", "UFX");
            config.AddParams("IP", server.Address);
            config.AddParams("SysType", ((char)SystemType.SysVelmeNia).ToString());
            config.AddParams("Version", "1");
            config.AddParams("QuoteKey", quoteKey);
            config.TradeCalc = tradeCalc;
            ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Add(config);
            return config.ServerKey;
        }

        public void MsgHandle(UserBase user, string srcHandleID)
        {
            published.Add(user);
        }

        /// <summary>
        /// The login reply of the account, as the login window waits for it.
        /// </summary>
        public RspLogin Login(string account, string password, string serverKey = null)
        {
            var got = new BlockingCollection<RspLogin>();
            Action<RspLogin> handler = rsp => got.Add(rsp);
            ClientService.GetInstance().RspLoginNotify += handler;
            try
            {
                ClientService.GetInstance().Login(new ReqLoginField { AccountContent = account, Password = password, ServerKey = serverKey ?? ServerKey });
                Assert.True(got.TryTake(out RspLogin rsp, 30000));
                return rsp;
            }
            finally
            {
                ClientService.GetInstance().RspLoginNotify -= handler;
            }
        }

        /// <summary>
        /// The user the finished login publishes (its start-up queries all answered).
        /// </summary>
        public UserBase WaitLoginFinished(string account)
        {
            UserBase user;
            while (published.TryTake(out user, 60000))
            {
                if (user.AccountID == account)
                {
                    return user;
                }
            }
            return null;
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    [CollectionDefinition("ClientService")]
    public class ClientServiceCollection : ICollectionFixture<TradeServerFixture>
    {
    }
}
