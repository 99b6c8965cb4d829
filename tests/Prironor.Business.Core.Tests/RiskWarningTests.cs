using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using alnonex.t2sdk.Server;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Business.Calc.Services;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Business.Core.Tests
{
    [Collection("ClientService")]
    public class RiskWarningTests
    {
        private readonly TradeServerFixture trade;

        public RiskWarningTests(TradeServerFixture trade)
        {
            this.trade = trade;
        }

        [Fact]
        public void FundsBelowTheThresholdRaiseAWarningOnce()
        {
            RiskWarnningConfig cfg = ConfigManager.GetInstance().RiskWarnningCfg;
            cfg.EnableWarnning = true;
            cfg.EnableThreshold = 1000;
            var warnings = new BlockingCollection<LocalRiskWarnningInfo>();
            Action<LocalRiskWarnningInfo> onWarning = w => warnings.Add(w);
            RiskService.GetInstance().Init();
            RiskService.GetInstance().RiskWarnningNotify += onWarning;
            try
            {
                Assert.Equal(0, trade.Login("op4", TradeServerFixture.Password, trade.TradeCalcServerKey).ErrorNo);
                UserBase user = trade.WaitLoginFinished("op4");
                Assert.True(user.IsTradeCalc);

                // The account's funds as the local trade calculation works them out.
                TradeCalcService.GetInstance().OnRtnTradingAccount(null, user, new RspFutuQryFund { FundAccount = "op4", MoneyType = "0", EnableBalance = 500 });

                LocalRiskWarnningInfo warning;
                do
                {
                    Assert.True(warnings.TryTake(out warning, 5000));
                }
                while (warning.Account != "op4");
                Assert.False(string.IsNullOrEmpty(warning.RiskMsg));
                // Later funds of the same account do not warn again.
                TradeCalcService.GetInstance().OnRtnTradingAccount(null, user, new RspFutuQryFund { FundAccount = "op4", MoneyType = "0", EnableBalance = 400 });
                Assert.False(warnings.TryTake(out warning, 2000) && warning.Account == "op4");
            }
            finally
            {
                RiskService.GetInstance().RiskWarnningNotify -= onWarning;
                cfg.EnableWarnning = false;
            }
        }

        /// <summary>
        /// A position worked out by the local trade calculation, for an account of its own counter.
        /// </summary>
        [Fact]
        public void ACalculatedShortPositionIsKeptForItsAccountAndGainsAsThePriceFalls()
        {
            const string Account = "calcacct";
            var server = new T2Server(new Dictionary<string, string> { { Account, TradeServerFixture.Password.Encrypt() } });
            server.Start();
            var quote = new ServerConfig();
            quote.AddParams("ServerKey", "calcquote");
            quote.AddParams("SysType", ((char)SystemType.TDF).ToString());
            ConfigManager.GetInstance().ServerXmlConfig.QuoteServer.Add(quote);
            var counter = new ServerConfig();
            counter.AddParams("ServerKey", "calcacct");
            counter.AddParams("IP", server.Address);
            counter.AddParams("SysType", ((char)SystemType.SysVelmeNia).ToString());
            counter.AddParams("Version", "1");
            counter.AddParams("QuoteKey", quote.ServerKey);
            counter.TradeCalc = true;
            ConfigManager.GetInstance().ServerXmlConfig.TradeServer.Add(counter);
            Assert.Equal(0, trade.Login(Account, TradeServerFixture.Password, counter.ServerKey).ErrorNo);
            UserBase user = trade.WaitLoginFinished(Account);
            Assert.True(user.IsTradeCalc);
            HoldsMgr.GetInstance();
            // A call on a future (product type '7').
            PublicDataService.GetInstance().SetMarket("SHF", new RspQryHQSnapshot { Code = "calccuC", ExchangeType = "SHF", ProductType = '7', OptionsType = 'C', UnderlyingCode = "calccu", HqTypeCode = "cu", ContractUnit = 5, LastPx = 500 });

            // Two lots sold at 500.
            TradeCalcService.GetInstance().OnRtnInvestorPosition(null, user, new RspQryHold { ExchangeType = "SHF", EntrustCode = "calccuC", EntrustBs = EntrustBS.Sell, Hedge = '1', HoldAmount = 2, OpenCost = 5000, CostBalace = 5000 });
            RspQryHold hold = Assert.Single(ClientService.GetInstance().GetHoldByUserBase(user), h => h.EntrustCode == "calccuC");

            HoldsMgr.GetInstance().CalcHoldProfit(new RspQryHQSnapshot { Code = "calccuC", ExchangeType = "SHF", ProductType = '7', ContractUnit = 5, LastPx = 400 });
            Assert.Equal(1000, hold.HoldIncomeFloat);
        }
    }
}
