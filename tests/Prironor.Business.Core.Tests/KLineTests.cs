using System.Collections.Generic;
using Prironor.Business.Core.MDDataInfo.CalFunc;
using Prironor.Business.Core.MDDataInfo.Service;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Xunit;

namespace Prironor.Business.Core.Tests
{
    public class KLineTests
    {
        private static RspQryHQSnapshot Tick(uint hhmmssfff, double price, double amount)
        {
            return new RspQryHQSnapshot { Code = "cu2501", ExchangeType = "SHF", DataTimestamp = hhmmssfff, LastPx = price, LastAmount = amount };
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
    }
}
