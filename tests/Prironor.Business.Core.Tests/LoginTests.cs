using System;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Business.Core.Tests
{
    [Collection("ClientService")]
    public class LoginTests
    {
        private readonly TradeServerFixture trade;

        public LoginTests(TradeServerFixture trade)
        {
            this.trade = trade;
        }

        [Fact]
        public void LoginRepliesWithTheSessionAndFinishesWithTheUser()
        {
            RspLogin rsp = trade.Login("op1", TradeServerFixture.Password);

            Assert.Equal(0, rsp.ErrorNo);
            Assert.Equal(int.Parse(DateTime.Now.ToString("yyyyMMdd")), rsp.InitDate);
            UserBase user = ClientService.GetInstance().GetAllUsers().Single(u => u.AccountID == "op1");
            Assert.False(string.IsNullOrEmpty(user.UserToken));
            Assert.Same(user, trade.WaitLoginFinished("op1"));
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTheRetryLogsIn()
        {
            RspLogin rsp = trade.Login("op2", "wrong");

            Assert.Equal(1001, rsp.ErrorNo);
            Assert.Contains("password", rsp.ErrorInfo);
            Assert.Equal(UserStatus.StatusError, ClientService.GetInstance().GetAllUsers().Single(u => u.AccountID == "op2").Stauts);

            Assert.Equal(0, trade.Login("op2", TradeServerFixture.Password).ErrorNo);
            Assert.NotNull(trade.WaitLoginFinished("op2"));
        }
    }
}
