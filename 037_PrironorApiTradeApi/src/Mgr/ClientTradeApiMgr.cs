/*
 * Keeps one trade API object per user key in a process-wide singleton map and controls its life
 * cycle. Init chooses an implementation from the server's system type and version string, stores
 * it under the user's ApiMapKey and initializes it. A second Init for the same key reuses the
 * stored object with the new user instead of creating another. TradeApi looks the object up, and
 * ReleaseApi drops the user's T2 connection entry, removes the map entry and releases the object
 * in the background.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prironor.DataModel.Common;
using Prironor.Log;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.FutuImpl;
using Prironor.Api.Ufx.T2Conn;
using TradeGateway.UfxClient;
using Trading.Gateway.Client;
using DefaultImpls;

namespace Prironor.Api.TradeApi.Mgr
{
    public class ClientTradeApiMgr
    {
        /// <summary>
        /// Keyed by UserBase.ApiMapKey; each key holds at most one API object, so users sharing a
        /// key share one object.
        /// </summary>
        private Dictionary<string, ClientTradeApi> _apiMap = new Dictionary<string, ClientTradeApi>();
        /// <summary>
        /// Created along with the class, so GetIntance returns this same instance on every call.
        /// </summary>
        private static ClientTradeApiMgr _mgr = new ClientTradeApiMgr();

        public static ClientTradeApiMgr GetIntance()
        {
            return _mgr;
        }

        //添加API对象
        public void Init(UserBase user, ServerConfig server)
        {
            ClientTradeApi api = null;

            // Reuse path: the stored object takes the new user and is re-initialized, and its Init
            // result is neither checked nor logged.
            if (_apiMap.ContainsKey(user.ApiMapKey))
            {
                api = _apiMap[user.ApiMapKey];
                api.User = user;
                api.Init();
                return;
            }
            
            if (server.SysType == SystemType.SysUfxSecu)
            {

                api = new ClientTradeApiUfxSecuImpl(user, server);
                _apiMap[user.ApiMapKey] = api;

            }
            // The UFX option counter (SysUfxOpt) is reached through the same UFX connectors.
            else if (server.SysType == SystemType.SysVelmeNia || server.SysType == SystemType.SysUfxOpt)
            {
                // Version is compared as an exact string, e.g. "6" selects VelmeniaTradeApi while
                // "06" falls through to the default implementation.
                if (server.Version == "0" || server.Version == "6")
                {
                    api = new VelmeniaTradeApi(user, server);
   
                }
                else if (server.Version == "12")
                {
                    api = new TradeQueryService(user, server);

                }
                else
                {
                    api = new TradeApiDefaultImpl(user, server);

                }
                _apiMap[user.ApiMapKey] = api;
            }
            else
            {
                api = new ClientTradeApiHSInsImpl(user, server);
                _apiMap[user.ApiMapKey] = api;
            }

            int? ret= api?.Init();
            // Any nonzero result counts as failure, yet the object stays in the map, so later
            // TradeApi calls still return it.
            if (ret != 0)
            {
                NLogger.LogSysInfo(string.Format("客户端交易接口API初始化失败:{0}", ret ?? -1), "");
            }

        }

        //查找API对象
        public ClientTradeApi TradeApi(UserBase user)
        {
            if (user == null)
                return null;

            if (!_apiMap.ContainsKey(user.ApiMapKey))
                return null;

            return _apiMap[user.ApiMapKey];
        }

        //删除API对象
        public void ReleaseApi(UserBase user)
        {
            if (user == null)
                return;

            if (_apiMap == null)
                return;

            if (!_apiMap.ContainsKey(user.ApiMapKey))
                return;

            // The T2 entry is removed by ServerMapKey, not by ApiMapKey.
            T2Factory.Instance().Remove(user.ServerMapKey);

            ClientTradeApi api = _apiMap[user.ApiMapKey];
            _apiMap.Remove(user.ApiMapKey);

            //异步释放对象
            Task.Factory.StartNew(() =>
            {
                api?.Release();
                api = null;
            });
        }
    
    }
}
