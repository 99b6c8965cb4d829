// Stand-in for the T2 server that the alnonex.t2sdk library talks to. It listens on 127.0.0.1 and answers
// each request from the request's own content and from what earlier requests left: logins are checked against
// its accounts, entered records are stored and found again by queries, changes are pushed to subscribers. As an
// exchange it fills an order whose limit crosses its code's last price and keeps each account's positions, funds
// and trades from its fills.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace alnonex.t2sdk.Server
{
    public partial class T2Server : IDisposable
    {
        /// <summary>One field of a record: name, type letter and value.</summary>
        private class Field
        {
            public string Name;
            public sbyte Type;
            public object Value;
        }

        private class Record : List<Field>
        {
            public Field Find(string normName) { return this.FirstOrDefault(f => Norm(f.Name) == normName); }
            public Field Find(string[] normNames) { return normNames.Select(Find).FirstOrDefault(f => f != null); }

            public void Set(string name, sbyte type, object value)
            {
                var f = Find(Norm(name));
                if (f == null) Add(new Field { Name = name, Type = type, Value = value });
                else f.Value = value;
            }
        }

        /// <summary>A kind of stored record and the functions that enter, change, cancel or query it.</summary>
        private class Table
        {
            public string IdField;
            public sbyte IdType;
            public string StatusField;
            public char EnteredStatus;
            public char CancelledStatus;
            public int[] Enter, Update, Cancel, Query;
            public readonly List<Record> Rows = new List<Record>();
            public int NextId = 1;
        }

        private class Client
        {
            public TcpClient Tcp;
            public NetworkStream Stream;
            public readonly object WriteLock = new object();
            public string Account;
        }

        private class TopicSub
        {
            public Client Client;
            public int Index;
            public string Topic;
            public List<KeyValuePair<string, string>> Filters;
            public byte[] AppData;
        }

        private class IssueSub
        {
            public Client Client;
            public int IssueType;
            public Record Keys;
        }

        private const int McSubscribe = 620001;
        private const int McUnsubscribe = 620002;
        private const int McPush = 620003;

        private static readonly int[] LoginFunctions = { 330000, 331100, 338510, 8020000 };
        private static readonly int[] PasswordFunctions = { 331101 };
        private static readonly int[] FundQueries = { 332254, 8106000 };
        private static readonly int[] HoldQueries = { 333104, 8106003 };
        private static readonly int[] TradeQueries = { 333102, 8106002 };
        private static readonly int[] HoldDetailQueries = { 8106004 };
        /// <summary>Queries of what this server keeps no record of (the exchanges' status): answered with no rows.</summary>
        private static readonly int[] EmptyQueries = { 8020026 };
        // The securities login (331100) names its account and password fields by number.
        private static readonly string[] AccountNames = { "fundaccount", "userid", "content", "clientid", "operatorno", "8260" };
        private static readonly string[] PasswordNames = { "password", "pwd", "25012" };
        /// <summary>Topics and issue types of the trade (fill) pushes: only fills are sent there.</summary>
        private static readonly string[] TradeTopics = { "FundAccountTopic", "SuspFundTopic" };
        private static readonly int[] TradeIssueTypes = { 10001, 12 };
        private static readonly HashSet<string> NotStored = new HashSet<string> { "password", "pwd", "newpassword", "positionstr", "requestnum", "reqnum" };
        private static readonly HashSet<string> KeyNames = new HashSet<string>
        {
            "fundaccount", "accountcode", "traderaccount", "futureaccount", "operatorno", "userid", "clientid",
            "prodaccount", "combino", "futucode", "stockcode", "exchangetype", "entrustno", "cmdid",
        };

        private readonly List<Table> tables = new List<Table>
        {
            new Table
            {
                IdField = "entrust_no", IdType = (sbyte)'I', StatusField = "entrust_status", EnteredStatus = '2', CancelledStatus = '6',
                Enter = new[] { 333002, 338201, 338204, 338224, 6111001, 6500000, 8105002, 8106006 },
                Update = new int[0],
                Cancel = new[] { 333017, 338203, 6500001, 8105003, 8105008, 8106007 },
                Query = new[] { 333101, 338301, 338515, 6111504, 8106001 },
            },
            new Table
            {
                IdField = "cmd_id", IdType = (sbyte)'S', StatusField = "cmd_run_status", EnteredStatus = '1', CancelledStatus = '5',
                Enter = new[] { 338511 },
                Update = new[] { 338512, 338513 },
                Cancel = new int[0],
                Query = new[] { 338514 },
            },
        };

        private readonly Dictionary<string, string> accounts;
        private readonly List<Client> clients = new List<Client>();
        private readonly List<TopicSub> topicSubs = new List<TopicSub>();
        private readonly List<IssueSub> issueSubs = new List<IssueSub>();
        private readonly List<Record> trades = new List<Record>();
        /// <summary>Positions: one record per account, code and side (entrust_bs).</summary>
        private readonly List<Record> holds = new List<Record>();
        private readonly Dictionary<string, double> cash = new Dictionary<string, double>();
        private readonly object state = new object();
        private TcpListener listener;

        /// <summary>Accounts (account, password) the server starts with.</summary>
        public T2Server(IDictionary<string, string> accounts = null)
        {
            this.accounts = accounts == null ? new Dictionary<string, string>() : new Dictionary<string, string>(accounts);
        }

        public int Port { get; private set; }

        /// <summary>The last price of a code (NaN when it has none): an order whose limit crosses it fills there.</summary>
        public Func<string, double> LastPrice { get; set; } = code => double.NaN;

        /// <summary>The cash each account starts with.</summary>
        public double StartBalance { get; set; }

        /// <summary>The address to put in the connection's "servers" setting.</summary>
        public string Address => "127.0.0.1:" + Port;

        public void Start(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "T2Server" }.Start();
        }

        /// <summary>Closes every client connection but keeps listening, as a server restart looks to clients.</summary>
        public void DropClients()
        {
            List<Client> all;
            lock (state)
            {
                all = clients.ToList();
                clients.Clear();
                topicSubs.Clear();
                issueSubs.Clear();
            }
            foreach (var c in all) c.Tcp.Close();
        }

        public void Stop()
        {
            listener?.Stop();
            DropClients();
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var tcp = listener.AcceptTcpClient();
                    var c = new Client { Tcp = tcp, Stream = tcp.GetStream() };
                    lock (state) clients.Add(c);
                    new Thread(() => ClientLoop(c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void ClientLoop(Client c)
        {
            try
            {
                while (true)
                {
                    var r = T2Wire.Read(c.Stream, out byte kind);
                    if (r == null) break;
                    if (kind == T2Wire.Biz)
                    {
                        int handle = r.ReadInt32();
                        var msg = new CT2BizMessage();
                        if (msg.FromBytes(T2Wire.ReadBytes(r)) && msg.GetPacketType() == (int)BizMessagePacketType.BIZ_MESSAGE_REQUEST)
                        {
                            try
                            {
                                HandleRequest(c, handle, msg);
                            }
                            catch (Exception ex) when (!(ex is IOException))
                            {
                                System.Diagnostics.Trace.WriteLine(ex);
                            }
                        }
                    }
                    else if (kind == T2Wire.Subscribe)
                    {
                        var sub = new TopicSub { Client = c, Index = r.ReadInt32(), Topic = r.ReadString(), Filters = T2Wire.ReadPairs(r), AppData = T2Wire.ReadBytes(r) };
                        lock (state) topicSubs.Add(sub);
                        T2Wire.Send(c.Stream, c.WriteLock, T2Wire.SubscribeAck, w => { w.Write(sub.Index); w.Write(sub.Index); });
                    }
                    else if (kind == T2Wire.Cancel)
                    {
                        int index = r.ReadInt32();
                        lock (state) topicSubs.RemoveAll(s => s.Client == c && s.Index == index);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (state)
            {
                clients.Remove(c);
                topicSubs.RemoveAll(s => s.Client == c);
                issueSubs.RemoveAll(s => s.Client == c);
            }
            c.Tcp.Close();
        }

        private void HandleRequest(Client c, int handle, CT2BizMessage req)
        {
            bool inKey = req.Content == null && req.KeyInfo != null;
            List<Record> rows = ReadRecords(inKey ? req.KeyInfo : req.Content);
            Record row = rows.FirstOrDefault() ?? new Record();
            int function = req.GetFunction();
            List<Record> answer;
            var pushed = new List<Record>();
            lock (state)
            {
                Table table;
                if (LoginFunctions.Contains(function)) answer = Login(c, row);
                else if (PasswordFunctions.Contains(function)) answer = ChangePassword(row);
                else if (function == McSubscribe) answer = SubscribeIssue(c, req, rows);
                else if (function == McUnsubscribe) answer = UnsubscribeIssue(c, req, rows);
                else if ((table = tables.FirstOrDefault(t => t.Enter.Contains(function))) != null) answer = Enter(c, table, row, pushed);
                else if ((table = tables.FirstOrDefault(t => t.Update.Contains(function) || t.Cancel.Contains(function))) != null)
                    answer = Change(table, row, table.Cancel.Contains(function), pushed);
                else if ((table = tables.FirstOrDefault(t => t.Query.Contains(function))) != null) answer = Query(table, row);
                else if (FundQueries.Contains(function)) answer = new List<Record> { Fund(c.Account) };
                else if (HoldQueries.Contains(function)) answer = holds.Where(h => Value(h, "fund_account") == c.Account && Number(h, "current_amount") > 0).Select(Held).ToList();
                else if (TradeQueries.Contains(function)) answer = trades.Where(t => Value(t, "fund_account") == c.Account && KeysMatch(row, t)).ToList();
                else if (HoldDetailQueries.Contains(function)) answer = holds.Where(h => Value(h, "fund_account") == c.Account && Number(h, "current_amount") > 0).Select(Detail).ToList();
                else if (CodeQueries.Contains(function)) answer = CodeTable(row);
                else if (CodeQuoteQueries.Contains(function)) answer = CodeQuotes(row);
                else if (EmptyQueries.Contains(function)) answer = new List<Record>();
                else answer = Error(1003, "function " + function + " is not served");
            }
            var ans = new CT2BizMessage();
            ans.FromBytes(req.ToBytes());
            ans.ChangeReq2AnsMessage();
            ans.KeyInfo = null;
            ans.Content = null;
            var error = answer.Count == 1 ? answer[0].Find("errorno") : null;
            ans.SetReturnCode(error != null && T2PackFormat.ToInt(error.Value) != 0 ? 1 : 0);
            answer = answer.Select(WithPushNames).ToList();
            if (inKey) ans.KeyInfo = Pack(answer);
            else ans.Content = Pack(answer);
            Send(c, handle, ans);
            foreach (var rec in pushed) Publish(rec, rec.Find("businessid") != null);
        }

        private List<Record> Login(Client c, Record row)
        {
            var account = row.Find(AccountNames);
            string name = account == null ? "" : T2PackFormat.ToStr(account.Value);
            if (!accounts.TryGetValue(name, out string pwd) || pwd != PasswordOf(row))
            {
                return Error(1001, "account or password is wrong");
            }
            var rec = Stored(row);
            c.Account = name;
            rec.Set("assetno", (sbyte)'S', name);
            rec.Set("user_token", (sbyte)'S', Guid.NewGuid().ToString("N"));
            rec.Set("init_date", (sbyte)'I', Today());
            return new List<Record> { rec };
        }

        private List<Record> ChangePassword(Record row)
        {
            var account = row.Find(AccountNames);
            string name = account == null ? "" : T2PackFormat.ToStr(account.Value);
            var newPwd = row.Find("newpassword");
            if (!accounts.TryGetValue(name, out string pwd) || pwd != PasswordOf(row) || newPwd == null)
            {
                return Error(1001, "account or password is wrong");
            }
            accounts[name] = Secret(newPwd);
            return new List<Record> { Stored(row) };
        }

        private List<Record> Enter(Client c, Table table, Record row, List<Record> pushed)
        {
            // An exchange refuses an order whose amount is not positive.
            if (table == tables[0] && Get(row, "entrust_amount") != null && Number(row, "entrust_amount") <= 0) return Error(1005, "the entrust amount must be positive");
            var rec = Stored(row);
            // Entered under the session's account when the request names none.
            if (rec.Find("fundaccount") == null && c.Account != null) rec.Set("fund_account", (sbyte)'S', c.Account);
            rec.Set(table.IdField, table.IdType, T2PackFormat.Convert(table.NextId++, table.IdType));
            rec.Set(table.StatusField, (sbyte)'C', (sbyte)table.EnteredStatus);
            rec.Set("init_date", (sbyte)'I', Today());
            rec.Set("entrust_time", (sbyte)'I', int.Parse(DateTime.Now.ToString("HHmmss")));
            table.Rows.Add(rec);
            pushed.Add(rec);
            if (table == tables[0]) Fill(rec, pushed);
            return new List<Record> { rec };
        }

        /// <summary>
        /// Fills an order at its code's last price when its limit crosses it (a buy at or above, a sell at or below):
        /// the order is done, the trade is kept and pushed, and the account's position and cash move with it.
        /// </summary>
        private void Fill(Record order, List<Record> pushed)
        {
            string code = Value(order, "futu_code") ?? Value(order, "stock_code");
            double last = code == null ? double.NaN : LastPrice(code);
            double limit = Get(order, "futu_entrust_price") != null ? Number(order, "futu_entrust_price") : Number(order, "entrust_price");
            char bs = Value(order, "entrust_bs") == "2" ? '2' : '1';
            if (double.IsNaN(last) || (bs == '1' ? limit < last : limit > last)) return;
            int amount = (int)Number(order, "entrust_amount");
            order.Set("business_amount", (sbyte)'I', amount);
            order.Set("business_price", (sbyte)'F', last);
            order.Set(tables[0].StatusField, (sbyte)'C', (sbyte)'8');
            var trade = new Record();
            foreach (string name in new[] { "fund_account", "exchange_type", "futu_code", "stock_code", "entrust_bs", "futures_direction", "hedge_type", "entrust_no", "entrust_amount", "init_date" })
            {
                var f = Get(order, name);
                if (f != null) trade.Set(name, f.Type, f.Value);
            }
            trade.Set("business_id", (sbyte)'S', (trades.Count + 1).ToString(CultureInfo.InvariantCulture));
            trade.Set("business_amount", (sbyte)'I', amount);
            trade.Set("business_price", (sbyte)'F', last);
            trade.Set("futu_business_price", (sbyte)'F', last);
            trade.Set("business_time", (sbyte)'I', int.Parse(DateTime.Now.ToString("HHmmss")));
            trade.Set(tables[0].StatusField, (sbyte)'C', (sbyte)'8');
            trades.Add(trade);
            pushed.Add(trade);

            // Opening (or a securities buy) adds to the side bought or sold; closing takes from the other side.
            string account = Value(order, "fund_account");
            string kp = Value(order, "futures_direction") ?? (bs == '1' ? "1" : "2");
            char side = kp == "1" ? bs : bs == '1' ? '2' : '1';
            int signed = kp == "1" ? amount : -amount;
            var hold = holds.FirstOrDefault(h => Value(h, "fund_account") == account && Value(h, "futu_code") == code && Value(h, "entrust_bs") == side.ToString());
            if (hold == null)
            {
                hold = new Record();
                hold.Set("fund_account", (sbyte)'S', account ?? "");
                hold.Set("exchange_type", (sbyte)'S', Value(order, "exchange_type") ?? "");
                hold.Set("futu_code", (sbyte)'S', code);
                hold.Set("stock_code", (sbyte)'S', code);
                hold.Set("entrust_bs", (sbyte)'C', (sbyte)side);
                holds.Add(hold);
            }
            double held = Number(hold, "current_amount");
            if (signed > 0) hold.Set("average_price", (sbyte)'F', (Number(hold, "average_price") * held + last * amount) / (held + amount));
            foreach (string name in new[] { "current_amount", "hold_amount", "enable_amount", "real_current_amount", "real_enable_amount" }) hold.Set(name, (sbyte)'I', (int)held + signed);
            cash[account] = Cash(account) + (bs == '1' ? -1 : 1) * last * amount;
        }

        private double Cash(string account)
        {
            return cash.TryGetValue(account ?? "", out double c) ? c : StartBalance;
        }

        /// <summary>The account's funds: its cash, and with its positions at their last prices, its equity.</summary>
        private Record Fund(string account)
        {
            double value = holds.Where(h => Value(h, "fund_account") == account).Sum(h => Number(h, "current_amount") * Number(Held(h), "last_price"));
            var rec = new Record();
            rec.Set("fund_account", (sbyte)'S', account ?? "");
            rec.Set("trader_account", (sbyte)'S', account ?? "");
            rec.Set("money_type", (sbyte)'S', "0");
            rec.Set("init_equity", (sbyte)'F', StartBalance);
            foreach (string name in new[] { "balance", "current_balance", "enable_balance", "fetch_balance", "fund_balance" }) rec.Set(name, (sbyte)'F', Cash(account));
            rec.Set("market_value", (sbyte)'F', value);
            rec.Set("asset_balance", (sbyte)'F', Cash(account) + value);
            rec.Set("equity", (sbyte)'F', Cash(account) + value);
            return rec;
        }

        /// <summary>A position as the position detail query reads it (code hyh, exchange sysd, amount dq_cl, price cj_price).</summary>
        private static Record Detail(Record hold)
        {
            var rec = new Record();
            rec.Set("fund_account", (sbyte)'S', Value(hold, "fund_account"));
            rec.Set("hyh", (sbyte)'S', Value(hold, "futu_code"));
            rec.Set("sysd", (sbyte)'S', Value(hold, "exchange_type"));
            rec.Set("entrust_bs", (sbyte)'C', (sbyte)Value(hold, "entrust_bs")[0]);
            rec.Set("dq_cl", (sbyte)'I', (int)Number(hold, "current_amount"));
            rec.Set("cj_price", (sbyte)'F', Number(hold, "average_price"));
            return rec;
        }

        /// <summary>A position as queried: with its code's last price and its value there.</summary>
        private Record Held(Record hold)
        {
            var copy = new Record();
            copy.AddRange(hold);
            double last = LastPrice(Value(hold, "futu_code"));
            if (double.IsNaN(last)) last = Number(hold, "average_price");
            copy.Set("last_price", (sbyte)'F', last);
            copy.Set("futu_last_price", (sbyte)'F', last);
            copy.Set("cost_price", (sbyte)'F', Number(hold, "average_price"));
            copy.Set("market_value", (sbyte)'F', last * Number(hold, "current_amount"));
            return copy;
        }

        private List<Record> Change(Table table, Record row, bool cancel, List<Record> pushed)
        {
            // The UFX cancel names the id by its numbered name.
            var id = Get(row, table.IdField);
            var rec = id == null ? null : table.Rows.FirstOrDefault(r => Same(r.Find(Norm(table.IdField)), id) && KeysMatch(row, r));
            if (rec == null)
            {
                return Error(1002, "no such record");
            }
            if (cancel && table == tables[0] && Value(rec, table.StatusField) == "8")
            {
                return Error(1004, "the order is filled");
            }
            if (cancel)
            {
                rec.Set(table.StatusField, (sbyte)'C', (sbyte)table.CancelledStatus);
                if (table == tables[0]) rec.Set("withdraw_amount", (sbyte)'I', (int)(Number(rec, "entrust_amount") - Number(rec, "business_amount")));
            }
            else
            {
                foreach (var f in Stored(row).Where(f => !IsEmpty(f.Value))) rec.Set(f.Name, f.Type, f.Value);
            }
            pushed.Add(rec);
            return new List<Record> { rec };
        }

        private List<Record> Query(Table table, Record row)
        {
            IEnumerable<Record> found = table.Rows.Where(r => KeysMatch(row, r));
            var position = row.Find("positionstr");
            if (position != null && !IsEmpty(position.Value))
            {
                int after = T2PackFormat.ToInt(position.Value);
                found = found.Where(r => T2PackFormat.ToInt(r.Find(Norm(table.IdField)).Value) > after);
            }
            var limit = row.Find(new[] { "requestnum", "reqnum" });
            if (limit != null && T2PackFormat.ToInt(limit.Value) > 0) found = found.Take(T2PackFormat.ToInt(limit.Value));
            return found.Select(r =>
            {
                var copy = new Record();
                copy.AddRange(r.Select(f => new Field { Name = f.Name, Type = f.Type, Value = f.Value }));
                copy.Set("position_str", (sbyte)'S', T2PackFormat.ToStr(r.Find(Norm(table.IdField)).Value));
                return copy;
            }).ToList();
        }

        private List<Record> SubscribeIssue(Client c, CT2BizMessage req, List<Record> rows)
        {
            foreach (var row in rows.DefaultIfEmpty(new Record()))
            {
                var type = row.Find("issuetype");
                int issueType = type != null ? T2PackFormat.ToInt(type.Value) : req.GetIssueType();
                issueSubs.Add(new IssueSub { Client = c, IssueType = issueType, Keys = row });
            }
            return rows.Select(Stored).ToList();
        }

        private List<Record> UnsubscribeIssue(Client c, CT2BizMessage req, List<Record> rows)
        {
            foreach (var row in rows.DefaultIfEmpty(new Record()))
            {
                var type = row.Find("issuetype");
                int issueType = type != null ? T2PackFormat.ToInt(type.Value) : req.GetIssueType();
                issueSubs.RemoveAll(s => s.Client == c && s.IssueType == issueType && KeysMatch(row, s.Keys));
            }
            return rows.Select(Stored).ToList();
        }

        /// <summary>
        /// Sends a changed record to every topic and issue-type subscriber whose filters it meets: a trade to the
        /// trade pushes only, any other record to the others.
        /// </summary>
        private void Publish(Record rec, bool trade)
        {
            List<TopicSub> topics;
            List<IssueSub> issues;
            lock (state)
            {
                topics = topicSubs.Where(s => TradeTopics.Contains(s.Topic) == trade && FiltersMatch(s.Filters, rec)).ToList();
                issues = issueSubs.Where(s => TradeIssueTypes.Contains(s.IssueType) == trade && KeysMatch(s.Keys, rec)).ToList();
            }
            byte[] body = Pack(new List<Record> { WithPushNames(rec) });
            foreach (var s in topics)
            {
                var filterRow = new Record();
                filterRow.AddRange(s.Filters.Select(f => new Field { Name = f.Key, Type = (sbyte)'S', Value = f.Value }));
                byte[] filter = Pack(new List<Record> { filterRow });
                Try(() => T2Wire.Send(s.Client.Stream, s.Client.WriteLock, T2Wire.Publish, w =>
                {
                    w.Write(s.Index);
                    w.Write(s.Topic);
                    T2Wire.WriteBytes(w, filter);
                    T2Wire.WriteBytes(w, s.AppData);
                    T2Wire.WriteBytes(w, body);
                }));
            }
            foreach (var s in issues)
            {
                var push = new CT2BizMessage();
                push.SetFunction(McPush);
                push.SetIssueType(s.IssueType);
                push.Content = body;
                Send(s.Client, 0, push);
            }
        }

        /// <summary>
        /// The numbered names (several split by commas) under which the UFX (VELMENIA) connectors and the command server's
        /// clients send and read the order and instruction fields this server reads or sets; the command server's change and
        /// status replies read theirs with the prefix ua_, its pushes under names of their own.
        /// </summary>
        private static readonly Dictionary<string, string> UfxPushNames = new Dictionary<string, string>
        {
            { "init_date", "884,22846,22634,order_date" }, { "fund_account", "928" }, { "exchange_type", "1004,22482,exchange_id" }, { "entrust_bs", "1206" }, { "entrust_status", "1230" },
            { "entrust_no", "1262" }, { "business_amount", "1312,22678,trade_amount" }, { "entrust_amount", "1460" }, { "futures_direction", "2568" },
            { "entrust_time", "2768,22656,order_time" }, { "futu_entrust_price", "3060" }, { "withdraw_amount", "3132,22728,cancel_amount" }, { "futu_code", "3234" },
            { "cmd_id", "22380,ua_cmd_id" }, { "cmd_run_status", "22606,ua_cmd_run_status" },
            { "error_no", "832,ua_error_no" }, { "error_info", "852,ua_error_info" }, { "strtegy_type", "22394,ua_strategy_type,strategy_id" },
            { "prod_account", "22418" }, { "combi_no", "22444" }, { "trader_id", "22462,ua_trader_id" }, { "order_code", "22506,instrument_id" },
            { "order_bs", "22534,direction" }, { "order_amount", "22556,ua_order_volume,order_volume" }, { "order_price", "22582,ua_order_price" },
            { "business_price", "22704,trade_price" }, { "position_str", "22944" }, { "chEntrustProp", "22822" }, { "extra_param_len", "22792" },
            { "user_id", "ua_user_id" }, { "account_id", "ua_account_id" }, { "tradeaddress", "ua_trade_address" },
        };

        /// <summary>A field by its name, its name without underscores or its numbered name.</summary>
        private static Field Get(Record rec, string name)
        {
            return rec.Find(Norm(name)) ?? (UfxPushNames.TryGetValue(name, out string number) ? rec.Find(number.Split(',')) : null);
        }

        private static string Value(Record rec, string name)
        {
            var f = Get(rec, name);
            return f == null ? null : T2PackFormat.ToStr(f.Value);
        }

        private static double Number(Record rec, string name)
        {
            var f = Get(rec, name);
            return f == null ? 0 : T2PackFormat.ToDouble(f.Value);
        }

        /// <summary>
        /// The record as answered or pushed: each field also under the other names the clients' parsers read it by
        /// (its words joined, with or without a type letter: entrustno, nEntrustNo; the UFX parsers' numbered names).
        /// </summary>
        private static Record WithPushNames(Record rec)
        {
            var copy = new Record();
            copy.AddRange(rec);
            // An instruction's extra parameters (raw bytes) are read with their length.
            if (rec.Find("entrustprop")?.Value is byte[] extra) copy.Set("extra_param_len", (sbyte)'I', extra.Length);
            foreach (var f in copy.ToList())
            {
                string plain = UfxPushNames.FirstOrDefault(n => n.Value.Split(',').Contains(f.Name)).Key ?? f.Name;
                char prefix = (char)f.Type == 'I' ? 'n' : (char)f.Type == 'C' ? 'c' : (char)f.Type == 'F' ? 'f' : 's';
                var names = !plain.Contains("_") ? new List<string>() : new List<string> { plain, plain.Replace("_", ""), prefix + string.Concat(plain.Split('_').Where(w => w.Length > 0).Select(w => char.ToUpperInvariant(w[0]) + w.Substring(1))) };
                if (UfxPushNames.TryGetValue(plain, out string ufx)) names.AddRange(ufx.Split(','));
                foreach (var name in names.Where(n => !copy.Any(x => x.Name == n)))
                {
                    copy.Add(new Field { Name = name, Type = f.Type, Value = f.Value });
                }
            }
            return copy;
        }

        private void Send(Client c, int handle, CT2BizMessage msg)
        {
            byte[] bytes = msg.ToBytes();
            Try(() => T2Wire.Send(c.Stream, c.WriteLock, T2Wire.Biz, w => { w.Write(handle); T2Wire.WriteBytes(w, bytes); }));
        }

        private static void Try(Action send)
        {
            try
            {
                send();
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static List<Record> Error(int code, string text)
        {
            var rec = new Record();
            rec.Set("error_no", (sbyte)'I', code);
            rec.Set("error_info", (sbyte)'S', text);
            return new List<Record> { rec };
        }

        /// <summary>The password a request carries.</summary>
        private static string PasswordOf(Record row)
        {
            var f = row.Find(PasswordNames);
            return f == null ? "" : Secret(f);
        }

        /// <summary>A password field's text, decoded when it came as encoded bytes.</summary>
        private static string Secret(Field f)
        {
            if (f.Value is byte[] raw) return System.Text.Encoding.ASCII.GetString(CClbT2sdk.DecodeExCSharp(raw));
            return T2PackFormat.ToStr(f.Value);
        }

        /// <summary>A request row without its secrets and paging fields.</summary>
        private static Record Stored(Record row)
        {
            var rec = new Record();
            rec.AddRange(row.Where(f => !NotStored.Contains(Norm(f.Name))).Select(f => new Field { Name = f.Name, Type = f.Type, Value = f.Value }));
            return rec;
        }

        /// <summary>Every key field the request fills in must equal the record's field of the same name.</summary>
        private static bool KeysMatch(Record request, Record rec)
        {
            foreach (var f in request)
            {
                string n = Norm(f.Name);
                if (!KeyNames.Contains(n) || IsEmpty(f.Value)) continue;
                var other = rec.Find(n);
                if (other != null && !Same(other, f)) return false;
            }
            return true;
        }

        /// <summary>
        /// A topic filter matches when the record's field of that name (a "_list" filter holds several values split by
        /// character 2) has one of the filter's values; a filter whose name the record lacks matches any field value.
        /// </summary>
        private static bool FiltersMatch(List<KeyValuePair<string, string>> filters, Record rec)
        {
            foreach (var f in filters)
            {
                if (string.IsNullOrEmpty(f.Value)) continue;
                var values = f.Value.Split('\x0002');
                string n = Norm(f.Key);
                var field = rec.Find(n) ?? (n.EndsWith("list") ? rec.Find(n.Substring(0, n.Length - 4)) : null);
                if (field != null ? !values.Contains(T2PackFormat.ToStr(field.Value)) : !rec.Any(r => values.Contains(T2PackFormat.ToStr(r.Value))))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool Same(Field a, Field b)
        {
            return a != null && b != null && T2PackFormat.ToStr(a.Value) == T2PackFormat.ToStr(b.Value);
        }

        private static bool IsEmpty(object v)
        {
            string s = T2PackFormat.ToStr(v).Trim();
            return s.Length == 0 || s == "0";
        }

        /// <summary>Field names compared without case, underscores or a type prefix: szFundAccount = fund_account = fundaccount.</summary>
        private static string Norm(string name)
        {
            return Regex.Replace(name ?? "", "^[a-z]{1,2}(?=[A-Z])", "").Replace("_", "").ToLowerInvariant();
        }

        private static int Today()
        {
            return int.Parse(DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
        }

        private static List<Record> ReadRecords(byte[] body)
        {
            var list = new List<Record>();
            var sets = body == null ? null : T2PackFormat.Read(body, out _);
            if (sets == null || sets.Count == 0) return list;
            var ds = sets[0];
            foreach (var values in ds.Rows)
            {
                var rec = new Record();
                for (int i = 0; i < ds.Columns.Count; i++) rec.Add(new Field { Name = ds.Columns[i].Name, Type = ds.Columns[i].Type, Value = values[i] });
                list.Add(rec);
            }
            return list;
        }

        private static byte[] Pack(List<Record> rows)
        {
            var ds = new T2Dataset();
            foreach (var f in rows.SelectMany(r => r))
            {
                if (ds.FindCol(f.Name) < 0) ds.Columns.Add(new T2Column { Name = f.Name, Type = f.Type, Width = 255, Scale = 4 });
            }
            foreach (var r in rows)
            {
                var values = new object[ds.Columns.Count];
                foreach (var f in r)
                {
                    int i = ds.FindCol(f.Name);
                    values[i] = T2PackFormat.Convert(f.Value, ds.Columns[i].Type);
                }
                ds.Rows.Add(values);
            }
            return T2PackFormat.Write(new List<T2Dataset> { ds }, 2);
        }
    }
}
