using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using CLRHSInsTraderApi;
using Xunit;

namespace CLRHSInsTraderApi.Tests
{
    public class TraderForwarderTests
    {
        /// <summary>
        /// Records every callback made through the CCLRHSInsTraderSpi interface.
        /// </summary>
        private class Recorder : RealProxy
        {
            public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

            public Recorder() : base(typeof(CCLRHSInsTraderSpi)) { }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                Calls.Add(new KeyValuePair<string, object[]>(call.MethodName, call.Args));
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        private static unsafe void Text(sbyte* target, string value)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(value);
            for (int i = 0; i < bytes.Length; i++)
            {
                target[i] = (sbyte)bytes[i];
            }
        }

        /// <summary>
        /// A callback object as the native API holds it: vtable slot, then the handle at offset 4.
        /// </summary>
        private static unsafe CCLRHSInsTraderSpi_impl* CallbackObject(Recorder recorder)
        {
            CCLRHSInsTraderSpi_impl* c = (CCLRHSInsTraderSpi_impl*)Marshal.AllocHGlobal(16);
            global::Module1.SpiRoot_Construct((hd*)((byte*)c + 4));
            global::Module1.SpiRoot_Assign((hd*)((byte*)c + 4), (CCLRHSInsTraderSpi)recorder.GetTransparentProxy());
            return c;
        }

        private static unsafe void Release(CCLRHSInsTraderSpi_impl* c)
        {
            global::Module1.SpiImpl_ScalarDeletingDestructor(c, 0u);
            Marshal.FreeHGlobal((IntPtr)c);
        }

        [Fact]
        public unsafe void LockVolumeReplyBecomesTheManagedRecord()
        {
            Recorder recorder = new Recorder();
            CCLRHSInsTraderSpi_impl* c = CallbackObject(recorder);
            CHSInsRspQueryLockVolumeField reply = new CHSInsRspQueryLockVolumeField();
            Text((sbyte*)&reply.AccountID, "A01");
            Text((sbyte*)&reply.ExchangeID, "1");
            Text((sbyte*)&reply.UnderlyingInstrID, "510050");
            reply.LockType = (sbyte)'0';
            reply.AvailablePositionVolume = 3000;
            CHSInsRspInfoField info = new CHSInsRspInfoField();
            info.ErrorID = 0;

            CLRHSInsTraderApi.Module1.ForwardRspQueryLockVolume(c, &reply, &info, 11, true);
            Release(c);

            var call = Assert.Single(recorder.Calls);
            Assert.Equal("OnRspQueryLockVolume", call.Key);
            TALBERIAInsRspQueryLockVolumeField record = (TALBERIAInsRspQueryLockVolumeField)call.Value[0];
            Assert.Equal("A01", record.AccountID);
            Assert.Equal("510050", record.UnderlyingInstrID);
            Assert.Equal((sbyte)'0', record.LockType);
            Assert.Equal(3000.0, record.AvailablePositionVolume);
            Assert.Equal(0, ((TALBERIAInsRspInfoField)call.Value[1]).ErrorID);
            Assert.Equal(11, call.Value[2]);
            Assert.Equal(true, call.Value[3]);
        }

        [Fact]
        public unsafe void OrderPushCarriesTheOrderState()
        {
            Recorder recorder = new Recorder();
            CCLRHSInsTraderSpi_impl* c = CallbackObject(recorder);
            CHSInsOrderField order = new CHSInsOrderField();
            Text(order.OrderSysID, "S9");
            Text(order.InstrumentID, "IF2406");
            order.SessionID = 4;
            order.Direction = (sbyte)'1';
            order.OrderStatus = (sbyte)'5';
            order.OrderPrice = 3550.2;
            order.TradeVolume = 2;

            global::Module1.InvokeOnRtnOrder(c, &order);
            Release(c);

            var call = Assert.Single(recorder.Calls);
            Assert.Equal("OnRtnOrder", call.Key);
            TALBERIAInsOrderField record = (TALBERIAInsOrderField)call.Value[0];
            Assert.Equal("S9", record.OrderSysID);
            Assert.Equal("IF2406", record.InstrumentID);
            Assert.Equal(4, record.SessionID);
            Assert.Equal((sbyte)'1', record.Direction);
            Assert.Equal((sbyte)'5', record.OrderStatus);
            Assert.Equal(3550.2, record.OrderPrice);
            Assert.Equal(2.0, record.TradeVolume);
        }

        [Fact]
        public unsafe void MissingErrorBlockReachesTheCallbackAsNull()
        {
            Recorder recorder = new Recorder();
            CCLRHSInsTraderSpi_impl* c = CallbackObject(recorder);

            CLRHSInsTraderApi.Module1.ForwardRspQueryLockVolume(c, null, null, 1, false);
            Release(c);

            var call = Assert.Single(recorder.Calls);
            Assert.Null(call.Value[0]);
            Assert.Null(call.Value[1]);
        }
    }
}
