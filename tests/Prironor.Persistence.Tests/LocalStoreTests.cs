using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading.Tasks;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.DataModel.TradeCmd;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Persistence.Database.SqlLite.Tests;
using Xunit;

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks the method the compiler calls when this test assembly is first used (net48 lacks the type).</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Prironor.Persistence.Tests
{
    /// <summary>
    /// What the program writes to the local store through the queue, and reads back.
    /// </summary>
    [Collection("LocalDb")]
    public class LocalStoreTests
    {
        private const int Day = 20240603;

        private readonly CallRecorder<IProtfTradDataService> data = new CallRecorder<IProtfTradDataService>();
        private readonly string account = Guid.NewGuid().ToString("N");
        private readonly SqlQueueService queue = SqlQueueService.GetInstance();

        /// <summary>
        /// Mono has no WPF: a condition keeps a Visibility field (PresentationCore), so the class only
        /// loads when a type of that name can be found.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void WpfVisibility()
        {
            AssemblyBuilder core = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationCore"), AssemblyBuilderAccess.Run);
            EnumBuilder visibility = core.DefineDynamicModule("PresentationCore").DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(int));
            visibility.DefineLiteral("Visible", 0);
            visibility.DefineLiteral("Collapsed", 2);
            visibility.CreateType();
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "PresentationCore" ? core : null;
        }

        public LocalStoreTests()
        {
            queue.InitSqlService(data.Instance, new CallRecorder<ISqlCallback>().Instance);
        }

        private static ConditionInfo NewCondition()
        {
            return new ConditionInfo(BooksType.condition) { ConditionID = "CID" + Guid.NewGuid().ToString("N"), EntrustCode = "rb2510", ExchangeType = "SHF", LastExpress = ">=", LastPriceEx = 3600, EntrustBs = '1', EntrustPrice = "3601", EntrustAmount = 2, CDStatu = ConditionStatu.run, TriggerTime = new DateTime(2024, 6, 3, 9, 30, 5) };
        }

        private static UserCombContractModel NewUserComb(long localId)
        {
            UserCombContractModel comb = new UserCombContractModel { LocalID = localId, CombCode = "IF-IH" + localId, CombName = "股指跨品种", SpreadFormula = "A-B", MinPriceStep = 0.2 };
            comb.AddUserCombLeg(new UserCombLegModel { LocalID = localId, Contract = "IF2406", ExchangeType = "CFF", Direction = '1' });
            comb.AddUserCombLeg(new UserCombLegModel { LocalID = localId, Contract = "IH2406", ExchangeType = "CFF", Direction = '2', OrderCommand = OrderCommand.Market });
            return comb;
        }

        private static TradeCmd NewTradeCmd(int sequence)
        {
            return new TradeCmd { CmdId = "L" + Day + sequence.ToString("D6"), InitDate = Day, Sequence = sequence, EntrustCode = "IF2406", ExchangeType = "CFF", EntrustBs = '1', EntrustAmount = 4, RunStatus = (char)CmdRunStatus.Running, ExtraParam = new byte[] { 1, 2 }, ExtraParamLen = 2 };
        }

        private static T OnNewThread<T>(Func<T> work)
        {
            return Task.Factory.StartNew(work, TaskCreationOptions.LongRunning).Result;
        }

        [Fact]
        public void AConditionalOrderIsSavedChangedAndHandedToTheDataServiceWhenSelected()
        {
            ConditionInfo info = NewCondition();
            queue.Add(info, account, (int)ObjType.条件单);
            info.CDStatu = ConditionStatu.trigged;
            info.ConditionOrderRef = "R7";
            queue.Update(info, account, (int)ObjType.条件单);

            ConditionInfo loaded = Assert.Single((List<ConditionInfo>)queue.Select(account, (int)ObjType.条件单));
            Assert.Equal(info.ConditionID, loaded.ConditionID);
            Assert.Equal(ConditionStatu.trigged, loaded.CDStatu);
            Assert.Equal("R7", loaded.ConditionOrderRef);
            Assert.Equal('1', loaded.EntrustBs);
            Assert.Equal(3600, loaded.LastPriceEx);
            Assert.Equal(info.TriggerTime, loaded.TriggerTime);
            Assert.Same(loaded, data.ArgsOf("SetConditionInfo").Single()[1]);

            queue.Delete(info, account, (int)ObjType.条件单);
            Assert.Empty((List<ConditionInfo>)queue.Select(account, (int)ObjType.条件单));
        }

        [Fact]
        public void AUserCombinationIsStoredWithItsLegsReplacedAndDeleted()
        {
            long localId = DateTime.Now.Ticks;
            queue.AddSync(NewUserComb(localId), "", (int)ObjType.自由组合);
            UserCombContractModel changed = NewUserComb(localId);
            changed.CombName = "改名";
            changed.legsDict.Remove("IH2406-2");
            queue.UpdateSync(changed, "", (int)ObjType.自由组合);

            UserCombContractModel loaded = Assert.Single((List<UserCombContractModel>)queue.Select(account, (int)ObjType.自由组合), c => c.LocalID == localId);
            Assert.Equal("改名", loaded.CombName);
            Assert.Equal("A-B", loaded.SpreadFormula);
            Assert.Equal("IF2406", Assert.Single(loaded.GetUserCombLegList()).Contract);

            queue.Delete(changed, "", (int)ObjType.自由组合);
            Assert.DoesNotContain((List<UserCombContractModel>)queue.Select(account, (int)ObjType.自由组合), c => c.LocalID == localId);
        }

        [Fact]
        public void ALocalTradeCommandIsStoredWithItsRunStatusAndItsLegOrderWithItsFill()
        {
            queue.UpdateSync(new CmdUpdateParam { UpdateType = UpdateType.InitDate, Param = Day }, "", (int)ObjType.TradeCmd);
            TradeCmd cmd = NewTradeCmd(7);
            queue.AddSync(cmd, account, (int)ObjType.TradeCmd);
            cmd.RunStatus = (char)CmdRunStatus.Pause;
            cmd.EntrustCode = "not a run-status column";
            queue.Update(new CmdUpdateParam { UpdateType = UpdateType.UpdateTradeCmdRunStatus, Param = cmd }, account, (int)ObjType.TradeCmd);
            CmdLegEntrustInfo leg = new CmdLegEntrustInfo { CmdId = cmd.CmdId, ChildCmdId = cmd.CmdId + "_1", EntrustCode = "IF2406", EntrustAmount = 4, EntrustStatus = '2' };
            queue.AddSync(leg, account, (int)ObjType.TradeCmdEntrust);
            leg.BusinessAmount = 4;
            leg.EntrustStatus = '8';
            queue.Add(leg, account, (int)ObjType.TradeCmdEntrust);

            Assert.Equal(7, queue.Select(account, (int)ObjType.TradeCmdLastSequence, Day));
            TradeCmd loaded = Assert.Single((List<TradeCmd>)queue.Select(account, (int)ObjType.TradeCmd, new QryCmdAddition()));
            Assert.Equal((char)CmdRunStatus.Pause, loaded.RunStatus);
            Assert.Equal("IF2406", loaded.EntrustCode);
            Assert.Equal(cmd.CmdId, loaded.PositionStr);
            Assert.Equal(new byte[] { 1, 2 }, loaded.ExtraParam);
            CmdLegEntrustInfo loadedLeg = Assert.Single((List<CmdLegEntrustInfo>)queue.Select(account, (int)ObjType.TradeCmdLegEntrust, new QryCmdAddition { CmdId = cmd.CmdId }));
            Assert.Equal(4, loadedLeg.BusinessAmount);
            Assert.Equal('8', loadedLeg.EntrustStatus);
            Assert.Empty((List<CmdLegEntrustInfo>)queue.Select(account, (int)ObjType.TradeCmdLegEntrust, new QryCmdAddition { CmdId = cmd.CmdId, PositionStr = loadedLeg.PositionStr }));
        }

        [Fact]
        public void AfterARestartTheStoreGivesBackWhatWasWrittenAndStopsTheCommandsLeftRunning()
        {
            ConditionInfo info = NewCondition();
            queue.AddSync(info, account, (int)ObjType.条件单);
            long localId = DateTime.Now.Ticks;
            queue.AddSync(NewUserComb(localId), "", (int)ObjType.自由组合);
            queue.UpdateSync(new CmdUpdateParam { UpdateType = UpdateType.InitDate, Param = Day }, "", (int)ObjType.TradeCmd);
            queue.AddSync(NewTradeCmd(8), account, (int)ObjType.TradeCmd);
            queue.AddSync(new CmdLegEntrustInfo { CmdId = NewTradeCmd(8).CmdId, ChildCmdId = "c1", EntrustAmount = 4 }, account, (int)ObjType.TradeCmdEntrust);
            // The watchlist writes pages on a thread of its own.
            UserCombPageModel page = new UserCombPageModel { PageName = "自选", AccountID = account };
            page.UserCustomHqInfos.Add(new SelfHqInfo { Code = "rb2510", ExchangeType = "SHF" });
            Assert.True(OnNewThread(() => UserCombHQSelectionSqlLiteService.GetInstance().InsertUserCombPage(page) && UserCombHQSelectionSqlLiteService.GetInstance().InsertCombPageHQ(page)));

            // A new connection reads the file as the next start does.
            OnNewThread(() =>
            {
                LocalTradeCmdService commands = LocalTradeCmdService.GetInstance();
                Assert.Equal(info.ConditionID, Assert.Single(ConditionService.GetInstance().Select(account)).ConditionID);
                Assert.Equal(2, UserCombContractService.GetInstance().Select().Single(c => c.LocalID == localId).GetUserCombLegList().Count);
                commands.UpdateTradeCmd(account, new CmdUpdateParam { UpdateType = UpdateType.SetAllStop });
                Assert.Equal(8, commands.GetLastCmdSequence(Day));
                Assert.Equal((char)CmdRunStatus.Stoped, Assert.Single(commands.SelectTradeCmd(account, new QryCmdAddition())).RunStatus);
                Assert.Equal(4, Assert.Single(commands.SelectLegEntrust(account, new QryCmdAddition())).EntrustAmount);
                Assert.Equal("rb2510", Assert.Single(Assert.Single(UserCombHQSelectionSqlLiteService.GetInstance().SelectAllCombPage(account)).UserCustomHqInfos).Code);
                SqlService.GetInstance().CloseConn();
                return 0;
            });
        }

        [Fact]
        public void ARecordWithoutAnAccountIsRefused()
        {
            Assert.Equal(-1, queue.AddSync(NewCondition(), "", (int)ObjType.条件单));
            Assert.Equal(-1, queue.AddSync(NewTradeCmd(9), "", (int)ObjType.TradeCmd));
            Assert.Equal(-1, queue.AddSync(new CmdLegEntrustInfo { CmdId = "L1", ChildCmdId = "c9" }, "", (int)ObjType.TradeCmdEntrust));
        }
    }
}
