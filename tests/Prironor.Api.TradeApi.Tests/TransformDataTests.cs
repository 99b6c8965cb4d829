using System;
using System.Collections.Generic;
using CLRHSInsTraderApi;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.TradeApi.FutuImpl;
using Prironor.Api.Ufx.Response;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Api.TradeApi.Tests
{
    public class TransformDataTests
    {
        [Fact]
        public void FuturesOptionContractBecomesASnapshotWithItsUnderlyingAndAMinimumLotOfOne()
        {
            var contract = new Rsp330851 { FutuCode = "m2505-C-3000", ExchangeType = "DCE", FutuPriceStep = 0.5, MinLimitedAmount = 0, FutuProductType = '8' };

            RspQryHQSnapshot snapshot = TransformData.FutuCodeInfoToHQCode(contract);

            Assert.Equal("m2505-C-3000", snapshot.Code);
            Assert.Equal(0.5, snapshot.TickSize);
            Assert.Equal(0.5, snapshot.PriceStep);
            Assert.Equal(1, snapshot.MinLimitedAmount);
            Assert.Equal("m2505", snapshot.UnderlyingCode);
            Assert.Equal(BusiType.BusiFutu, snapshot.BusiType);
        }

        [Fact]
        public void CombinationOrderPushHasNoDirectionAndItsReportNumberAsConfirmation()
        {
            var push = new Push23 { StockCode = "600000", EntrustBs = '2', EntrustNo = 15, ReportNo = 4021 };

            PushOrderRtn order = push.TransformUfx();

            Assert.Equal("600000", order.Code);
            Assert.Equal('2', order.EntrustBs);
            Assert.Equal(15, order.EntrustNo);
            Assert.Equal('\0', order.FuturesDirection);
            Assert.Equal('-', order.HedgeType);
            Assert.Equal("4021", order.ConfirmId);
        }

        [Fact]
        public void FuturesOptionCodeWithoutADashStillBecomesASnapshot()
        {
            var contract = new Rsp330851 { FutuCode = "SR505C6000", ExchangeType = "CZCE", FutuPriceStep = 0.5, FutuProductType = '8' };

            RspQryHQSnapshot snapshot = TransformData.FutuCodeInfoToHQCode(contract);

            Assert.Equal("SR505C6000", snapshot.Code);
            Assert.Equal('8', snapshot.ProductType);
            Assert.Equal(0.5, snapshot.PriceStep);
        }

        private static HSInsTraderSpi_Impl Spi(DelegateContainer container)
        {
            return new HSInsTraderSpi_Impl(container, new UserBase { AccountID = "acc" }, new ServerConfig());
        }

        [Fact]
        public void BillReplyWithoutResponseInfoStillReachesTheCaller()
        {
            var container = new DelegateContainer();
            var got = new List<RspBillInfoQry>();
            container.AddOnReceivedCallbackHandler("7", new DelegateInfo(new Action<RspBillInfoQry, bool>((rsp, last) => got.Add(rsp)), 7));

            Spi(container).OnRspQryBillContent(new TALBERIAInsRspQryBillContentField { AccountID = "acc", BillContent = "bill of the day" }, null, 7, true);

            RspBillInfoQry bill = Assert.Single(got);
            Assert.Equal(0, bill.ErrorNo);
            Assert.Equal(7, bill.RequestID);
            Assert.Equal("bill of the day", bill.CheckTabData);
        }

        [Fact]
        public void HistoryDeliveryOfAnOptionKeepsTheOptionCode()
        {
            var container = new DelegateContainer();
            var got = new List<RspHisDeliver>();
            container.AddOnReceivedCallbackHandler("8", new DelegateInfo(new Action<RspHisDeliver, bool>((rsp, last) => got.Add(rsp)), 8));

            Spi(container).OnRspQryHisDeliver(new TALBERIAInsRspQryHisDeliverField { InstrumentID = "m2505-C-3000", UnderlyingInstrID = "m2505" }, new TALBERIAInsRspInfoField(), 8, true);

            Assert.Equal("m2505-C-3000", Assert.Single(got).StockCode);
            Assert.Equal("m2505", got[0].UnderlyingCode);
        }

        [Fact]
        public void LastMarginRowIsMarkedLastOnlyAfterItsShortSide()
        {
            var container = new DelegateContainer();
            var got = new List<KeyValuePair<char, bool>>();
            container.AddOnReceivedCallbackHandler("9", new DelegateInfo(new Action<RspFutuQryMarginInfo, bool>((rsp, last) => got.Add(new KeyValuePair<char, bool>(rsp.EntrustBs, last))), 9));
            var row = new TALBERIAInsRspQryMarginField { AccountID = "acc", InstrumentID = "cu2505", LongMargin = 1000, ShortMargin = 1200 };

            Spi(container).OnRspQryMargin(row, new TALBERIAInsRspInfoField(), 9, true);

            Assert.Equal(new[] { new KeyValuePair<char, bool>('1', false), new KeyValuePair<char, bool>('2', true) }, got);
        }

        [Fact]
        public void FailedSnapshotReplyReachesTheCallerWithItsErrorAndTheLastMark()
        {
            var container = new DelegateContainer();
            var got = new List<KeyValuePair<RspQryHQSnapshot, bool>>();
            container.AddOnReceivedCallbackHandler("10", new DelegateInfo(new Action<RspQryHQSnapshot, bool>((rsp, last) => got.Add(new KeyValuePair<RspQryHQSnapshot, bool>(rsp, last))), 10));

            Spi(container).OnRspQryDepthMarketData(null, new TALBERIAInsRspInfoField { ErrorID = 31, ErrorMsg = "no such instrument" }, 10, true);

            KeyValuePair<RspQryHQSnapshot, bool> reply = Assert.Single(got);
            Assert.Equal(31, reply.Key.ErrorNo);
            Assert.Equal("no such instrument", reply.Key.ErrorInfo);
            Assert.Equal(10, reply.Key.RequestID);
            Assert.True(reply.Value);
        }
    }
}
