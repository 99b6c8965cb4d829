using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using Xunit;

namespace StrategicPortfolioManagement.Tests
{
    [Collection("ClientService")]
    public class StrategyOrderTests : IDisposable
    {
        private readonly string managementHandleId = StrategicManagementViewModel.currentHandleId;

        public StrategyOrderTests()
        {
            // The orders tell the strategy list to reload; a list another test opened needs the
            // WPF dispatcher, which does not run here, so they are told under an id of their own.
            StrategicManagementViewModel.currentHandleId = Guid.NewGuid().ToString("N");
        }

        public void Dispose()
        {
            StrategicManagementViewModel.currentHandleId = managementHandleId;
        }

        /// <summary>
        /// A checked leg of the underlying 510050; its total is its amount unless one is given.
        /// </summary>
        private static OneKeyStrategyModel Row(string code, int direction, double amount, string oc = null, double? total = null)
        {
            return new OneKeyStrategyModel { IsCheck = true, OptionCode = code, CategoryCode = "510050", DirectionType = direction, OrderAmount = amount, OrderTotalAmount = total ?? amount, EntrustOc = oc };
        }

        private static CommonEntrustReturn Failed()
        {
            return new CommonEntrustReturn { ErroNo = -1 };
        }

        [Fact]
        public void AFillAddsToTheLegsItOrdersAndAFailedLegIsRolledBack()
        {
            int id = StrategyDb.SaveStrategy(Guid.NewGuid().ToString("N"));
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10000001", entrust_bs = 1, theory_hold_amount = 2, entrust_token = "old1" });
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10000002", entrust_bs = 2, theory_hold_amount = 2, entrust_token = "old2" });
            var fill = new StrategiesFillViewModel { OneKeyTotalNumInfo = new TotalNum { OneKeyTotalNum = 1 } };
            fill.OneKeyETFDataColletcion.Add(Row("10000001", 1, 3));
            fill.OneKeyETFDataColletcion.Add(Row("10000002", 2, 4));

            fill.UpdateStrategies(id);

            List<StrategyRecord> records = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id);
            StrategyRecord call = records.Single(r => r.option_code == "10000001");
            Assert.Equal(5, call.theory_hold_amount);
            Assert.Equal(fill.OneKeyETFDataColletcion[0].EntrustToken, call.entrust_token);
            Assert.StartsWith(id.ToString(), call.entrust_token);
            Assert.Equal(6, records.Single(r => r.option_code == "10000002").theory_hold_amount);

            // The put's order failed: only its leg goes back to the amount and token it had.
            fill.UpdateBackStrategies(new Dictionary<string, CommonEntrustReturn> { { "10000001", new CommonEntrustReturn() }, { "10000002", Failed() } });

            records = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id);
            Assert.Equal(5, records.Single(r => r.option_code == "10000001").theory_hold_amount);
            StrategyRecord put = records.Single(r => r.option_code == "10000002");
            Assert.Equal(2, put.theory_hold_amount);
            Assert.Equal("old2", put.entrust_token);
        }

        [Fact]
        public void AReplaceOpensANewLegAndClosesAnOldOneAndFailedOrdersTakeThemOutAgain()
        {
            int id = StrategyDb.SaveStrategy(Guid.NewGuid().ToString("N"));
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10000001", entrust_bs = 1, theory_hold_amount = 2, choose_hold_amount = 2 });
            var replace = new StrategiesReplaceViewModel();
            replace.OneKeyETFDataDetailColletcion = new ObservableCollection<OneKeyStrategyModel> { Row("10000003", 1, 2, "O"), Row("10000001", 2, 2, "C") };

            replace.UpdateStrategies(id);

            StrategyRecord opened = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id).Single(r => r.option_code == "10000003");
            Assert.Equal(2, opened.theory_hold_amount);
            Assert.Equal(0, opened.choose_hold_amount);
            StrategyRecordHedge closing = Assert.Single(ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(id));
            Assert.Equal("10000001", closing.option_code);
            Assert.Equal(2, closing.entrust_bs);
            Assert.Equal(2, closing.theory_hold_amount);

            var failed = new Dictionary<string, CommonEntrustReturn> { { "10000003", Failed() }, { "10000001", Failed() } };
            replace.UpdateBackOStrategies(failed, id);
            replace.UpdateBackCStrategies(failed, id);

            // The opened leg is written back with nothing in it; the closing hedge is deleted.
            List<StrategyRecord> records = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(id);
            Assert.Equal(0, records.Single(r => r.option_code == "10000003").theory_hold_amount);
            Assert.Equal(2, records.Single(r => r.option_code == "10000001").theory_hold_amount);
            Assert.Empty(ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(id));
        }

        [Fact]
        public void AFillSavesTheStrategyWithItsOrderQuantityGrownByTheCopies()
        {
            int id = StrategyDb.SaveStrategy(Guid.NewGuid().ToString("N"));
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10000001", entrust_bs = 1, theory_hold_amount = 2 });
            var fill = new StrategiesFillViewModel { OneKeyTotalNumInfo = new TotalNum { OneKeyTotalNum = 2 } };
            fill.OneKeyETFDataColletcion.Add(Row("10000001", 1, 1, total: 2));

            fill.UpdateStrategies(id);

            // The strategy was saved with 1 copy; 2 more are filled in.
            Assert.Equal(3, ClientStrategyCRUD.SelectStrategyByStrategyId(id).order_quantity);
        }
    }
}
