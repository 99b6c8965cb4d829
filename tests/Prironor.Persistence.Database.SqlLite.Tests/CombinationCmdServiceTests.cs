using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Persistence.Database.SqlLite.Tests
{
    [Collection("LocalDb")]
    public class CombinationCmdServiceTests
    {
        private readonly string account = Guid.NewGuid().ToString("N");
        private readonly CallRecorder<IProtfTradDataService> data = new CallRecorder<IProtfTradDataService>();
        private readonly CombinationCmdService combCmds = CombinationCmdService.GetCombinationCmdServiceInstance();

        public CombinationCmdServiceTests()
        {
            SqlService.GetInstance().OpenConn();
            combCmds.InitCombCmd(data.Instance);
            TradeCmdService.GetInstance().InitTradeCmd(data.Instance);
        }

        private CombineCmd NewCmd(string combId)
        {
            return new CombineCmd { CombCmdId = Guid.NewGuid().ToString("N"), CombId = combId, CombName = "IF-IH", OpenAmount = 3, Status = CombStatus.建仓完成 };
        }

        [Fact]
        public void ACombinedInstructionIsStoredWithItsSubmittedInstructions()
        {
            CombineCmd cmd = NewCmd("C1");
            cmd.TradeCmdList.Add(new Instruction { CmdId = "sent" + account, UserId = account, Status = InsStatus.已报 });
            cmd.TradeCmdList.Add(new Instruction { CmdId = "new" + account, UserId = account });

            Assert.Equal(0, combCmds.AddCombCmd(account, cmd));

            CombineCmd loaded = Assert.Single(combCmds.SelectCombCmd(account));
            Assert.Equal(3, loaded.OpenAmount);
            Assert.Equal(CombStatus.建仓完成, loaded.Status);
            Assert.Equal(new object[] { "C1", loaded }, data.ArgsOf("LoadeLoaclArbIns").Single());
            Assert.Equal(new[] { "sent" + account }, TradeCmdService.GetInstance().Select(account).Select(i => i.CmdId).ToArray());
        }

        [Fact]
        public void AddingAStoredCombinedInstructionAgainUpdatesIt()
        {
            CombineCmd cmd = NewCmd("C1");
            combCmds.AddCombCmd(account, cmd);
            cmd.CloseAmount = 2;
            cmd.Status = CombStatus.平仓完成;

            combCmds.AddCombCmd(account, cmd);

            CombineCmd loaded = Assert.Single(combCmds.SelectCombCmd(account));
            Assert.Equal(2, loaded.CloseAmount);
            Assert.Equal(CombStatus.平仓完成, loaded.Status);
        }

        [Fact]
        public void ClearingReplacesTheOldSnapshotAndDropsOnlyTheClearedInstruction()
        {
            CombineCmd cleared = NewCmd("C1");
            CombineCmd kept = NewCmd("C2");
            combCmds.AddCombCmd(account, cleared);
            combCmds.AddCombCmd(account, kept);
            DataClearingService.GetInstance().DataClearing(account, cleared);
            cleared.OpenAmount = 5;

            DataClearingService.GetInstance().DataClearing(account, cleared);

            Assert.Equal(new object[] { 5 }, Column("select open_amount from clearingcomb where cmdid = @id", cleared.CombCmdId));
            Assert.Equal(new[] { cleared.CombCmdId, kept.CombCmdId }, combCmds.SelectCombCmd(account).Select(c => c.CombCmdId).ToArray());
        }

        [Fact]
        public void DeletingOneCombinedInstructionKeepsAnotherOfTheSameCombination()
        {
            CombineCmd deleted = new CombineCmd { CombCmdId = Guid.NewGuid().ToString("N"), CombId = "C1", OpenAmount = 1 };
            CombineCmd kept = new CombineCmd { CombCmdId = Guid.NewGuid().ToString("N"), CombId = "C1", OpenAmount = 2 };
            combCmds.AddCombCmd(account, deleted);
            combCmds.AddCombCmd(account, kept);

            combCmds.DeleteCombCmd(account, deleted);

            Assert.Equal(new[] { kept.CombCmdId }, combCmds.SelectCombCmd(account).Select(c => c.CombCmdId).ToArray());
        }

        [Fact]
        public void UpdatingACombinedInstructionLeavesTheSameIdOfAnotherAccountAlone()
        {
            string other = Guid.NewGuid().ToString("N");
            CombineCmd cmd = new CombineCmd { CombCmdId = Guid.NewGuid().ToString("N"), CombId = "C1", OpenAmount = 1 };
            combCmds.AddCombCmd(other, cmd);

            combCmds.UpDateCombCmd(account, cmd);

            Assert.Equal(new[] { cmd.CombCmdId }, combCmds.SelectCombCmd(other).Select(c => c.CombCmdId).ToArray());
            Assert.Equal(new[] { cmd.CombCmdId }, combCmds.SelectCombCmd(account).Select(c => c.CombCmdId).ToArray());
        }

        [Fact]
        public void AClearedInstructionComesBackWithItsNameAndHolds()
        {
            CombineCmd cmd = NewCmd("C1");
            cmd.ProductAccount = "P1";
            CombHold hold = new CombHold();
            hold.hold.EntrustCode = "IF2406";
            hold.hold.EntrustBs = '1';
            hold.hold.HoldAmount = 2;
            hold.hold.HoldIncome = 150;
            cmd.HoldDict.TryAdd("IF24061", hold);
            DataClearingService.GetInstance().DataClearing(account, cmd);
            DataClearingService.GetInstance().DataClearing(account, cmd);

            CombineCmd loaded = Assert.Single(DataClearingService.GetInstance().SelectDB(account));
            Assert.Equal(cmd.CombCmdId, loaded.CombCmdId);
            Assert.Equal("C1", loaded.CombId);
            Assert.Equal("IF-IH", loaded.CombName);
            Assert.Equal(3, loaded.OpenAmount);
            Assert.Equal(CombStatus.建仓完成, loaded.Status);
            RspQryHold loadedHold = Assert.Single(loaded.HoldDict.Values).hold;
            Assert.Equal(2, loadedHold.HoldAmount);
            Assert.Equal(150, loadedHold.HoldIncome);
        }

        private static object[] Column(string sql, string id)
        {
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
            using (SQLiteCommand command = new SQLiteCommand(sql, conn))
            {
                command.Parameters.AddWithValue("@id", id);
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    List<object> values = new List<object>();
                    while (reader.Read())
                    {
                        values.Add(reader[0]);
                    }
                    return values.ToArray();
                }
            }
        }
    }
}
