using System.Collections.Generic;
using System.Linq;
using HSQC;
using Prironor.Adapter;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.Plugin.OptionStrategy.ViewModel;
using Xunit;

namespace Prironor.Plugin.OptionStrategy.Tests
{
    public class AccountTests
    {
        [Fact]
        public void A_strategy_window_hands_the_logged_in_option_account_to_the_components()
        {
            var user = new UserBase { AccountID = "9001", AccountName = "opt", BusiType = BusiType.BusiSopt };
            ClientService.GetInstance().SetCurUserBase(user);

            var vm = new OptionRiskManagerViewModel();

            Assert.Same(vm.RiskDataApi, HSQCContext.EntrustData.DataApi);
            Assert.Same(user, ((OptionAdapter)vm.RiskDataApi).User);
            Account account = HSQCContext.EntrustData.Accounts.Single(a => a.AccountID == "9001");
            Assert.Equal(OptionGroupAccountType.Spec, account.AccountType);
            Assert.Equal("opt", account.AcountName);
        }

        [Theory]
        [InlineData(BusiType.hedgeOpt, OptionGroupAccountType.Hedge)]
        [InlineData(BusiType.BusiSecu, OptionGroupAccountType.Stock)]
        public void The_business_type_gives_the_account_type(BusiType busiType, OptionGroupAccountType expected)
        {
            var helper = new IComponentHelper();
            var raised = new List<Account>();
            helper.AccountChanged += raised.Add;

            helper.Test(new UserBase { AccountID = "9002", BusiType = busiType });

            Assert.Equal(expected, raised.Single().AccountType);
        }

        [Fact]
        public void A_futures_account_is_not_announced()
        {
            var helper = new IComponentHelper();
            var raised = new List<Account>();
            helper.AccountChanged += raised.Add;

            helper.Test(new UserBase { AccountID = "9003", BusiType = BusiType.BusiFutu });

            Assert.Empty(raised);
        }
    }
}
