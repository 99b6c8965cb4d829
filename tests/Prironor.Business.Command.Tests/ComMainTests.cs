using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Business.Core.Tests;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Persistence.Database.SqlLite;
using Xunit;

namespace Prironor.Business.Command.Tests
{
    public class ComMainTests
    {
        private readonly ComMain command;

        public ComMainTests()
        {
            WpfTypes.Install();
            // The engine starts its withdrawal rounds on the login's notice, then takes the
            // instructions as they are published.
            command = ComMain.GetCommand();
            UcfContext.EventAggregator.Publish(new DataInitFinish { IsLoginFinsh = true }, false);
        }

        [Fact]
        public void AnOrderLeftBehindTheQuoteIsWithdrawnAndSentAgainAtTheQuote()
        {
            ConfigManager.GetInstance().BizConfig.IsAutoWithDraw = true;
            var hq = new RspQryHQSnapshot { Code = "cu2501", ExchangeType = "SHF", ProductType = '1', HqTypeCode = "cu", LastPx = 70000, BuyPx = 69990, SalePx = 70000, UpPx = 77000, DownPx = 63000 };
            PublicDataService.GetInstance().SetMarket("SHF", hq);
            PublicDataService.GetInstance().CodeTypeInfoDic["SHF"] = new ConcurrentDictionary<string, RspExchangeStatus> { ["cu"] = new RspExchangeStatus { ExchangeType = "SHF", CodeType = "cu", ReportFlag = '1' } };

            var ins = new Instruction { Count = 1 };
            ins.ReqList.Add(new ReqEntrustField { EntrustCode = "cu2501", ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 3, EntrustPrice = 70000 });
            UcfContext.EventAggregator.Publish(ins, false);
            Assert.True(SpinWait.SpinUntil(() => ins.OrderDict.Count == 1, 10000));
            SubInstruction sub = ins.SubInsDict.Values.Single();
            RspQryOrder sent = ins.OrderDict.Values.Single();
            Assert.Equal(70000, sent.EntrustPrice);

            // The counter accepts the order.
            command.RspEntrustRecv(new RspEntrust { EntrustReference = sent.EntrustReference, EntrustNo = 41 });
            command.RspQryOrderRecv(Report(sent.EntrustReference, 41, '2', 70000));
            Assert.Equal('2', ins.OrderDict[sent.EntrustReference].EntrustStatus);

            // The quote moves above the buy; once the order has waited its time it is withdrawn,
            // and the withdrawal's report sends the rest again at the quote.
            hq.SalePx = 70050;
            Assert.True(SpinWait.SpinUntil(() => sub.PollingNum > sub.WEtime, 15000));
            command.RspQryOrderRecv(Report(sent.EntrustReference, 41, '6', 70000));
            RspQryOrder again = ins.OrderDict.Values.Single(o => o.EntrustReference != sent.EntrustReference);
            Assert.Equal(70050, again.EntrustPrice);
            Assert.Equal(3, again.EntrustAmount);
            Assert.Equal('1', again.EntrustBs);
        }

        [Fact]
        public void AWithdrawalNobodyAskedForEndsTheInstruction()
        {
            var ins = new Instruction { Count = 1 };
            ins.ReqList.Add(new ReqEntrustField { EntrustCode = "al2501", ExchangeType = "SHF", EntrustBs = '2', EntrustKp = '1', EntrustAmount = 2, EntrustPrice = 20000 });
            UcfContext.EventAggregator.Publish(ins, false);
            Assert.True(SpinWait.SpinUntil(() => ins.OrderDict.Count == 1, 10000));
            RspQryOrder sent = ins.OrderDict.Values.Single();

            command.RspEntrustRecv(new RspEntrust { EntrustReference = sent.EntrustReference, EntrustNo = 42 });
            command.RspQryOrderRecv(Report(sent.EntrustReference, 42, '6', 20000, "al2501", '2'));
            Assert.Single(ins.OrderDict);
            // Withdrawing at once; with every order final and nothing filled, withdrawn.
            Assert.True(SpinWait.SpinUntil(() => ins.Status == InsStatus.已撤, 10000));
            Assert.Equal(100, ins.Percent);
        }

