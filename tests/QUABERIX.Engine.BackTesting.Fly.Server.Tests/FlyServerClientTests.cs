using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using QUABERIX.Core;
using Xunit;

namespace QUABERIX.Engine.BackTesting.Fly.Server.Tests
{
    public class FlyServerClientTests : IDisposable
    {
        private readonly FlyServerStandIn _server = new FlyServerStandIn();

        private static StrategyInfo NewStrategy()
        {
            return new StrategyInfo
            {
                StrategyId = "ab12cd",
                StrategyContent = "def initialize(context):\n    pass\n",
                StartDate = new DateTime(2020, 1, 3),
                EndDate = new DateTime(2020, 1, 7),
                StartBalance = "100000",
                Frequency = "1d",
                BusinessType = "stock"
            };
        }

        [Fact]
        public async Task EngineSignsInAndRunsAStrategy()
        {
            // The server address and account are settings the engine reads when it starts.
            QuaberixContext.SetConfig(Constants.CFic2IaxgY, _server.Url);
            QuaberixContext.SetConfig(Constants.CrknQgKxpj, "trader");
            QuaberixContext.SetConfig(Constants.CxAGZyH0NQJ9Oj, "secret");
            QuaberixContext.SetConfig(Constants.CmXYeP45Ag3U, "PBOX_PT_INTERFACE");
            QuaberixContext.SetConfig(Constants.ClFOp4IIeQjto, "10.0.0.1,mac");

            new FlyStrategyEngine().Initialize();
            var run = await FlyStatic.Api.BuildStrategy(NewStrategy());

            var login = Assert.Single(_server.Logins);
            Assert.Equal("PBOX_PT_INTERFACE", login["account_type"]);
            Assert.Equal("10.0.0.1,mac", login["op_station"]);
            Assert.Equal(1, run.Code);
            Assert.Equal("user_code/ab12cd.py", run.Data.UserCodePath);
            Assert.Matches("^bt_\\d+_ab12cd$", run.Data.BacktestId);
            Assert.Equal(new[] { 20200103, 20200106, 20200107 }, run.Data.TradeDays);
        }

        [Fact]
        public async Task RunWithoutSigningInIsRefused()
        {
            var api = new ApiVer0();
            api.UpdateCookie(_server.Url, new List<Cookie>(), string.Empty);

            var run = await api.BuildStrategy(NewStrategy());

            Assert.Equal(0, run.Code);
            Assert.Null(run.Data);
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        private sealed class Api : BaseApi
        {
            public static string Hex(byte[] bytes)
            {
                return ByteToString(bytes);
            }
        }

        [Fact]
        public void EncryptedBytesAreSentAsTwoHexDigitsEach()
        {
            Assert.Equal("0a1bff00", Api.Hex(new byte[] { 0x0a, 0x1b, 0xff, 0x00 }));
        }

        [Fact]
        public void ACustomRecordedColumnIsReadUnderItsOwnName()
        {
            var reply = new StrategyDetailResponse
            {
                Code = 1,
                Data = "{\"columns\":[\"算法总收益\",\"基准总收益\",\"raw_alpha\",\"beta\",\"sharpe\",\"sortino\",\"策略收益\",\"max_drawdown\"," +
                       "\"当日总收益\",\"portfolio_value\",\"交易统计\",\"持仓组\",\"订单\",\"封装_ma\",\"月度对比\",\"个股对比\"]," +
                       "\"index\":[\"2020-01-03T00:00:00\"]," +
                       "\"data\":[[0.01,0.02,0.1,1.0,1.5,2.0,0.01,0.05,100.0,100100.0,[],[],[],12.5,[],[]]]}"
            };

            var detail = Assert.Single(reply.GetDetails());

            var record = Assert.Single(detail.Records);
            Assert.Equal("ma", record.Key);
            Assert.Equal(12.5, record.Value);
            Assert.NotNull(detail.MonthReturns);
            Assert.NotNull(detail.CodeReturns);
        }
    
    }
}
