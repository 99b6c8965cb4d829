using System;
using System.Collections.Generic;
using HSQC;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.OptionStrategy.ViewModel;
using Xunit;

namespace Prironor.Plugin.OptionStrategy.Tests
{
    public class OptionAdapterTests
    {
        /// <summary>
        /// The option counter of the logged-in account, put where the login puts the account's
        /// trade interface: it holds 3 long 50ETF calls.
        /// </summary>
        private class OptionCounter : ClientTradeApi
        {
            public OptionCounter(UserBase user)
            {
                User = user;
                var map = (Dictionary<string, ClientTradeApi>)typeof(ClientTradeApiMgr)
                    .GetField("_apiMap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(ClientTradeApiMgr.GetIntance());
                map[user.ApiMapKey] = this;
            }

            public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
            {
                callback(new RspQryHold { FundAccount = User.AccountID, EntrustCode = "10000101", ExchangeType = "SHO", EntrustBs = '1', Hedge = '0', HoldAmount = 3, EnableAmount = 3, CurrentAmount = 3 }, true);
                return 0;
            }
        }

        [Fact]
        public void A_strategy_windows_components_show_the_underlyings_quote_and_the_users_holds()
        {
            PublicDataService.GetInstance().SetMarket("1", new RspQryHQSnapshot { Code = "510050", CodeName = "50ETF", ExchangeType = "1", LastPx = 2.65 });
            PublicDataService.GetInstance().SetMarket("SHO", new RspQryHQSnapshot { Code = "10000101", CodeName = "50ETF购12月2600", ExchangeType = "SHO", OptionsType = 'C', ExePrice = 2.6, ExeEndDate = 20271222, UnderlyingCode = "510050", ContractUnit = 10000 });
            var user = new UserBase { AccountID = "9101", AccountName = "opt", BusiType = BusiType.BusiSopt, ServerKey = "optcounter" };
            new OptionCounter(user);
            ClientService.GetInstance().QryHold(new ReqQryField(), user);
            ClientService.GetInstance().SetCurUserBase(user);

            new OptionRiskManagerViewModel();

            Assert.Equal(new[] { "510050 50ETF 2.65", "10000101 50ETF购12月2600 买 3" }, HSQCContext.EntrustData.Lines());
        }
    }
}
