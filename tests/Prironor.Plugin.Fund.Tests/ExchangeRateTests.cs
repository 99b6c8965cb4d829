using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Fund.ViewModel;
using Xunit;

namespace Prironor.Plugin.Fund.Tests
{
    public class ExchangeRateTests
    {
        [Fact]
        public void The_selected_accounts_RMB_fund_answer_gives_the_amount_that_can_be_converted()
        {
            var user = new UserBase { AccountID = "8001" };
            var vm = new ExchangeRateVM { BindUserBase = user };

            vm.RspFutuQryFundReceive(new RspFutuQryFund { FundAccount = "8001", MoneyType = "RMB", FuSwapBalance = 5000 }, user);
            Assert.Equal(5000, vm.EnableMoney);

            // Another account's answer and a foreign-currency answer leave it as it is.
            vm.RspFutuQryFundReceive(new RspFutuQryFund { FundAccount = "8002", MoneyType = "RMB", FuSwapBalance = 1 }, new UserBase { AccountID = "8002" });
            vm.RspFutuQryFundReceive(new RspFutuQryFund { FundAccount = "8001", MoneyType = "USD", FuSwapBalance = 2 }, user);
            Assert.Equal(5000, vm.EnableMoney);
        }

        [Fact]
        public void Text_that_is_no_number_reads_as_zero()
        {
            Assert.Equal(-12.5, TrunValue.StrToDouble("-12.5"));
            Assert.Equal(0, TrunValue.StrToDouble("abc"));
            Assert.Equal(0, TrunValue.StrToDouble(null));
        }
    }
}
