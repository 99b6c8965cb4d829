using System;
using System.Data.SQLite;
using System.Linq;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Xunit;

namespace Prironor.Persistence.Database.SqlLite.Tests
{
    [Collection("LocalDb")]
    public class KLinesServiceTests
    {
        private readonly string account = Guid.NewGuid().ToString("N");
        private readonly KLinesService klines = KLinesService.GetKLinesServiceinstance();

        public KLinesServiceTests()
        {
            SqlService.GetInstance().OpenConn();
        }

        private static KLineInfo Bar(KLinesType type, uint time, double close)
        {
            return new KLineInfo { Code = "IF2406", ExchangeType = "F3", KLineType = type, Date = 20240603, Time = time, ClosePx = close, OpenInterest = 1200 };
        }

        [Fact]
        public void BarsOfACodeAndPeriodAreStoredReplacedAndDeletedTogether()
        {
            klines.AddKlineData(account, Bar(KLinesType.一分钟, 930, 3500));
            klines.AddKlineData(account, Bar(KLinesType.一分钟, 931, 3501));
            klines.AddKlineData(account, Bar(KLinesType.五分钟, 935, 3502));

            klines.UpdataKLineData(account, Bar(KLinesType.一分钟, 931, 3510));

            KLineInfo[] bars = klines.SelectKlineData(account).OrderBy(b => b.Time).ToArray();
            Assert.Equal(new double[] { 3500, 3510, 3502 }, bars.Select(b => b.ClosePx));
            Assert.Equal(KLinesType.五分钟, bars[2].KLineType);
            Assert.Equal(20240603u, bars[0].Date);
            Assert.Equal(1200, bars[0].OpenInterest);

            klines.DeleteKLineData(account, Bar(KLinesType.一分钟, 0, 0));

            Assert.Equal(KLinesType.五分钟, Assert.Single(klines.SelectKlineData(account)).KLineType);
        }

        [Fact]
        public void AddingABarThatIsAlreadyStoredFails()
        {
            klines.AddKlineData(account, Bar(KLinesType.一分钟, 930, 3500));

            Assert.Throws<SQLiteException>(() => klines.AddKlineData(account, Bar(KLinesType.一分钟, 930, 3600)));
            Assert.Equal(3500, Assert.Single(klines.SelectKlineData(account)).ClosePx);
        }
    }
}
