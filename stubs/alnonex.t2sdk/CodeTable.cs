// Stand-in for the T2 server that the alnonex.t2sdk library talks to: the counter's contract table and its contracts'
// quotes. It lists the instruments of the quote stand-in's data file that a counter trades (shares, funds, bonds and
// their options; not the indexes) with the exchange types and product types its clients read, as of the server's own
// trading day, and answers a contract's quote with the quote stand-in's current one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace alnonex.t2sdk.Server
{
    /// <summary>One instrument of the quote stand-in's data file.</summary>
    public class T2Contract
    {
        public string Code;
        public string Name;
        /// <summary>Exchange (MIC), e.g. XSHG or XSHO.</summary>
        public string Exchange;
        /// <summary>Board within the exchange, e.g. ESA.M or OPT; MRI for an index.</summary>
        public string Board;
        /// <summary>Key (code.exchange) of the instrument an option derives from; "" for none.</summary>
        public string Underlying = "";
        /// <summary>C or P for an option, "" otherwise.</summary>
        public string CallPut = "";
        public double Strike;
        /// <summary>Last trading day of an option, yyyyMMdd.</summary>
        public int Expiry;
        /// <summary>Units of the underlying one contract stands for.</summary>
        public double Multiplier = 1;
    }

    /// <summary>A contract's quote now: its prices, its best bid and ask with their volumes, its volume and turnover.</summary>
    public class T2Quote
    {
        public double PreClose;
        public double Open;
        public double High;
        public double Low;
        public double Last;
        public double Bid;
        public long BidVolume;
        public double Ask;
        public long AskVolume;
        public long Volume;
        public double Turnover;
    }

    public partial class T2Server
    {
        /// <summary>Queries of the contract table (the UFX connectors' futures and option contract query).</summary>
        private static readonly int[] CodeQueries = { 8106011 };

        /// <summary>Queries of a contract's quote (the UFX connectors' contract quote query).</summary>
        private static readonly int[] CodeQuoteQueries = { 8106008 };

        /// <summary>The exchanges (MIC) and the exchange types the counter's clients name them by.</summary>
        private static readonly Dictionary<string, string> ExchangeTypes = new Dictionary<string, string>
        {
            { "XSHG", "SH" }, { "XSHE", "SZ" }, { "XSHO", "SHO" }, { "XSZO", "SZO" },
        };

        /// <summary>The instruments the counter lists (LocalServers hands over the quote stand-in's).</summary>
        public IList<T2Contract> Contracts { get; set; } = new List<T2Contract>();

        /// <summary>
        /// The day the contracts' data file is of: the counter lists them as of its own trading day (today), each option
        /// with the days to its expiry it had on that day.
        /// </summary>
        public DateTime ContractsDate { get; set; } = DateTime.Today;

        /// <summary>A code's quote now (null when it has none), as LocalServers takes it from the quote stand-in.</summary>
        public Func<string, T2Quote> Quote { get; set; } = code => null;

        /// <summary>
        /// The contracts as the contract query answers them: a share, fund or bond as a security (product type 6), an
        /// option (7) with its type (C or P), strike, underlying, expiry and multiplier.
        /// </summary>
        private List<Record> CodeTable(Record row)
        {
            var list = new List<Record>();
            foreach (var c in Contracts.Where(c => c.Board != "MRI"))
            {
                var rec = new Record();
                bool option = !string.IsNullOrEmpty(c.CallPut);
                rec.Set("futu_code", (sbyte)'S', c.Code);
                rec.Set("futu_name", (sbyte)'S', c.Name);
                rec.Set("exchange_type", (sbyte)'S', ExchangeTypes.TryGetValue(c.Exchange, out string type) ? type : c.Exchange);
                rec.Set("futucode_type", (sbyte)'S', c.Board);
                rec.Set("product_type", (sbyte)'C', (sbyte)(option ? '7' : '6'));
                rec.Set("amount_per_hand", (sbyte)'F', c.Multiplier);
                if (option)
                {
                    DateTime expiry = DateTime.ParseExact(c.Expiry.ToString(CultureInfo.InvariantCulture), "yyyyMMdd", CultureInfo.InvariantCulture);
                    rec.Set("fopt_type", (sbyte)'C', (sbyte)c.CallPut[0]);
                    rec.Set("fopt_strike_price", (sbyte)'F', c.Strike);
                    rec.Set("underlying_code", (sbyte)'S', c.Underlying.Split('.')[0]);
                    rec.Set("expire_date", (sbyte)'I', int.Parse(DateTime.Today.Add(expiry - ContractsDate.Date).ToString("yyyyMMdd", CultureInfo.InvariantCulture)));
                }
                if (KeysMatch(row, rec)) list.Add(rec);
            }
            return list;
        }

        /// <summary>The quotes of the listed contracts the query names, each with its contract's code, name and exchange type.</summary>
        private List<Record> CodeQuotes(Record row)
        {
            var list = new List<Record>();
            foreach (var rec in CodeTable(row))
            {
                T2Quote q = Quote(Value(rec, "futu_code"));
                if (q == null) continue;
                foreach (var p in new[] { ("pre_close_price", q.PreClose), ("pre_square_price", q.PreClose), ("futu_open_price", q.Open), ("futu_high_price", q.High),
                    ("futu_low_price", q.Low), ("futu_last_price", q.Last), ("high_buy_price", q.Bid), ("low_sell_price", q.Ask), ("business_balance", q.Turnover) })
                {
                    rec.Set(p.Item1, (sbyte)'F', p.Item2);
                }
                rec.Set("high_buy_amount", (sbyte)'I', (int)q.BidVolume);
                rec.Set("low_sell_amount", (sbyte)'I', (int)q.AskVolume);
                rec.Set("business_amount", (sbyte)'I', (int)q.Volume);
                list.Add(rec);
            }
            return list;
        }
    }
}
