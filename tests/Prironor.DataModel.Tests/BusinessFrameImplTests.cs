using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using HSUCF.WPF.Core;
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.DataModel.Tests
{
    public class BusinessFrameImplTests
    {
        private class Work : IMsgWork
        {
            public string SubID => "HoldWork";

            public bool Init(MsgUnit ru)
            {
                // The work sends its request and waits for the reply under the unit's WorkID.
                BusinessFrameImpl.GetInstance().SetReqMsgUnit(ru.Req.RequestID, ru.WorkID);
                return true;
            }

            public void Ready(MsgUnit ru)
            {
            }
        }

        private class ReplyDuringInitWork : IMsgWork
        {
            public volatile bool Done;
            public bool Handed;

            public string SubID => "FrameWork";

            public bool Init(MsgUnit ru)
            {
                BusinessFrameImpl.GetInstance().SetReqMsgUnit(ru.Req.RequestID, ru.WorkID);
                // The counter answers on its own thread before Init has returned.
                var reply = new Thread(() => Handed = BusinessFrameImpl.GetInstance().AddMsgRspData(
                    new List<RspQryHold> { new RspQryHold { RequestID = ru.Req.RequestID, EntrustCode = "IF2406" } }));
                reply.Start();
                reply.Join();
                Done = true;
                return true;
            }

            public void Ready(MsgUnit ru)
            {
            }
        }

        private class Caller : IHandle<List<RspQryHold>>
        {
            public List<RspQryHold> Received;

            public void MsgHandle(List<RspQryHold> value, string srcHandleID = null)
            {
                Received = value;
            }
        }

        private class CollectionCaller : IHandle<ObservableCollection<RspQryHold>>
        {
            public ObservableCollection<RspQryHold> Received;

            public void MsgHandle(ObservableCollection<RspQryHold> value, string srcHandleID = null)
            {
                Received = value;
            }
        }

        private static MsgUnit Start(IRequest req, string callerId)
        {
            var unit = new MsgUnit(req, callerId, new Work());
            BusinessFrameImpl.GetInstance().AddMsgUnit(unit);
            DateTime until = DateTime.Now.AddSeconds(10);
            while ((unit.WorkID == null || BusinessFrameImpl.GetInstance().GetMsgUnit(unit.WorkID) == null) && DateTime.Now < until)
            {
                Thread.Sleep(10);
            }
            return unit;
        }

        [Fact]
        public void AReplyGoesToTheSubscriberThatMadeTheRequest()
        {
            var caller = new Caller();
            var other = new Caller();
            UcfContext.EventAggregator.Subscribe(caller, "HoldView");
            UcfContext.EventAggregator.Subscribe(other, "OtherView");
            MsgUnit unit = Start(new ReqKLinesField(), "HoldView");
            int reqId = unit.Req.RequestID;

            bool handed = BusinessFrameImpl.GetInstance().AddMsgRspData(new List<RspQryHold> { new RspQryHold { RequestID = reqId, EntrustCode = "IF2403" } });

            Assert.True(handed);
            Assert.NotNull(caller.Received);
            Assert.Equal(reqId, caller.Received[0].RequestID);
            Assert.Equal("IF2403", caller.Received[0].EntrustCode);
            Assert.Null(other.Received);
            Assert.Null(BusinessFrameImpl.GetInstance().GetMsgUnit(unit.WorkID));
            GC.KeepAlive(caller);
            GC.KeepAlive(other);
        }

        [Fact]
        public void AReplyToNoPendingRequestIsNotHanded()
        {
            var caller = new Caller();
            UcfContext.EventAggregator.Subscribe(caller, "LateView");

            bool handed = BusinessFrameImpl.GetInstance().AddMsgRspData(new List<RspQryHold> { new RspQryHold { RequestID = int.MaxValue } });

            Assert.False(handed);
            Assert.Null(caller.Received);
            GC.KeepAlive(caller);
        }

        [Fact]
        public void AReplyThatArrivesWhileTheWorkStartsReachesTheCaller()
        {
            var caller = new Caller();
            UcfContext.EventAggregator.Subscribe(caller, "EarlyReply");
            var work = new ReplyDuringInitWork();

            BusinessFrameImpl.GetInstance().AddMsgUnit(new MsgUnit(new ReqKLinesField(), "EarlyReply", work));
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!work.Done && DateTime.Now < until)
            {
                Thread.Sleep(10);
            }

            Assert.True(work.Handed);
            Assert.Equal("IF2406", Assert.Single(caller.Received).EntrustCode);
            GC.KeepAlive(caller);
        }

        [Fact]
        public void SeveralResponsesEndingTheUnitArePublishedTogether()
        {
            var caller = new CollectionCaller();
            UcfContext.EventAggregator.Subscribe(caller, "ManyReplies");
            var unit = new MsgUnit(new ReqKLinesField(), "ManyReplies", new ReplyDuringInitWork());

            unit.SetRsponse(new RspQryHold { EntrustCode = "IF2406" }, false);
            unit.SetRsponse(new RspQryHold { EntrustCode = "IF2409" }, true);

            Assert.NotNull(caller.Received);
            Assert.Equal(new[] { "IF2406", "IF2409" }, caller.Received.Select(r => r.EntrustCode));
            GC.KeepAlive(caller);
        }
    }
}
