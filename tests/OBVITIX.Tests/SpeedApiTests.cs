using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using CLR_Inter;
using NativeInterop;
using OBVITIX;
using Xunit;

namespace OBVITIX.Tests
{
    public class SpeedApiTests
    {
        /// <summary>
        /// Records every callback made through a callback interface.
        /// </summary>
        private class Recorder : RealProxy
        {
            public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

            public Recorder(Type type) : base(type) { }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                Calls.Add(new KeyValuePair<string, object[]>(call.MethodName, call.Args));
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        private static unsafe void Text(byte* target, string value)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(value);
            for (int i = 0; i < bytes.Length; i++)
            {
                target[i] = bytes[i];
            }
        }

        /// <summary>
        /// A trade callback object as the API registers it: vtable slot, then the handle of the
        /// recorder at offset 4.
        /// </summary>
        private static unsafe c.s4* TradeCallbackObject(Recorder recorder)
        {
            return (c.s4*)global::Module1.NewSpiObject(IntPtr.Zero, (TALBERIATradeSpi)recorder.GetTransparentProxy());
        }

        private static unsafe void Release(c.s4* spi)
        {
            global::Module1.DisposeNativeBlock((NativeBlock*)spi, 1u);
        }

        [Fact]
        public unsafe void PositionReplyBecomesTheManagedRecord()
        {
            Recorder recorder = new Recorder(typeof(TALBERIATradeSpi));
            c.s4* spi = TradeCallbackObject(recorder);
            c.sa position = new c.sa();
            Text((byte*)position.InstrumentID, "IO2406-C-3800");
            position.Direction = (sbyte)'0';
            position.PositionVolume = 12;
            position.AvailablePositionVolume = 10;
            Text((byte*)position.UnderlyingInstrID, "IO2406");
            c.Z7 info = new c.Z7();

            global::Module1.ty(spi, &position, &info, 7, true);
            Release(spi);

            var call = Assert.Single(recorder.Calls);
            Assert.Equal("OnRspQryPosition", call.Key);
            TALBERIARspQryPositionField record = (TALBERIARspQryPositionField)call.Value[0];
            Assert.Equal("IO2406-C-3800", record.InstrumentID);
            Assert.Equal('0', record.Direction);
            Assert.Equal(12.0, record.PositionVolume);
            Assert.Equal(10.0, record.AvailablePositionVolume);
            Assert.Equal("IO2406", record.UnderlyingInstrID);
            Assert.Equal(0, ((TALBERIARspInfoField)call.Value[1]).ErrorID);
            Assert.Equal(7, call.Value[2]);
            Assert.Equal(true, call.Value[3]);
        }

        [Fact]
        public unsafe void OrderQueryReadsTheRecordAtItsOffsets()
        {
            Recorder recorder = new Recorder(typeof(TALBERIATradeSpi));
            c.s4* spi = TradeCallbackObject(recorder);
            byte* order = stackalloc byte[568];
            Text(order + 19, "S100");
            *(int*)(order + 84) = 3;
            Text(order + 126, "IF2406");
            order[158] = (byte)'1';
            *(double*)(order + 164) = 3550.2;
            order[180] = (byte)'5';
            Text(order + 535, "CP1");
            byte* info = stackalloc byte[260];
            *(int*)info = 31;
            Text(info + 4, "no");

            global::Module1.ua(spi, (c.s0*)order, (c.Z7*)info, 2, false);
            Release(spi);

            var call = Assert.Single(recorder.Calls);
            Assert.Equal("OnRspQryOrder", call.Key);
            TALBERIAOrderField record = (TALBERIAOrderField)call.Value[0];
            Assert.Equal("S100", record.OrderSysID);
            Assert.Equal(3, record.SessionID);
            Assert.Equal("IF2406", record.InstrumentID);
            Assert.Equal('1', record.Direction);
            Assert.Equal(3550.2, record.OrderPrice);
            Assert.Equal('5', record.OrderStatus);
            Assert.Equal("CP1", record.CombPositionID);
            TALBERIARspInfoField error = (TALBERIARspInfoField)call.Value[1];
            Assert.Equal(31, error.ErrorID);
            Assert.Equal("no", error.ErrorMsg);
        }

