using System;
using System.Collections.Generic;
using alnonex.t2sdk.Server;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.FutuImpl;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Xunit;

namespace Prironor.Api.TradeApi.Tests
{
    // ClientTradeApiMgr keeps its connectors in an unlocked map: the classes that use it do not run side by side.
    [Collection("ClientTradeApiMgr")]
    public class ClientTradeApiMgrTests : IDisposable
    {
        private readonly T2Server server = new T2Server(new Dictionary<string, string>());
        private readonly List<UserBase> users = new List<UserBase>();

        public ClientTradeApiMgrTests()
        {
            server.Start();
        }

        public void Dispose()
        {
            foreach (var user in users)
            {
                ClientTradeApiMgr.GetIntance().ReleaseApi(user);
            }
            server.Stop();
        }

        private UserBase User(SystemType sysType, string version, out ServerConfig config)
        {
            string key = Guid.NewGuid().ToString("N");
            var user = new UserBase { AccountID = "acc", ServerKey = key, ServerMapKey = key };
            config = new ServerConfig { ServerKey = key, IP = server.Address, Version = version };
            config.AddParams("SysType", ((char)sysType).ToString());
            users.Add(user);
            return user;
        }

        [Theory]
        [InlineData(SystemType.SysUfxSecu, "", "ClientTradeApiUfxSecuImpl")]
        [InlineData(SystemType.SysVelmeNia, "0", "VelmeniaTradeApi")]
        [InlineData(SystemType.SysVelmeNia, "6", "VelmeniaTradeApi")]
        [InlineData(SystemType.SysVelmeNia, "12", "TradeQueryService")]
        [InlineData(SystemType.SysVelmeNia, "3", "TradeApiDefaultImpl")]
        public void PicksTheUfxConnectorForTheSystemTypeAndVersion(SystemType sysType, string version, string connector)
        {
            UserBase user = User(sysType, version, out ServerConfig config);

            ClientTradeApiMgr.GetIntance().Init(user, config);

            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(user);
            Assert.Equal(connector, api.GetType().Name);
            Assert.Same(user, api.User);
        }

        [Fact]
        public void OtherSystemTypesGetTheHsInsWrapperWhoseNativeBuildIsNotHere()
        {
            UserBase user = User(SystemType.UFT, "", out ServerConfig config);

            Assert.ThrowsAny<Exception>(() => ClientTradeApiMgr.GetIntance().Init(user, config));

            Assert.IsType<ClientTradeApiHSInsImpl>(ClientTradeApiMgr.GetIntance().TradeApi(user));
        }

        [Fact]
        public void ReleasedUserHasNoConnectorLeft()
        {
            UserBase user = User(SystemType.SysUfxSecu, "", out ServerConfig config);
            ClientTradeApiMgr.GetIntance().Init(user, config);

            ClientTradeApiMgr.GetIntance().ReleaseApi(user);

            Assert.Null(ClientTradeApiMgr.GetIntance().TradeApi(user));
        }
    }
}
