using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using alnonex.t2sdk.Server;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Request.Cmd;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.Response.Cmd;
using Prironor.Api.Ufx.T2Conn;
using Xunit;

namespace Prironor.Api.Ufx.Tests
{
    public class ConnectionTests : IDisposable
    {
        private readonly T2Server server = new T2Server(new Dictionary<string, string> { { "u1", "pw1" } });
        private readonly string name = "t2_" + Guid.NewGuid().ToString("N");
        private readonly CommunicationHelper comm;

        public ConnectionTests()
        {
            server.Start();
            comm = T2Factory.Instance().GetT2Comm(name, new UfxServerConfig { IP = server.Address });
        }

        public void Dispose()
        {
            T2Factory.Instance().Remove(name);
            server.Stop();
        }

        private static Req338511 Cmd(string user, string prod)
        {
            return new Req338511 { UserID = user, ProdAccount = prod, CombiNo = "C1", EntrustCode = "600000", EntrustBs = '1', EntrustAmount = 100, EntrustPrice = 9.5 };
        }

        [Fact]
        public void ConnectsAndReconnectsAfterTheServerDropsTheLink()
        {
            Assert.True(comm.IsConnected());
            Assert.Same(comm, T2Factory.Instance().GetT2Comm(name));
            var dropped = new ManualResetEventSlim();
            var again = new ManualResetEventSlim();
            comm.OnT2Disconnected += status => dropped.Set();
            comm.OnT2Connect += () => again.Set();

            server.DropClients();

            Assert.True(dropped.Wait(5000));
            Assert.False(comm.IsConnected());
            Assert.True(again.Wait(15000));
            Assert.True(comm.IsConnected());
        }

        [Fact]
        public void SubscriptionDeliversTheCommandPushedAfterItWasEntered()
        {
            var helper = new SubscriberHelper(comm);
            helper.InitSubscriber("cmd");
            var pushed = new BlockingCollection<Push33333>();
            Assert.True(helper.Subscriber<Push33333>(new Sub33333 { OperatorNo = "u1" }, rsp => pushed.Add((Push33333)rsp)) > 0);

            new RequestHelper<Req338511, Rsp338511>(Cmd("u2", "P9"), null).Execute(comm);
            new RequestHelper<Req338511, Rsp338511>(Cmd("u1", "P1"), null).Execute(comm);

            Assert.True(pushed.TryTake(out Push33333 push, 5000));
            Assert.Equal("P1", push.ProdAccount);
            Assert.Equal("C1", push.CombiNo);
            Assert.False(string.IsNullOrEmpty(push.CmdID));
            Assert.False(pushed.TryTake(out push, 300));
        }

        [Fact]
        public void EnteredCommandsAreFoundByAQueryForTheirUser()
        {
            var done = new ManualResetEventSlim();
            new RequestHelper<Req338511, Rsp338511>(Cmd("u1", "P1"), null).Execute(comm);
            new RequestHelper<Req338511, Rsp338511>(Cmd("u2", "P2"), null).Execute(comm);
            new RequestHelper<Req338511, Rsp338511>(Cmd("u1", "P3"), (o, last) => { if (last) done.Set(); }).Execute(comm);
            Assert.True(done.Wait(5000));

            var rows = new List<bool>();
            var answered = new ManualResetEventSlim();
            new RequestHelper<Req338514, Rsp338514>(new Req338514 { UserID = "u1" }, (o, last) => { rows.Add(last); if (last) answered.Set(); }).Execute(comm);

            Assert.True(answered.Wait(5000));
            Assert.Equal(new[] { false, true }, rows);
        }

        [Fact]
        public void RefusedLoginBecomesTheErrorResult()
        {
            RspInfo info = null;
            var answered = new ManualResetEventSlim();
            var req = new Req338510 { UserID = "u1", Password = "wrong" };
            new RequestHelper2<Req338510, Rsp338510>(req, (rspInfo, rsp, id, last) => { info = rspInfo; answered.Set(); }).Execute(comm);

            Assert.True(answered.Wait(5000));
            Assert.Equal(1001, info.ErrorNo);
            Assert.Contains("password", info.ErrorInfo);
        }

        private Rsp331101 ChangePassword(string oldPassword, string newPassword)
        {
            Rsp331101 answer = null;
            var answered = new ManualResetEventSlim();
            var req = new Req331101 { OpBranchNo = 8, OpEntrustWay = '7', BranchNo = 3, ClientID = "C001", FundAccount = "u1", Password = oldPassword, PasswordType = '2', NewPassword = newPassword };
            new RequestHelper<Req331101, Rsp331101>(req, (rsp, last) => { if (last) { answer = (Rsp331101)rsp; answered.Set(); } }).Execute(comm);
            Assert.True(answered.Wait(5000));
            return answer;
        }

        [Fact]
        public void PasswordChangeReachesTheServerAndTheNewPasswordHolds()
        {
            Assert.True(comm.IsConnected());

            Assert.Equal(0, ChangePassword("pw1", "pw2").ErrorNo);
            Assert.Equal(0, ChangePassword("pw2", "pw3").ErrorNo);
            Assert.Equal(1001, ChangePassword("pw2", "pw4").ErrorNo);
        }

        [Fact]
        public void SyncRequestReturnsTheParsedRecord()
        {
            var rsp = (Rsp338511)new RequestHelper<Req338511, Rsp338511>(Cmd("u1", "P1"), null).ExecuteSync(comm);

            Assert.Equal("P1", rsp.ProdAccount);
            Assert.False(string.IsNullOrEmpty(rsp.CmdId));
        }

        [Fact]
        public void HelperRemovedWhileDisconnectedIsNotReconnected()
        {
            var dropped = new ManualResetEventSlim();
            var again = new ManualResetEventSlim();
            comm.OnT2Disconnected += status => dropped.Set();
            comm.OnT2Connect += () => again.Set();

            server.DropClients();
            Assert.True(dropped.Wait(5000));
            T2Factory.Instance().Remove(name);

            Assert.False(again.Wait(6000));
            Assert.False(comm.IsConnected());
        }
    }
}
