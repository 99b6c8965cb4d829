using Prironor.Api.HQAPI.Api;
using Prironor.DataModel.Common;
using Prironor.Log;
using System.Linq;

namespace Prironor.Api.HQAPI.Services
{
    public partial class HQServiceMgr
    {
        /// <summary>
        /// 用户业务类型的行情连接（不含历史行情），没有时返回null
        /// </summary>
        public QuoteApi GetHQApi(UserBase user)
        {
            return user == null ? null : GetQuoteApiNullrable(user.BusiType);
        }

        /// <summary>
        /// 行情连接后登录：用户的每个行情连接各发一次登录请求；没有用户的连接不需要登录
        /// </summary>
        private void LoginQuote(UserBase user)
        {
            if (user == null)
            {
                return;
            }
            lock (loginLocker)
            {
                foreach (var api in apiDic.Values.Where(x => x.User == user).ToList())
                {
                    int ret = api.ReqLogin();
                    NLogger.LogSysInfo(string.Format("[行情登录]【{0}】返回【{1}】", user.AccountID, ret), "");
                }
            }
        }
    }
}
