using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace QUABERIX.Adapter.Communication.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 that records each request and answers it with what the test's handler returns.
    /// </summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string, Tuple<int, string>> answer;

        public LocalHttpServer(Func<HttpListenerRequest, string, Tuple<int, string>> answer, int port = 0)
        {
            this.answer = answer;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseAddress = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseAddress + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public string BaseAddress { get; }

        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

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
                Requests.Enqueue(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + (body.Length > 0 ? " " + body : ""));
                Tuple<int, string> reply = answer(context.Request, body);
                byte[] content = Encoding.UTF8.GetBytes(reply.Item2);
                context.Response.StatusCode = reply.Item1;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = content.Length;
                context.Response.OutputStream.Write(content, 0, content.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