        [Fact]
        public unsafe void MarginReplyIsCopiedFieldByField()
        {
            Recorder recorder = new Recorder(typeof(TALBERIATradeSpi));
            c.s4* spi = TradeCallbackObject(recorder);
            TALBERIAStruct.TALBERIARspQryMarginField margin = new TALBERIAStruct.TALBERIARspQryMarginField();
            Text((byte*)&margin.InstrumentID, "IF2406");
            margin.HedgeType = (sbyte)'1';
            margin.LongMarginRatio = 0.12;
            margin.ShortMargin = 50;

            global::Module1.OnRspQryMarginCallback(spi, &margin, null, 4, true);
            Release(spi);

            var call = Assert.Single(recorder.Calls);
            Assert.Equal("OnRspQryMargin", call.Key);
            TALBERIARspQryMarginField record = (TALBERIARspQryMarginField)call.Value[0];
            Assert.Equal("IF2406", record.InstrumentID);
            Assert.Equal('1', record.HedgeType);
            Assert.Equal(0.12, record.LongMarginRatio);
            Assert.Equal(50.0, record.ShortMargin);
            Assert.Null(call.Value[1]);
        }

        [Fact]
        public unsafe void MissingRecordsReachTheCallbackAsNull()
        {
            Recorder recorder = new Recorder(typeof(TALBERIATradeSpi));
            c.s4* spi = TradeCallbackObject(recorder);

            global::Module1.tz(spi, null, null, 1, true);
            Release(spi);

            var call = Assert.Single(recorder.Calls);
            Assert.Equal("OnRspQryTradingAccount", call.Key);
            Assert.Null(call.Value[0]);
            Assert.Null(call.Value[1]);
        }

        [Fact]
        public unsafe void TradePushCarriesTheOrderStateAndTheTotalTraded()
        {
            Recorder recorder = new Recorder(typeof(TALBERIATradeSpi));
            c.s4* spi = TradeCallbackObject(recorder);
            byte* order = stackalloc byte[568];
            Text(order + 19, "S7");
            *(double*)(order + 164) = 4.5;
            *(double*)(order + 172) = 10;
            order[180] = (byte)'2';
            byte* trade = stackalloc byte[284];
            Text(trade + 19, "T1");
            Text(trade + 51, "S7");
            *(double*)(trade + 196) = 3;

            global::Module1.vf(spi, (c.s0*)order);
            global::Module1.ve(spi, (c.sS*)trade);
            global::Module1.ve(spi, (c.sS*)trade);
            Text(trade + 19, "T2");
            *(double*)(trade + 196) = 4;
            global::Module1.ve(spi, (c.sS*)trade);
            Release(spi);

            Assert.Equal(4, recorder.Calls.Count);
            TALBERIATradeField first = (TALBERIATradeField)recorder.Calls[1].Value[0];
            Assert.Equal("S7", first.OrderSysID);
            Assert.Equal(4.5, first.OrderPrice);
            Assert.Equal(10.0, first.OrderVolume);
            Assert.Equal('2', first.OrderStatus);
            Assert.Equal(3.0, first.TotalTradeVolume);
            // The same trade pushed again is not counted twice.
            Assert.Equal(3.0, ((TALBERIATradeField)recorder.Calls[2].Value[0]).TotalTradeVolume);
            TALBERIATradeField last = (TALBERIATradeField)recorder.Calls[3].Value[0];
            Assert.Equal("T2", last.TradeID);
            Assert.Equal(7.0, last.TotalTradeVolume);
        }

