using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

namespace QUABERIX.Component.Community.Tests
{
    /// <summary>
    /// A platform login server on 127.0.0.1. POST auth/login with userName and password answers 302 with a
    /// session cookie holding the user name (401 and an error body when either is missing); every other call
    /// answers a login result built from the session cookie it carries and the query it was sent.
    /// </summary>
    internal sealed class PortalStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public PortalStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseAddress = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            Task.Run(Serve);
        }

        public string BaseAddress { get; }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                Answer(context.Request, context.Response, body);
            }
        }

        private static void Answer(HttpListenerRequest request, HttpListenerResponse response, string body)
        {
            string reply;
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("/auth/login"))
            {
                var form = HttpUtility.ParseQueryString(body);
                if (string.IsNullOrEmpty(form["userName"]) || string.IsNullOrEmpty(form["password"]))
                {
                    response.StatusCode = 401;
                    reply = JsonConvert.SerializeObject(new { returnCode = -1, errorNo = "401", errorInfo = "userName and password required" });
                }
                else
                {
                    response.StatusCode = 302;
                    response.AddHeader("Set-Cookie", "session=" + HttpUtility.UrlEncode(form["userName"]) + "; Path=/");
                    reply = string.Empty;
                }
            }
            else
            {
                Cookie session = request.Cookies["session"];
                reply = JsonConvert.SerializeObject(new
                {
                    returnCode = session == null ? -1 : 0,
                    operator_no = session == null ? null : HttpUtility.UrlDecode(session.Value),
                    operator_name = request.Url.Query.TrimStart('?'),
                });
            }
            byte[] content = Encoding.UTF8.GetBytes(reply);
            response.ContentLength64 = content.Length;
            response.OutputStream.Write(content, 0, content.Length);
            response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
