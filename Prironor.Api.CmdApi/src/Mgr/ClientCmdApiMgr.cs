using System;
using Prironor.Api.CmdApi.Api;
using Prironor.DataModel.Common;

namespace Prironor.Api.CmdApi.Mgr
{
    /// <summary>
    /// Holds the one command-server connection of the logged-in operator.
    /// </summary>
    public class ClientCmdApiMgr
    {
        private static readonly ClientCmdApiMgr _mgr = new ClientCmdApiMgr();

        private ClientCmdApi _api;

        public static ClientCmdApiMgr GetIntance()
        {
            return _mgr;
        }

        /// <summary>
        /// Connects to the command server; a connection already made is reused for the new user.
        /// </summary>
        public void Init(UserBase user, ServerConfig server, Action<ConnectStatus> onConnected)
        {
            if (_api == null)
            {
                _api = new ClientCmdApi(user, server);
            }
            else
            {
                _api.User = user;
            }
            _api.OnConnected -= onConnected;
            _api.OnConnected += onConnected;
            _api.Init();
        }

        public ClientCmdApi GetCmdApi()
        {
            return _api;
        }

        public void ReleaseApi()
        {
            _api?.Release();
            _api = null;
        }
    }
}
