using System.Linq;
using Prironor.Api.HQAPI.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services
{
    public partial class PublicDataService
    {
        /// <summary>
        /// 服务端分配行情地址: after a successful system login, the quote server of each logged-in
        /// user's trade server is started when its business type has no quote connection yet.
        /// </summary>
        public void AddHQAddress(RspSysLogin rsp)
        {
            if (rsp == null || rsp.ErrorNo != 0)
            {
                return;
            }
            var servers = ConfigManager.GetInstance().ServerXmlConfig;
            foreach (UserBase user in ClientService.GetInstance().GetAllUsers())
            {
                ServerConfig trade = servers.TradeServer.FirstOrDefault(s => s.ServerKey == user.ServerKey);
                ServerConfig quote = trade == null ? null : servers.QuoteServer.FirstOrDefault(s => s.ServerKey == trade.QuoteKey);
                if (quote != null && HQServiceMgr.GetInstance().GetQuoteApiNullrable(quote.SysType.SystemType2BusiType()) == null)
                {
                    UserLoginMgr.GetInstance().IniQuoteService(quote, user);
                }
            }
        }
    }
}
