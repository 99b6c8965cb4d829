using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Persistence.Database.SqlLite.Tests;
using Xunit;

namespace Prironor.Persistence.Tests
{
    [Collection("LocalDb")]
    public class SqlQueueServiceTests
    {
        private static readonly CallRecorder<IProtfTradDataService> data = new CallRecorder<IProtfTradDataService>();
        private static readonly CallRecorder<ISqlCallback> callback = new CallRecorder<ISqlCallback>();

        private readonly string account = Guid.NewGuid().ToString("N");
        private readonly SqlQueueService queue = SqlQueueService.GetInstance();

        public SqlQueueServiceTests()
        {
            queue.InitSqlService(data.Instance, callback.Instance);
        }

        [Fact]
        public void AQueuedInstructionIsStoredByTheInstructionServiceBeforeALaterSelect()
        {
            Instruction ins = new Instruction { CmdId = "Q" + account, UserId = account, ArbName = "IF spread" };

            queue.Add(ins, account, (int)ObjType.交易指令);

            List<Instruction> loaded = (List<Instruction>)queue.Select(account, (int)ObjType.交易指令);
            Assert.Equal("IF spread", Assert.Single(loaded).ArbName);
        }

        [Fact]
        public void ASortOrderIsWrittenAndReadThroughTheQueue()
        {
            List<UserCombSortItem> sort = new List<UserCombSortItem> { new UserCombSortItem { LocalID = 9, Index = 1 }, new UserCombSortItem { LocalID = 4, Index = 0 } };

            Assert.Equal(0, queue.UpdateSync(sort, "", (int)ObjType.UserCombCodeSort));

            List<UserCombSortItem> loaded = (List<UserCombSortItem>)queue.Select("", (int)ObjType.UserCombCodeSort);
            Assert.Equal(new long[] { 4, 9 }, loaded.Select(s => s.LocalID));
        }

        [Fact]
        public void ACombinationCodeIsStoredAndDeletedWithItsLegs()
        {
            RspQryHQSnapshot hq = new RspQryHQSnapshot { CombCodeId = "C1", CodeName = "IF跨期", CombTye = 'S' };
            hq.LeftLst = new List<ReqEntrustField> { new ReqEntrustField { EntrustCode = "IF2406", ExchangeType = "F3", Hedge = '1' } };
            hq.RigthLst = new List<ReqEntrustField> { new ReqEntrustField { EntrustCode = "IF2409", ExchangeType = "F3", Hedge = '1' } };
            SqlService.GetInstance().OpenConn();

            Assert.Equal(0, queue.AddSync(hq, account));
            Assert.Equal("IF2406_IF2409", Assert.Single(CombCodeService.GetInstance().Select(account)).Code);

            queue.AddSqlObj(new SqlOperation(account, hq, SqlType.删除, ObjType.自由组合));
            // A waiting call runs after the queued delete.
            queue.Select(account, (int)ObjType.组合);
            Assert.Empty(CombCodeService.GetInstance().Select(account));
            Assert.Empty(CCLeftService.GetInstance().Select(account, "C1"));
        }

        [Fact]
        public void AWriteThatNoServiceStoresFails()
        {
            Assert.Equal(-1, queue.AddSync(new CustomArbitrage(), account, 16));
            Assert.Null(queue.Select(account, (int)ObjType.自选));
        }

        [Fact]
        public void AFailedWriteIsReportedAndTheQueueGoesOn()
        {
            KLineInfo bar = new KLineInfo { Code = "IF2406", KLineType = KLinesType.一分钟, Date = 20240603, Time = 930 };
            Assert.Equal(0, queue.AddSync(bar, account));

            Assert.Equal(-1, queue.AddSync(bar, account));
            Assert.Equal(0, queue.UpdateSync(bar, account));
        }
    }
}
