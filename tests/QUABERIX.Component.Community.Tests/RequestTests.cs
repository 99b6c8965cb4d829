using System.Net;
using Http;
using Networking;
using Newtonsoft.Json;
using Xunit;

namespace QUABERIX.Component.Community.Tests
{
    public class RequestTests
    {
        // The platform sign-in as QuaberixCommunitySmartStrategy sends it, with its placeholder credentials.
        private static RequestBuilder SignIn(string host, string password)
        {
            var builder = new RequestBuilder();
            builder.SetUrl(host);
            builder.SetPath("auth/login");
            builder.SetMethod(HttpMethodKind.Post);
            builder.SetFilterEmpty(false);
            builder.AddFormField("userName", "user@mail.example");
            builder.AddFormField("password", password);
            return builder;
        }

        [Fact]
        public void ASignedInSessionCookieGoesWithTheNextCall()
        {
            using (var portal = new PortalStandIn())
            {
                var login = SignIn(portal.BaseAddress, "YOUR_PASSWORD").Send();

                Assert.Equal(HttpStatusCode.Found, login.StatusCode());
                var next = new RequestBuilder();
                next.SetUrl(portal.BaseAddress + "Client/Login/");
                next.SetPath("CreateLive");
                next.SetMethod(HttpMethodKind.Get);
                next.SetCookies(login.Cookies());
                var result = JsonConvert.DeserializeObject<LoginResponse>(next.Send().Content());
                Assert.Equal(0, result.returnCode);
                Assert.Equal("user@mail.example", result.operator_no);
            }
        }

        [Fact]
        public void AGetSendsOnlyFilledFieldsEncodedInItsQuery()
        {
            using (var portal = new PortalStandIn())
            {
                var builder = new RequestBuilder();
                builder.SetUrl(portal.BaseAddress);
                builder.SetPath("\\community\\start");
                builder.SetMethod(HttpMethodKind.Get);
                builder.AddFormField("code", "600000 SS");
                builder.AddFormField("market", "");

                var result = JsonConvert.DeserializeObject<LoginResponse>(builder.Send().Content());

                Assert.Equal(-1, result.returnCode);
                Assert.Equal("code=600000+SS", result.operator_name);
            }
        }

        [Fact]
        public void ARefusedLoginKeepsItsStatusAndBody()
        {
            using (var portal = new PortalStandIn())
            {
                var login = SignIn(portal.BaseAddress, "").Send();

                Assert.Equal(HttpStatusCode.Unauthorized, login.StatusCode());
                Assert.Equal("401", JsonConvert.DeserializeObject<LoginResponse>(login.Content()).errorNo);
            }
        }

        [Fact]
        public void NoServerGivesBadRequestWithoutCookies()
        {
            string address;
            using (var portal = new PortalStandIn())
            {
                address = portal.BaseAddress;
            }

            var result = SignIn(address, "YOUR_PASSWORD").Send();

            Assert.Equal(HttpStatusCode.BadRequest, result.StatusCode());
            Assert.Equal(string.Empty, result.Content());
            Assert.Null(result.Cookies());
        }
    }
}
