using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Prironor.Business.Core.MDDataInfo.CalFunc;
using Prironor.Business.Core.MDDataInfo.Service;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.KLines;
using Prironor.DataModel.UserComb;
using Xunit;

namespace Prironor.Business.Core.Tests
{
    public class KLineTests
    {
        private static RspQryHQSnapshot Tick(uint hhmmssfff, double price, double amount)
        {
            return new RspQryHQSnapshot { Code = "cu2501", ExchangeType = "SHF", DataTimestamp = hhmmssfff, LastPx = price, LastAmount = amount };
        }

        private static KLineInfo Bar(uint date, uint time, double amount)
        {
            return new KLineInfo { Code = "cu2501", ExchangeType = "SHF", TradingDate = date, Date = date, Time = time, OpenPx = 100, HighPx = 100, LowPx = 100, ClosePx = 100, BusinessAmount = amount };
        }

        [Fact]
        public void TicksBecomeMinuteBarsAndMinuteBarsFiveMinuteBars()
        {
            WpfTypes.Install();
            var minutes = new KLineBaseInfo("cu2501", KLinesType.一分钟);

            Assert.Equal(0, CUpdateKLineData.UpdateKLineData_Rtn(minutes, Tick(93015000, 100, 2)));
            Assert.Equal(0, CUpdateKLineData.UpdateKLineData_Rtn(minutes, Tick(93040500, 102, 3)));
            Assert.Equal(0, CUpdateKLineData.UpdateKLineData_Rtn(minutes, Tick(93110000, 99, 1)));
            // An hour later: a new bar, reported as a gap.
            Assert.Equal(1, CUpdateKLineData.UpdateKLineData_Rtn(minutes, Tick(103005000, 105, 4)));
            // A tick older than the last one is refused.
            Assert.Equal(-1, CUpdateKLineData.UpdateKLineData_Rtn(minutes, Tick(103001000, 90, 1)));

            List<KLineInfo> bars = minutes.GetCurrDataList();
            Assert.Equal(new uint[] { 93000, 93100, 103000 }, bars.ConvertAll(b => b.Time));
            Assert.Equal(new[] { 100.0, 102, 100, 102, 5 }, new[] { bars[0].OpenPx, bars[0].HighPx, bars[0].LowPx, bars[0].ClosePx, bars[0].BusinessAmount });

            var fives = new List<KLineInfo>();
            foreach (KLineInfo bar in bars)
            {
                CCalKLineData.CalculateKLineData(fives, KLinesType.五分钟, bar, null);
            }
            Assert.Equal(new uint[] { 93500, 103500 }, fives.ConvertAll(b => b.Time));
            Assert.Equal(new[] { 100.0, 102, 99, 99, 6 }, new[] { fives[0].OpenPx, fives[0].HighPx, fives[0].LowPx, fives[0].ClosePx, fives[0].BusinessAmount });
            Assert.Equal(105, fives[1].OpenPx);
        }

        [Fact]
        public void LiveVolumeIsNotCountedTwiceWhenTheFirstBarStartsTheList()
        {
            WpfTypes.Install();
            // The current trade day, as the live minute bars carry it.
            var live = new KLineBaseInfo("cu2501", KLinesType.一分钟);
            CUpdateKLineData.UpdateKLineData_Rtn(live, Tick(93000000, 100, 0));
            uint today = live.GetCurrDataList()[0].TradingDate;

            // The running minute bar, updated in place: 300 then 340 traded in it so far.
            var minutes = new List<KLineInfo>();
            var front = new KLineInfo();
            CCalKLineData.CalculateKLineData(minutes, KLinesType.一分钟, Bar(today, 93000, 300), front, true);
            CCalKLineData.CalculateKLineData(minutes, KLinesType.一分钟, Bar(today, 93000, 340), front, true);
            Assert.Equal(340, Assert.Single(minutes).BusinessAmount);

            // Today's day bar, a running total: 1000 then 1200.
            var days = new List<KLineInfo>();
            var frontDate = new KLineInfo();
            CCalKLineData.CalculateDateKLineData(days, KLinesType.日线, Bar(today, 0, 1000), frontDate);
            CCalKLineData.CalculateDateKLineData(days, KLinesType.日线, Bar(today, 0, 1200), frontDate);
            Assert.Equal(1200, Assert.Single(days).BusinessAmount);
        }

