using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using alnonex.t2sdk.Server;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Api.TradeApi.Tests
{
    /// <summary>
    /// The UFX (VELMENIA) connector that ClientTradeApiMgr builds for a Heli server, against the local T2 server.
    /// </summary>
    // ClientTradeApiMgr keeps its connectors in an unlocked map: the classes that use it do not run side by side.
    [Collection("ClientTradeApiMgr")]
    public class UfxTradeTests : IDisposable
    {
        private readonly T2Server server = new T2Server(new Dictionary<string, string> { { "op1", "pw1" } });
        private readonly UserBase user;
        private readonly ClientTradeApi api;

        public UfxTradeTests()
        {
            server.Start();
            string key = Guid.NewGuid().ToString("N");
            user = new UserBase { AccountID = "op1", OperatorNo = "op1", Password = "pw1", ServerKey = key, ServerMapKey = key };
            var config = new ServerConfig { ServerKey = key, IP = server.Address, Version = "1" };
            config.AddParams("SysType", ((char)SystemType.SysVelmeNia).ToString());
            ClientTradeApiMgr.GetIntance().Init(user, config);
            api = ClientTradeApiMgr.GetIntance().TradeApi(user);
        }

        public void Dispose()
        {
            ClientTradeApiMgr.GetIntance().ReleaseApi(user);
            server.Stop();
        }

        private static T Answer<T>(Func<Action<T, bool>, int> send)
        {
            var got = new BlockingCollection<T>();
            send((rsp, last) => got.Add(rsp));
            Assert.True(got.TryTake(out T answer, 15000));
            return answer;
        }

        private RspLogin Login(string password)
        {
            return Answer<RspLogin>(cb => api.ReqLogin(new ReqLoginField { AccountContent = "op1", Password = password }, cb));
        }

        private RspEntrust Entrust(string code, int amount)
        {
            var req = new ReqEntrustField { ExchangeType = "SHF", EntrustCode = code, EntrustBs = '1', EntrustKp = '1', EntrustAmount = amount, EntrustPrice = 70000 };
            return Answer<RspEntrust>(cb => api.ReqEntrust(req, cb));
        }

        [Fact]
        public void LoggedInOrderIsFoundByTheOrderQuery()
        {
            Assert.Equal(0, Login("pw1").ErrorNo);
            Assert.False(string.IsNullOrEmpty(user.UserToken));

            RspEntrust entrust = Entrust("cu2501", 3);
            Assert.Equal(0, entrust.ErrorNo);
            Assert.Equal("cu2501", entrust.EntrustCode);

            RspQryOrder order = Answer<RspQryOrder>(cb => api.QryOrder(new ReqQryField(), cb));
            Assert.Equal(0, order.ErrorNo);
            Assert.Equal("cu2501", order.EntrustCode);
            Assert.Equal('1', order.EntrustBs);
            Assert.Equal(3, order.EntrustAmount);
            Assert.Equal(70000, order.EntrustPrice);
            Assert.Equal(3, order.GuadanAmount);
        }

        [Fact]
        public void RefusedLoginLeavesTheUserWithoutSession()
        {
            RspLogin login = Login("wrong");

            Assert.Equal(1001, login.ErrorNo);
            Assert.Contains("password", login.ErrorInfo);
            Assert.Null(user.UserToken);
        }

        [Fact]
        public void CancelTheCounterRefusesComesBackAsItsErrorForTheOrderAsked()
        {
            Login("pw1");

            var req = new ReqWithdrawField { EntrustNo = 7, ExchangeType = "SHF", EntrustCode = "cu2501" };
            RspWithdraw withdraw = Answer<RspWithdraw>(cb => api.ReqWithdraw(req, cb));

            Assert.Equal(1002, withdraw.ErrorNo);
            Assert.Equal("no such record", withdraw.ErrorInfo);
            Assert.Equal(7, withdraw.EntrustNo);
            Assert.Equal(7, withdraw.OldEntrustNo);
            Assert.Equal("cu2501", withdraw.EntrustCode);
        }

        [Fact]
        public void QueuedNextPageRunsTheQueryAgainForTheSameCallback()
        {
            Login("pw1");
            Entrust("cu2501", 3);
            var pages = new BlockingCollection<RspQryOrder>();
            Action<RspQryOrder, bool> callback = (rsp, last) => pages.Add(rsp);

            PagingData.GetInstance().EnterQueue(api, typeof(ClientTradeApi).GetMethod("QryOrder"), new ReqQryField(), callback);

            Assert.True(pages.TryTake(out RspQryOrder order, 15000));
            Assert.Equal("cu2501", order.EntrustCode);
        }
    }
}
