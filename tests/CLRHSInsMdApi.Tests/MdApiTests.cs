using System;
using System.Runtime.InteropServices;
using System.Text;
using CLRHSInsMdApi;
using Xunit;

namespace CLRHSInsMdApi.Tests
{
    public class MdApiTests
    {
        private class RecordingSpi : CCLRHSInsMdSpi
        {
            public TALBERIAInsRspOperLoginField Login;
            public TALBERIAInsRspInfoField Info;
            public int RequestID;
            public bool IsLast;

            public void OnFrontConnected() { }
            public void OnFrontDisconnected(int nReason) { }
            public void OnRspOperLogin(TALBERIAInsRspOperLoginField pRspOperLogin, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
            {
                Login = pRspOperLogin;
                Info = pRspInfo;
                RequestID = nRequestID;
                IsLast = bIsLast;
            }
            public void OnRspOperLogout(TALBERIAInsRspOperLogoutField pRspOperLogout, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
            public void OnRspQryAccount(TALBERIAInsRspQryAccountField pRspQryAccount, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
            public void OnRspQryInstrument(TALBERIAInsRspQryInstrumentField pRspQryInstrument, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
            public void OnRspQryDepthMarketData(TALBERIAInsDepthMarketDataField pRspQryDepthMarketData, TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
            public void OnRspDepthMarketDataSubscribe(TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
            public void OnRspDepthMarketDataCancel(TALBERIAInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
            public void OnRtnDepthMarketData(TALBERIAInsDepthMarketDataField pDepthMarketData) { }
        }

        private static void Text(byte[] buffer, int offset, string value)
        {
            Encoding.ASCII.GetBytes(value).CopyTo(buffer, offset);
        }

        /// <summary>
        /// A callback object as the native API holds it: vtable slot, then the handle of spi.
        /// </summary>
        private static unsafe CCLRHSInsMdSpi_impl* CallbackObject(CCLRHSInsMdSpi spi)
        {
            CCLRHSInsMdSpi_impl* c = (CCLRHSInsMdSpi_impl*)Marshal.AllocHGlobal(16);
            Module1.AllocSpiRoot((GcRootSpi*)((nint*)c + 1));
            Module1.SetSpiTarget((GcRootSpi*)((nint*)c + 1), spi);
            return c;
        }

        [Fact]
        public unsafe void LoginReplyBecomesTheManagedRecord()
        {
            byte[] login = new byte[264];
            Text(login, 0, "B01");
            BitConverter.GetBytes(7).CopyTo(login, 12);
            Text(login, 16, "op1");
            BitConverter.GetBytes(20240610).CopyTo(login, 68);
            BitConverter.GetBytes(42).CopyTo(login, 84);
            Text(login, 88, "100");
            byte[] info = new byte[260];
            BitConverter.GetBytes(0).CopyTo(info, 0);
            Text(info, 4, "ok");
            RecordingSpi spi = new RecordingSpi();
            CCLRHSInsMdSpi_impl* c = CallbackObject(spi);

            fixed (byte* l = login)
            fixed (byte* i = info)
            {
                Module1.ImplOnRspOperLogin(c, (CHSInsRspOperLoginField*)l, (CHSInsRspInfoField*)i, 5, true);
            }
            Module1.DeleteSpiImpl(c, 0u);
            Marshal.FreeHGlobal((IntPtr)c);

            Assert.Equal("B01", spi.Login.BrokerID);
            Assert.Equal(7, spi.Login.BranchID);
            Assert.Equal("op1", spi.Login.OperatorID);
            Assert.Equal(20240610, spi.Login.TradingDay);
            Assert.Equal(42, spi.Login.SessionID);
            Assert.Equal("100", spi.Login.MaxOrderRef);
            Assert.Equal(0, spi.Info.ErrorID);
            Assert.Equal("ok", spi.Info.ErrorMsg);
            Assert.Equal(5, spi.RequestID);
            Assert.True(spi.IsLast);
        }

        [Fact]
        public unsafe void MissingRecordsReachTheCallbacksAsNull()
        {
            RecordingSpi spi = new RecordingSpi { Login = new TALBERIAInsRspOperLoginField(), Info = new TALBERIAInsRspInfoField() };
            CCLRHSInsMdSpi_impl* c = CallbackObject(spi);

            Module1.ImplOnRspOperLogin(c, null, null, 1, false);
            Module1.DeleteSpiImpl(c, 0u);
            Marshal.FreeHGlobal((IntPtr)c);

            Assert.Null(spi.Login);
            Assert.Null(spi.Info);
            Assert.False(spi.IsLast);
        }

        [Fact]
        public unsafe void RequestRecordsAreWrittenInTheNativeLayout()
        {
            TALBERIAInsReqDepthMarketDataField first = new TALBERIAInsReqDepthMarketDataField { ExchangeID = "CFFEX", InstrumentID = "IF2406" };
            TALBERIAInsReqDepthMarketDataField second = new TALBERIAInsReqDepthMarketDataField { ExchangeID = "F1", InstrumentID = null };

            IntPtr block = NativeRecord.Alloc(typeof(TALBERIAInsReqDepthMarketDataField), first, second);
            byte[] bytes = new byte[2 * 86];
            Marshal.Copy(block, bytes, 0, bytes.Length);
            Marshal.FreeHGlobal(block);

            Assert.Equal(86, NativeRecord.Size(typeof(TALBERIAInsReqDepthMarketDataField)));
            // The five-byte exchange field keeps four characters and its terminator.
            Assert.Equal("CFFE\0", Encoding.ASCII.GetString(bytes, 0, 5));
            Assert.Equal("IF2406\0", Encoding.ASCII.GetString(bytes, 5, 7));
            Assert.Equal("F1\0", Encoding.ASCII.GetString(bytes, 86, 3));
            Assert.Equal(0, bytes[86 + 5]);
        }

        private class Aligned
        {
            public sbyte Flag { get; set; }
            public double Price { get; set; }
            public int Volume { get; set; }
        }

        [Fact]
        public unsafe void NumbersAreAlignedToTheirSize()
        {
            byte* p = stackalloc byte[24];
            NativeRecord.Write(new Aligned { Flag = (sbyte)'1', Price = 2.5, Volume = 3 }, p);

            Assert.Equal(24, NativeRecord.Size(typeof(Aligned)));
            Assert.Equal((byte)'1', p[0]);
            Assert.Equal(2.5, *(double*)(p + 8));
            Assert.Equal(3, *(int*)(p + 16));
        }
    }
}