        [Fact]
        public void AnInstructionIsStoredUnderTheOperatorAndRestoredAtTheNextLogin()
        {
            LocalStore.Open();
            // The operator the login names, and its trade day.
            UserLoginMgr.GetInstance().MainOperatorNo = "op35";
            PBoxContext.TradeDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            var ins = new Instruction { Count = 1 };
            ins.ReqList.Add(new ReqEntrustField { EntrustCode = "ni2501", ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 2, EntrustPrice = 120000 });
            UcfContext.EventAggregator.Publish(ins, false);

            // Started again: the login reads the operator's instructions, the executor restores them.
            Assert.True(SpinWait.SpinUntil(() => (SqlQueueService.GetInstance().Select("op35", (int)ObjType.交易指令) as List<Instruction>).Any(i => i.CmdId == ins.CmdId), 10000));
            PubData.LoadData(ClientService.GetInstance().CurOperatorNo);
            Instruction restored = PubData.GetInsByCmdId(ins.CmdId);
            Assert.NotSame(ins, restored);
            Assert.Equal("op35", restored.UserId);
            ReqEntrustField req = restored.ReqList.Single();
            Assert.Equal("ni2501", req.EntrustCode);
            Assert.Equal(2, req.EntrustAmount);
            Assert.Single(restored.SubInsDict);
        }

        [Fact]
        public void EachLaterOrderReportIsRecorded()
        {
            RspQryOrder sent = Sent("zn2501", 61, out Instruction ins);
            command.RspQryOrderRecv(Report(sent.EntrustReference, 61, '2', 20000, sent.EntrustCode));
            command.RspQryOrderRecv(Report(sent.EntrustReference, 61, '7', 20000, sent.EntrustCode));
            Assert.Equal('7', ins.OrderDict[sent.EntrustReference].EntrustStatus);
            command.RspQryOrderRecv(Report(sent.EntrustReference, 61, '8', 20000, sent.EntrustCode));
            Assert.Equal('8', ins.OrderDict[sent.EntrustReference].EntrustStatus);
        }

        [Fact]
        public void AFailedResponseAfterTheOrderWasVoidedIsRecordedAsAFailure()
        {
            RspQryOrder sent = Sent("pb2501", 62, out Instruction ins);
            command.RspQryOrderRecv(Report(sent.EntrustReference, 62, '9', 20000, sent.EntrustCode));
            Assert.Empty(ins.OrderDict);

            command.RspEntrustRecv(new RspEntrust { EntrustReference = sent.EntrustReference, EntrustNo = 62, ErrorNo = -1, ErrorInfo = "rejected" });
            Assert.Equal(-1, ins.FailDict[sent.EntrustReference].ErrorNo);
        }

        /// <summary>
        /// Publishes a one-order instruction for 3 lots of the code at 20000 and has the counter
        /// accept the order it sends under the given number.
        /// </summary>
        private RspQryOrder Sent(string code, int entrustNo, out Instruction ins)
        {
            ins = new Instruction { Count = 1 };
            ins.ReqList.Add(new ReqEntrustField { EntrustCode = code, ExchangeType = "SHF", EntrustBs = '1', EntrustKp = '1', EntrustAmount = 3, EntrustPrice = 20000 });
            UcfContext.EventAggregator.Publish(ins, false);
            Instruction published = ins;
            Assert.True(SpinWait.SpinUntil(() => published.OrderDict.Count == 1, 10000));
            RspQryOrder sent = ins.OrderDict.Values.Single();
            command.RspEntrustRecv(new RspEntrust { EntrustReference = sent.EntrustReference, EntrustNo = entrustNo });
            return sent;
        }

        private static RspQryOrder Report(string reference, int entrustNo, char status, double price, string code = "cu2501", char bs = '1')
        {
            return new RspQryOrder { EntrustReference = reference, EntrustNo = entrustNo, EntrustStatus = status, EntrustCode = code, ExchangeType = "SHF", EntrustBs = bs, EntrustKp = '1', EntrustAmount = 3, EntrustPrice = price };
        }
    }
}
