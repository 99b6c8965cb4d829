using System;
using System.Collections.Concurrent;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Business.Calc.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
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
    }
}