        [Fact]
        public unsafe void DepthMarketDataPushInterleavesTheLevels()
        {
            Recorder recorder = new Recorder(typeof(TALBERIAMdSpi));
            byte* spi = stackalloc byte[8];
            global::Module1.InitGcHandle((NativeGcHandlePtr*)(spi + 4));
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)(spi + 4)));
            handle.Target = recorder.GetTransparentProxy();
            TALBERIAStruct.TALBERIADepthMarketDataField data = new TALBERIAStruct.TALBERIADepthMarketDataField();
            Text((byte*)&data.InstrumentID, "IF2406");
            data.LastPrice = 3551;
            data.BidPrice1 = 3550;
            data.AskVolume1 = 6;
            data.BidPrice5 = 3546;
            data.InstrumentTradeStatus = (sbyte)'T';

            global::Module1.OnMdRtnDepthMarketData((c.ZS*)spi, (c.Zr*)&data);
            global::Module1.FreeNativeHandle((NativeGcHandleSlot*)(spi + 4));

            var call = Assert.Single(recorder.Calls);
            Assert.Equal("OnRtnDepthMarketData", call.Key);
            TALBERIADepthMarketDataField record = (TALBERIADepthMarketDataField)call.Value[0];
            Assert.Equal("IF2406", record.InstrumentID);
            Assert.Equal(3551.0, record.LastPrice);
            Assert.Equal(3550.0, record.BidPrice1);
            Assert.Equal(6.0, record.AskVolume1);
            Assert.Equal(3546.0, record.BidPrice5);
            Assert.Equal('T', record.InstrumentTradeStatus);
        }

        [Fact]
        public unsafe void OrderRequestIsWrittenInTheLayoutItsEchoIsReadIn()
        {
            Recorder recorder = new Recorder(typeof(TALBERIATradeSpi));
            c.s4* spi = TradeCallbackObject(recorder);
            TALBERIAReqOrderInsertField request = new TALBERIAReqOrderInsertField();
            request.OrderRef = "R1";
            request.ExchangeID = "F4";
            request.InstrumentID = "IF2406";
            request.Direction = '1';
            request.OffsetFlag = '0';
            request.OrderPrice = 3550.2;
            request.OrderVolume = 2;
            request.OrderCommand = 7;
            request.SpringPrice = 3500;
            request.CombPositionID = "CP9";

            IntPtr native = NativeRecord.Alloc(request);
            global::Module1.to(spi, (c.sw*)native, null, 5, true);
            Marshal.FreeHGlobal(native);
            Release(spi);

            Assert.Equal(Marshal.SizeOf(typeof(c.sw)), NativeRecord.Size(typeof(TALBERIAReqOrderInsertField)));
            TALBERIARspOrderInsertField echo = (TALBERIARspOrderInsertField)Assert.Single(recorder.Calls).Value[0];
            Assert.Equal("R1", echo.OrderRef);
            Assert.Equal("F4", echo.ExchangeID);
            Assert.Equal("IF2406", echo.InstrumentID);
            Assert.Equal('1', echo.Direction);
            Assert.Equal(3550.2, echo.OrderPrice);
            Assert.Equal(2.0, echo.OrderVolume);
            Assert.Equal(7, echo.OrderCommand);
            Assert.Equal(3500.0, echo.SpringPrice);
            Assert.Equal("CP9", echo.CombPositionID);
        }

        [Fact]
        public unsafe void RequestTextLongerThanItsFieldIsCutBeforeTheTerminator()
        {
            TALBERIAReqQryOptUnderlyField request = new TALBERIAReqQryOptUnderlyField();
            request.ExchangeID = "ABCDEFG";
            request.UnderlyingInstrID = "510050";

            IntPtr native = NativeRecord.Alloc(request);
            string exchange = Marshal.PtrToStringAnsi(native);
            string underlying = Marshal.PtrToStringAnsi(native + 5);
            Marshal.FreeHGlobal(native);

            Assert.Equal("ABCD", exchange);
            Assert.Equal("510050", underlying);
        }
    }
}
