using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Tests;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using QUABERIX.Common.Models;
using StrategicPortfolioManagement.Tests;
using Xunit;

namespace T2Interface.Tests
{
    [Collection("ClientService")]
    public class TradeInterImplTests
    {
        /// <summary>
        /// A screen registered under its page id.
        /// </summary>
        private class Page : IHandle<Dictionary<string, object>>
        {
            public readonly BlockingCollection<Dictionary<string, object>> Received = new BlockingCollection<Dictionary<string, object>>();

            public void MsgHandle(Dictionary<string, object> value, string srcHandleID = null)
            {
                Received.Add(new Dictionary<string, object>(value));
            }
        }

        private readonly TradeServerFixture trade;

        public TradeInterImplTests(TradeServerFixture trade)
        {
            this.trade = trade;
        }

        [Fact]
        public void AnOrderOfAPageBecomesACommandAndItsCancelReachesThatPage()
        {
            Assert.Equal(0, trade.Login("op1", TradeServerFixture.Password).ErrorNo);
            // The account of the T2 stand-in is the option account the screens trade with.
            trade.WaitLoginFinished("op1").BusiType = BusiType.BusiSopt;
            // As the start does once logged in: the commands' leg orders are matched to the counter's orders.
            CMDCoreDataService.GetInstance().Init();
            int id = StrategyDb.SaveStrategy("op1");
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10000001", entrust_bs = 1, theory_hold_amount = 3, entrust_token = "fill" + id });
            ITradeInterface t2 = TradeUtility.getInstance();
            var page = new Page();
            var other = new Page();
            UcfContext.EventAggregator.Subscribe(page, "StrategiesFill");
            UcfContext.EventAggregator.Subscribe(other, "StrategiesPut");
            t2.GetEvent("StrategiesFill");
            string pageId = "StrategiesFill_" + id;
            PublicDataService.GetInstance().SetMarket("SHO", new RspQryHQSnapshot { Code = "10000001", ExchangeType = "SHO", LastPx = 0.2 });

            Dictionary<string, CommonEntrustReturn> sent = t2.sendEntrust(new List<CommonEntrustInfo>
            {
                new CommonEntrustInfo("op1", "10000001", 3, 0.1, '1', 'O', "SHO", "fill" + id)
            }, null, true, pageId);

            Assert.Equal(0, sent["10000001"].ErroNo);
            CmdEntrustRel order = Assert.Single(CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId(pageId, 0, "op1"));
            Assert.Equal("op1", order.client_id);
            Assert.False(string.IsNullOrEmpty(order.cmd_id));
            // The local command frame sends the command's order to the counter.
            Assert.True(SpinWait.SpinUntil(() => ClientService.GetInstance().GetAllOrders("").Any(o => o.CmdId == order.cmd_id && o.EntrustCode == "10000001" && o.EntrustAmount == 3), 10000));

            // Closing the page's unfilled commands cancels the 3 lots; the page learns of it.
            t2.CloseUnDealCmdByPageId(pageId);

            Assert.True(page.Received.TryTake(out Dictionary<string, object> message, 10000));
            Assert.Equal(1, message["statuNo"]);
            Assert.Equal("fill" + id, message["entrustReference"]);
            Assert.Equal(id, ((StrategyRecord)message["callModel"]).strategy_id);
            Assert.Empty(other.Received);
            // The command is done with.
            Assert.Equal(1, CmdEntrustRelCRUD.SelectCmdEntrustRelByCmdId(order.cmd_id, "op1").request_status);
        }

        [Fact]
        public void ARefusedEntrustOfACodeStaysReportedWhenALaterEntrustOfThatCodeIsSent()
        {
            UserBase user = ClientService.GetInstance().GetAllLoginUser().FirstOrDefault(u => u.AccountID == "op1");
            if (user == null)
            {
                Assert.Equal(0, trade.Login("op1", TradeServerFixture.Password).ErrorNo);
                user = trade.WaitLoginFinished("op1");
            }
            user.BusiType = BusiType.BusiSopt;
            CMDCoreDataService.GetInstance().Init();
            StrategyDb.CreateSchema();
            PublicDataService.GetInstance().SetMarket("SHO", new RspQryHQSnapshot { Code = "10000002", ExchangeType = "SHO", LastPx = 0.2 });

            // Two legs of one code in one batch: the first, with no amount, is refused; the second goes out.
            Dictionary<string, CommonEntrustReturn> sent = TradeUtility.getInstance().sendEntrust(new List<CommonEntrustInfo>
            {
                new CommonEntrustInfo("op1", "10000002", 0, 0.1, '1', 'O', "SHO", "batch1"),
                new CommonEntrustInfo("op1", "10000002", 4, 0.1, '1', 'O', "SHO", "batch2")
            }, null, false, "BatchPage");

            Assert.NotEqual(0, Assert.Single(sent).Value.ErroNo);
            Assert.True(SpinWait.SpinUntil(() => ClientService.GetInstance().GetAllOrders("").Any(o => o.EntrustCode == "10000002" && o.EntrustAmount == 4), 10000));
        }

        [Fact]
        public void TheDailyClosesOfACachedUnderlyingAreItsMostRecentOnes()
        {
            var t2 = (TradeInterImpl)TradeUtility.getInstance();
            var start = new DateTime(2024, 6, 3);
            // Ten daily bars in time order, as the history is kept: closes 2.50, 2.51, ... 2.59.
            t2.etfDailyHistoryDataDic["510300"] = Enumerable.Range(0, 10)
                .Select(i => new KLineInfo { DateTime = start.AddDays(i), ClosePrice = 2.50m + i / 100m }).ToList();

            // Three days of returns take the last four closes.
            List<StockClosePriceInfo> closes = TradeUtility.getInstance().GetStockCloseList("510300", "1", 3, 1);

            Assert.Equal(new[] { 2.56m, 2.57m, 2.58m, 2.59m }, closes.Select(c => c.close_price).ToArray());
            Assert.Equal(start.AddDays(9), closes.Last().DateTime);
        }
    }
}
