using System;
using System.Net;
using QUABERIX.Adapter.Communication;
using QUABERIX.Adapter.Communication.http;
using Xunit;

namespace QUABERIX.Adapter.Communication.Tests
{
    public class RequestTests
    {
        [Fact]
        public void AGetPutsItsNonEmptyParametersInTheQueryAndKeepsTheServersCookies()
        {
            using (var server = new LocalHttpServer((request, body) =>
            {
                return Tuple.Create(200, "{\"token\":\"" + request.Headers["X-Token"] + "\",\"session\":\"" + request.Cookies["session"]?.Value + "\"}");
            }))
            {
                var request = new Request { Domain = server.BaseAddress + "/", Resource = "\\api\\quotes", Method = MethodType.GET }
                    .AddParameters("code", "600000").AddParameters("market", "").AddHeaders("X-Token", "t1");
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(new Uri(server.BaseAddress), new Cookie("session", "s1"));

                Response response = request.GetResponse();

                Assert.Equal(HttpStatusCode.OK, response.Status);
                Assert.Equal("{\"token\":\"t1\",\"session\":\"s1\"}", response.Content);
                Assert.True(server.Requests.TryDequeue(out string seen));
                Assert.Equal("GET /api/quotes?code=600000", seen);
            }
        }

        [Fact]
        public void APostSendsItsParametersAsAFormBodyAndAnErrorStatusComesBackWithItsBody()
        {
            using (var server = new LocalHttpServer((request, body) => Tuple.Create(404, "{\"error\":\"" + request.ContentType + "\"}")))
            {
                Response response = new Request { Domain = server.BaseAddress, Resource = "login", Method = MethodType.POST }
                    .AddParameters("user", "u1").AddParameters("pwd", "p1").GetResponse();

                Assert.Equal(HttpStatusCode.NotFound, response.Status);
                Assert.Equal("{\"error\":\"application/x-www-form-urlencoded\"}", response.Content);
                Assert.True(server.Requests.TryDequeue(out string seen));
                Assert.Equal("POST /login user=u1&pwd=p1", seen);
            }
        }

        [Fact]
        public void NoServerGivesBadRequest()
        {
            int port;
            using (var server = new LocalHttpServer((request, body) => Tuple.Create(200, "")))
            {
                port = new Uri(server.BaseAddress).Port;
            }

            Assert.Equal(HttpStatusCode.BadRequest, new Request { Domain = "http://127.0.0.1:" + port }.GetResponse().Status);
        }

        [Fact]
        public void TheEndpointsTakeTheConfiguredBaseAddress()
        {
            Assert.Equal("http://127.0.0.1:18028/v1/api/info/q-funding?", HttpUrl.FundflowOrderSnapshot);
        }
    }
}