        [Fact]
        public void WeeksApartStartANewWeeklyBarThoughTheWeekdayRises()
        {
            WpfTypes.Install();
            var weeks = new List<KLineInfo>();
            // Monday 3 June 2024, then Tuesday 11 June after a week without trading.
            CCalKLineData.CalculateDateKLineData(weeks, KLinesType.周线, Bar(20240603, 0, 10), new KLineInfo());
            CCalKLineData.CalculateDateKLineData(weeks, KLinesType.周线, Bar(20240611, 0, 20), new KLineInfo());

            Assert.Equal(new uint[] { 20240603, 20240611 }, weeks.ConvertAll(w => w.TradingDate));
            Assert.Equal(new[] { 10.0, 20 }, weeks.ConvertAll(w => w.BusinessAmount));
        }

        [Fact]
        public void TicksBecomeFiveMinuteBars()
        {
            WpfTypes.Install();
            var fives = new KLineBaseInfo("cu2501", KLinesType.五分钟);
            foreach (uint t in new uint[] { 93015000, 93240000, 93510000 })
            {
                CUpdateKLineData.UpdateKLineData_Rtn(fives, Tick(t, 100, 1));
            }

            Assert.Equal(new uint[] { 93000, 93500 }, fives.GetCurrDataList().ConvertAll(b => b.Time));
            Assert.Equal(2, fives.GetCurrDataList()[0].BusinessAmount);
        }

        [Fact]
        public void AnEmptyTickListIsReplacedByTheNextOne()
        {
            WpfTypes.Install();
            var ticks = new List<RspQryHistickSearchDatetime> { new RspQryHistickSearchDatetime() };
            PublicDataService.GetInstance().SetHistickHQ("emptyfirst", new List<RspQryHistickSearchDatetime>());
            PublicDataService.GetInstance().SetHistickHQ("emptyfirst", ticks);

            Assert.Same(ticks, PublicDataService.GetInstance().GetHistickHQ("emptyfirst"));
        }

        [Fact]
        public void ASpreadsHistoryArrivesWhenItsLegsAnswerAtOnceOnTheirOwnThreads()
        {
            WpfTypes.Install();
            var model = new UserCombContractModel { CombCode = "legsatonce", ExchangeType = Constant.Comb };
            for (int i = 0; i < 16; i++)
            {
                model.AddUserCombLeg(new UserCombLegModel { Contract = "leg" + i, ExchangeType = "SHF" });
            }
            PublicDataService.GetInstance().SetMarket(Constant.Comb, new UserCombContractMarketData(model));

            // Every leg request is answered on a thread of its own, all released together.
            var answers = new List<Action>();
            var go = new ManualResetEventSlim();
            Action<ReqKLineField, Action<List<KLineData>>> history = (req, answer) =>
            {
                var thread = new Thread(() => { go.Wait(); answer(new List<KLineData>()); });
                thread.Start();
                answers.Add(() => thread.Join());
            };
            Action<UserCombContractModel, ConcurrentDictionary<string, List<KLineData>>, Action<List<KLineData>>> merge = (m, legs, done) => done(new List<KLineData>());
            ClientService.GetInstance().ReqHistoryKlinesFromH5 += history;
            ClientService.GetInstance().CalcUserCombKLinesRequest += merge;
            try
            {
                for (int round = 0; round < 200; round++)
                {
                    answers.Clear();
                    go.Reset();
                    var merged = 0;
                    ClientService.GetInstance().ReQryHistoryKLines(new ReqKLineField { Code = "legsatonce", ExchangeType = Constant.Comb }, klines => Interlocked.Increment(ref merged));
                    go.Set();
                    answers.ForEach(join => join());
                    Assert.Equal(1, merged);
                }
            }
            finally
            {
                ClientService.GetInstance().ReqHistoryKlinesFromH5 -= history;
                ClientService.GetInstance().CalcUserCombKLinesRequest -= merge;
            }
        }
    }
}
