using System;
using QUABERIX.Adapter.Communication;
using Xunit;

namespace QUABERIX.Adapter.Communication.Tests
{
    public class ZALMERELServiceTests
    {
        [Fact]
        public void ALoginReadsTheTokenAndTheOperatorsPermissionsIntoTheSharedCredential()
        {
            using (var server = new LocalHttpServer((request, body) => request.Url.AbsolutePath.StartsWith("/permission")
                ? Tuple.Create(200, "{\"458\":[{\"0\":\"" + request.QueryString["0"] + "\",\"30\":\"Operator\",\"104\":\"8001\",\"124\":\"Branch\",\"60\":\"op\",\"82\":\"1\",\"144\":\"tok\"," +
                                    "\"542\":[{\"572\":[{\"quote:board\":\"1\"}]}]}]}")
                : Tuple.Create(200, "{\"458\":[{\"auth_id\":\"a1\",\"user_token\":\"tok\"}]}")))
            {
                var service = new ZALMERELService();
                service.Initialize(server.BaseAddress, server.BaseAddress + "/permission");

                ZALMERELResponse<ZALMERELLoginResponse> result = service.AuthUserLogin("u1", "p1", 7);

                Assert.Equal(0, result.ErrorCode);
                Assert.Equal("tok", result.Response.UserToken);
                Assert.True(server.Requests.TryDequeue(out string login));
                Assert.Equal("GET /220?270=u1&300=p1&330=7", login);
                BusinessCredential credential = Authentication.Instance.Credential;
                Assert.Equal("u1", credential.OperatorCode);
                Assert.Equal("Branch", credential.OrgName);
                Assert.Equal("quote", credential.Permissions[0].Menu);
                Assert.Equal("board", credential.Permissions[0].Function);
            }
        }

        [Fact]
        public void ALoginTheServerRejectsFetchesNoCredential()
        {
            using (var server = new LocalHttpServer((request, body) => Tuple.Create(200, "{\"error_code\":10001,\"error_info\":\"wrong password\"}")))
            {
                var service = new ZALMERELService();
                service.Initialize(server.BaseAddress, server.BaseAddress + "/permission");

                Assert.Equal(10001, service.AuthUserLogin("u2", "bad").ErrorCode);
                Assert.Single(server.Requests);
            }
        }

        [Fact]
        public void ARefusedLoginReturnsTheHttpStatusAndBody()
        {
            using (var server = new LocalHttpServer((request, body) => Tuple.Create(500, "down")))
            {
                var service = new ZALMERELService();
                service.Initialize(server.BaseAddress, server.BaseAddress + "/permission");

                ZALMERELResponse<ZALMERELLoginResponse> result = service.AuthUserLogin("u1", "p1");

                Assert.Equal(500, result.ErrorCode);
                Assert.Equal("down", result.ErrorExtInfo);
            }
        }
    }
}
