// Stand-in for the back-test server the client talks to (login and back-test run calls), on
// 127.0.0.1. It answers each call from what it is sent.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace QUABERIX.Engine.BackTesting.Fly.Server.Tests
{
    internal sealed class FlyServerStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, string> _sessions = new ConcurrentDictionary<string, string>();
        private int _runs;

        public FlyServerStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; }

        /// <summary>
        /// Form fields of every login call, in arrival order.
        /// </summary>
        public List<NameValueCollection> Logins { get; } = new List<NameValueCollection>();

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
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
                var form = HttpUtility.ParseQueryString(body);
                object answer;
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/uapp/api/v3/login/user/login":
                        answer = Login(form, context.Response);
                        break;
                    case "/uapp/api/v3/sim/run":
                        answer = Run(form, context.Request.Cookies["session"]?.Value);
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        answer = new { code = 0, message = "unknown call" };
                        break;
                }
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        // The client sends user name and password AES-encrypted as 64 hex digits.
        private object Login(NameValueCollection form, HttpListenerResponse response)
        {
            lock (Logins)
            {
                Logins.Add(form);
            }
            var user = form["username"] ?? string.Empty;
            var password = form["password"] ?? string.Empty;
            if (!IsCipher(user) || !IsCipher(password) || string.IsNullOrEmpty(form["account_type"]))
            {
                return new { errorNo = -1, errorInfo = "bad credentials", returnCode = -1 };
            }
            var session = Guid.NewGuid().ToString("N");
            _sessions[session] = user;
            response.AppendCookie(new Cookie("session", session, "/"));
            return new { errorNo = 0, errorInfo = string.Empty, returnCode = 0 };
        }

        private static bool IsCipher(string text)
        {
            return text.Length == 64 && text.All(Uri.IsHexDigit);
        }

        // A run needs a signed-in session; its id names the strategy and its trade days are the
        // weekdays from start to end date.
        private object Run(NameValueCollection form, string session)
        {
            if (session == null || !_sessions.ContainsKey(session))
            {
                return new { code = 0, message = "not signed in" };
            }
            var strategyId = form["strategy_id"];
            if (string.IsNullOrEmpty(strategyId) || string.IsNullOrEmpty(form["content"]))
            {
                return new { code = 0, message = "strategy id and content are required" };
            }
            var start = DateTime.ParseExact(form["start_date"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture).Date;
            var end = DateTime.ParseExact(form["end_date"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture).Date;
            var days = new List<int>();
            for (var day = start; day <= end; day = day.AddDays(1))
            {
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
                {
                    days.Add(int.Parse(day.ToString("yyyyMMdd")));
                }
            }
            var run = Interlocked.Increment(ref _runs);
            return new
            {
                code = 1,
                message = string.Empty,
                data = new { backtest_id = "bt_" + run + "_" + strategyId, user_code_path = "user_code/" + strategyId + ".py", tradeDays = days }
            };
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
