using System;
using System.Linq;
using System.Threading;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Persistence.Database.SqlLite.Tests
{
    [Collection("LocalDb")]
    public class TradeCmdServiceTests
    {
        private readonly string account = Guid.NewGuid().ToString("N");
        private readonly CallRecorder<IProtfTradDataService> data = new CallRecorder<IProtfTradDataService>();

        public TradeCmdServiceTests()
        {
            SqlService.GetInstance().OpenConn();
            TradeCmdService.GetInstance().InitTradeCmd(data.Instance);
        }

        private Instruction NewInstruction(string failReference)
        {
            Instruction ins = new Instruction { CmdId = Guid.NewGuid().ToString("N"), UserId = account, ArbName = "IF spread", Status = InsStatus.部成, ArbBasis = 12.5 };
            ins.ReqList.Add(new ReqEntrustField { EntrustCode = "IF2406", EntrustReference = "r1", EntrustBs = '1', EntrustAmount = 2, EntrustPrice = 3500.2, FundAccount = "F1" });
            ins.FailDict.TryAdd(failReference, new RspEntrust { EntrustReference = failReference, EntrustCode = "IF2409", ErrorNo = 12, ErrorInfo = "资金不足" });
            return ins;
        }

        [Fact]
        public void AnInstructionComesBackWithItsEntrustsAndFailedEntrusts()
        {
            Instruction ins = NewInstruction("r2");
            Assert.Equal(0, TradeCmdService.GetInstance().Add(account, ins));

            Instruction loaded = Assert.Single(TradeCmdService.GetInstance().Select(account));
            Assert.Equal(ins.CmdId, loaded.CmdId);
            Assert.Equal(InsStatus.部成, loaded.Status);
            Assert.Equal(12.5, loaded.ArbBasis);
            ReqEntrustField req = Assert.Single(loaded.ReqList);
            Assert.Equal("IF2406", req.EntrustCode);
            Assert.Equal('1', req.EntrustBs);
            Assert.Equal(3500.2, req.EntrustPrice);
            Assert.Equal("F1", req.FundAccount);
            Assert.Equal("资金不足", loaded.FailDict["r2"].ErrorInfo);
            Assert.Same(loaded, data.ArgsOf("SetTradeCmd").Single()[1]);
        }

        [Fact]
        public void AddingAStoredInstructionAgainReplacesItsFailedEntrusts()
        {
            Instruction ins = NewInstruction("r2");
            TradeCmdService.GetInstance().Add(account, ins);
            ins.FailDict.Clear();
            ins.FailDict.TryAdd("r3", new RspEntrust { EntrustReference = "r3", ErrorNo = 7 });
            ins.Status = InsStatus.完成;

            Assert.Equal(0, TradeCmdService.GetInstance().Add(account, ins));

            Instruction loaded = Assert.Single(TradeCmdService.GetInstance().Select(account));
            Assert.Equal(InsStatus.完成, loaded.Status);
            Assert.Equal(new[] { "r3" }, loaded.FailDict.Keys.ToArray());
            Assert.Single(loaded.ReqList);
        }

        [Fact]
        public void AHistoryInstructionIsNotUpdated()
        {
            Instruction ins = NewInstruction("r2");
            TradeCmdService.GetInstance().Add(account, ins);
            ins.Status = InsStatus.HISTORY;

            Assert.Equal(0, TradeCmdService.GetInstance().Update(account, ins));

            Assert.Equal(InsStatus.部成, TradeCmdService.GetInstance().Select(account).Single().Status);
        }

        [Fact]
        public void DeletingAMasterInstructionRemovesIt()
        {
            Instruction ins = NewInstruction("r2");
            ins.CombArbCmdId = ins.CmdId;
            TradeCmdService.GetInstance().Add(account, ins);

            TradeCmdService.GetInstance().Delete(account);

            Assert.Empty(TradeCmdService.GetInstance().Select(account));
        }

        [Fact]
        public void AThreadGetsItsConnectionWhenItFirstAsks()
        {
            int result = -1;
            Thread thread = new Thread(() => result = TradeCmdService.GetInstance().Add(account, NewInstruction("r2")));
            thread.Start();
            thread.Join();

            Assert.Equal(0, result);
            Assert.Single(TradeCmdService.GetInstance().Select(account));
        }
    }
}
