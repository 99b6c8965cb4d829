// Stand-in for the QFormula formula-language library: parser and evaluator of the formula language.
// A formula is a list of statements "NAME:expr" (output line) or "NAME:=expr" (intermediate value),
// each ended by ';' or '#', with "//" comments. Expressions take numbers, parameters, quote fields
// (DATE TIME OPEN HIGH LOW CLOSE VOL AMOUNT, or O H L C V), earlier variables, + - * /, comparisons,
// AND/OR and the functions in Functions; every value is a series over the bars.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QFormula
{
    internal class FormulaException : Exception
    {
        public readonly int Code;

        public FormulaException(int code, string message) : base(message)
        {
            Code = code;
        }
    }

    internal class FormulaStatement
    {
        public string Name;
        public bool Output;
        public Func<FormulaContext, double[]> Expr;
    }

    internal class FormulaContext
    {
        public int Count;
        public IDictionary<string, double[]> Data;
        public IDictionary<string, double> Params;
        public Dictionary<string, double[]> Vars = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase);

        public double[] Lookup(string name)
        {
            if (Vars.TryGetValue(name, out var v)) return v;
            if (Params.TryGetValue(name, out var p)) return FormulaProgram.Fill(Count, p);
            string key = FormulaProgram.DataKey(name);
            if (key == null) throw new FormulaException(FormulaProgram.ERR_UNKNOWN, "未知的名称: " + name);
            if (!Data.TryGetValue(key, out var d)) throw new FormulaException(FormulaProgram.ERR_DATA, "缺少行情数据: " + key);
            if (d.Length == Count) return d;
            var r = FormulaProgram.Fill(Count, double.NaN);
            Array.Copy(d, r, Math.Min(d.Length, Count));
            return r;
        }
    }

    internal class FormulaProgram
    {
        public const int ERR_SYNTAX = 1, ERR_UNKNOWN = 2, ERR_ARGS = 3, ERR_DATA = 4, ERR_NOT_COMPILED = 5, ERR_INDEX = 6;

        public static readonly string[] DataKeys = { "DATE", "TIME", "OPEN", "HIGH", "LOW", "CLOSE", "VOL", "AMOUNT" };
        private static readonly Dictionary<string, string> Alias = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        { { "O", "OPEN" }, { "H", "HIGH" }, { "L", "LOW" }, { "C", "CLOSE" }, { "V", "VOL" } };

        /// <summary>Name to (argument count, body); each body gets series of equal length.</summary>
        private static readonly Dictionary<string, KeyValuePair<int, Func<double[][], double[]>>> Functions =
            new Dictionary<string, KeyValuePair<int, Func<double[][], double[]>>>(StringComparer.OrdinalIgnoreCase)
        {
            { "MA", F(2, a => Map(a, i => Window(a[0], i, a[1][i], true, w => w.Average()))) },
            { "SUM", F(2, a => Map(a, i => Window(a[0], i, a[1][i], false, w => w.Sum()))) },
            { "HHV", F(2, a => Map(a, i => Window(a[0], i, a[1][i], false, w => w.Max()))) },
            { "LLV", F(2, a => Map(a, i => Window(a[0], i, a[1][i], false, w => w.Min()))) },
            { "STD", F(2, a => Map(a, i => Window(a[0], i, a[1][i], true, Std))) },
            { "EMA", F(2, a => Smooth(a[0], i => 2 / (a[1][i] + 1))) },
            { "SMA", F(3, a => Smooth(a[0], i => a[2][i] / a[1][i])) },
            { "REF", F(2, a => Map(a, i => a[1][i] >= 0 && a[1][i] <= i ? a[0][i - (int)a[1][i]] : double.NaN)) },
            { "CROSS", F(2, a => Map(a, i => i > 0 && a[0][i - 1] < a[1][i - 1] && a[0][i] > a[1][i] ? 1 : 0)) },
            { "IF", F(3, a => Map(a, i => double.IsNaN(a[0][i]) ? double.NaN : a[0][i] != 0 ? a[1][i] : a[2][i])) },
            { "ABS", F(1, a => Map(a, i => Math.Abs(a[0][i]))) },
            { "MAX", F(2, a => Map(a, i => Math.Max(a[0][i], a[1][i]))) },
            { "MIN", F(2, a => Map(a, i => Math.Min(a[0][i], a[1][i]))) },
            { "SAR", F(2, a => Sar(a[2], a[3], a[0], a[1])) },
        };

        public List<FormulaStatement> Statements = new List<FormulaStatement>();
        public int NeedDataType;

        private string m_text;
        private int m_pos;

        /// <summary>Quote field a name stands for, or null.</summary>
        public static string DataKey(string name)
        {
            string key = Alias.TryGetValue(name, out var a) ? a : name.ToUpperInvariant();
            return Array.IndexOf(DataKeys, key) < 0 ? null : key;
        }

        public static double[] Fill(int n, double v)
        {
            var r = new double[n];
            for (int i = 0; i < n; i++) r[i] = v;
            return r;
        }

        /// <summary>Runs every statement in order over count bars; returns the variables by name.</summary>
        public Dictionary<string, double[]> Run(int count, IDictionary<string, double[]> data, IDictionary<string, double> prms)
        {
            var ctx = new FormulaContext { Count = count, Data = data, Params = prms };
            foreach (var st in Statements)
                ctx.Vars[st.Name] = st.Expr(ctx);
            return ctx.Vars;
        }

        #region functions
        private static KeyValuePair<int, Func<double[][], double[]>> F(int count, Func<double[][], double[]> body)
        {
            return new KeyValuePair<int, Func<double[][], double[]>>(count, body);
        }

        private static double[] Map(double[][] a, Func<int, double> f)
        {
            var r = new double[a[0].Length];
            for (int i = 0; i < r.Length; i++) r[i] = f(i);
            return r;
        }

        /// <summary>Aggregates the last n bars up to bar i; n of 0 means all bars so far. With full set a
        /// window longer than the bars so far has no value, otherwise it is cut to them.</summary>
        private static double Window(double[] x, int i, double n, bool full, Func<IEnumerable<double>, double> agg)
        {
            if (double.IsNaN(n) || n < 0) return double.NaN;
            int len = n < 1 ? i + 1 : (int)n;
            if (len > i + 1)
            {
                if (full) return double.NaN;
                len = i + 1;
            }
            var w = x.Skip(i - len + 1).Take(len);
            return w.Any(double.IsNaN) ? double.NaN : agg(w);
        }

        private static double Std(IEnumerable<double> w)
        {
            int n = w.Count();
            if (n < 2) return double.NaN;
            double avg = w.Average();
            return Math.Sqrt(w.Sum(v => (v - avg) * (v - avg)) / (n - 1));
        }

        /// <summary>Wilder's parabolic SAR over highs h and lows l, step and limit in percent: it starts rising from the
        /// first bar's low, moves af of the way to the extreme point each bar (af starts at step and grows by step at each
        /// new extreme, up to the limit), stays out of the last two bars' range, and turns to the extreme point when a
        /// bar crosses it. The first bar has no value.</summary>
        private static double[] Sar(double[] h, double[] l, double[] step, double[] limit)
        {
            var r = Fill(h.Length, double.NaN);
            if (h.Length == 0) return r;
            bool up = true;
            double sar = l[0], ep = h[0], af = step[0] / 100;
            for (int i = 1; i < h.Length; i++)
            {
                sar += af * (ep - sar);
                sar = up ? Math.Min(sar, Math.Min(l[i - 1], l[Math.Max(i - 2, 0)])) : Math.Max(sar, Math.Max(h[i - 1], h[Math.Max(i - 2, 0)]));
                if (up ? l[i] < sar : h[i] > sar)
                {
                    up = !up;
                    sar = ep;
                    ep = up ? h[i] : l[i];
                    af = step[i] / 100;
                }
                else if (up ? h[i] > ep : l[i] < ep)
                {
                    ep = up ? h[i] : l[i];
                    af = Math.Min(af + step[i] / 100, limit[i] / 100);
                }
                r[i] = sar;
            }
            return r;
        }

        /// <summary>Y = k*X + (1-k)*Y', starting from the first X; bars without X keep the last Y.</summary>
        private static double[] Smooth(double[] x, Func<int, double> k)
        {
            var r = new double[x.Length];
            double y = double.NaN;
            for (int i = 0; i < x.Length; i++)
            {
                if (!double.IsNaN(x[i]))
                    y = double.IsNaN(y) ? x[i] : k(i) * x[i] + (1 - k(i)) * y;
                r[i] = y;
            }
            return r;
        }
        #endregion

        #region parser
        public static FormulaProgram Parse(string text)
        {
            var program = new FormulaProgram { m_text = text ?? string.Empty };
            program.ParseStatements();
            return program;
        }

        private void ParseStatements()
        {
            var defined = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            while (Skip() < m_text.Length)
            {
                if (Eat(";") || Eat("#")) continue;
                string name = Ident();
                bool output;
                if (name.Length > 0 && Eat(":=")) output = false;
                else if (name.Length > 0 && Eat(":")) output = true;
                else throw Error(ERR_SYNTAX, "语句缺少名称");
                if (!defined.Add(name)) throw Error(ERR_SYNTAX, "重复定义: " + name);
                var expr = Or();
                if (Skip() < m_text.Length && !Eat(";") && !Eat("#")) throw Error(ERR_SYNTAX, "语句未结束");
                Statements.Add(new FormulaStatement { Name = name, Output = output, Expr = expr });
            }
            if (Statements.Count == 0) throw Error(ERR_SYNTAX, "公式内容为空");
        }

        private Func<FormulaContext, double[]> Or()
        {
            var e = And();
            while (Eat("||") || Word("OR")) e = Bin(e, And(), (x, y) => x != 0 || y != 0 ? 1 : 0);
            return e;
        }

        private Func<FormulaContext, double[]> And()
        {
            var e = Compare();
            while (Eat("&&") || Word("AND")) e = Bin(e, Compare(), (x, y) => x != 0 && y != 0 ? 1 : 0);
            return e;
        }

        private Func<FormulaContext, double[]> Compare()
        {
            var e = Sum();
            while (true)
            {
                if (Eat(">=")) e = Bin(e, Sum(), (x, y) => x >= y ? 1 : 0);
                else if (Eat("<=")) e = Bin(e, Sum(), (x, y) => x <= y ? 1 : 0);
                else if (Eat("<>") || Eat("!=")) e = Bin(e, Sum(), (x, y) => x != y ? 1 : 0);
                else if (Eat("==") || Eat("=")) e = Bin(e, Sum(), (x, y) => x == y ? 1 : 0);
                else if (Eat(">")) e = Bin(e, Sum(), (x, y) => x > y ? 1 : 0);
                else if (Eat("<")) e = Bin(e, Sum(), (x, y) => x < y ? 1 : 0);
                else return e;
            }
        }

        private Func<FormulaContext, double[]> Sum()
        {
            var e = Product();
            while (true)
            {
                if (Eat("+")) e = Bin(e, Product(), (x, y) => x + y);
                else if (Eat("-")) e = Bin(e, Product(), (x, y) => x - y);
                else return e;
            }
        }

        private Func<FormulaContext, double[]> Product()
        {
            var e = Unary();
            while (true)
            {
                if (Eat("*")) e = Bin(e, Unary(), (x, y) => x * y);
                else if (Eat("/")) e = Bin(e, Unary(), (x, y) => y == 0 ? double.NaN : x / y);
                else return e;
            }
        }

        private Func<FormulaContext, double[]> Unary()
        {
            if (Eat("-"))
            {
                var e = Unary();
                return c => e(c).Select(v => -v).ToArray();
            }
            if (Eat("+")) return Unary();
            return Primary();
        }

        private Func<FormulaContext, double[]> Primary()
        {
            if (Eat("("))
            {
                var e = Or();
                if (!Eat(")")) throw Error(ERR_SYNTAX, "缺少 )");
                return e;
            }
            int start = Skip();
            while (m_pos < m_text.Length && (char.IsDigit(m_text[m_pos]) || m_text[m_pos] == '.')) m_pos++;
            if (m_pos > start)
            {
                if (!double.TryParse(m_text.Substring(start, m_pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                    throw Error(ERR_SYNTAX, "无效的数字");
                return c => Fill(c.Count, number);
            }
            string name = Ident();
            if (name.Length == 0) throw Error(ERR_SYNTAX, "语法错误");
            if (Eat("("))
            {
                if (!Functions.TryGetValue(name, out var fn)) throw Error(ERR_UNKNOWN, "未知的函数: " + name);
                var args = new List<Func<FormulaContext, double[]>>();
                if (!Eat(")"))
                {
                    do args.Add(Or()); while (Eat(","));
                    if (!Eat(")")) throw Error(ERR_SYNTAX, "缺少 )");
                }
                if (args.Count != fn.Key) throw Error(ERR_ARGS, string.Format("函数 {0} 需要 {1} 个参数", name, fn.Key));
                if (string.Equals(name, "SAR", StringComparison.OrdinalIgnoreCase))
                {
                    // SAR(STEP,MAXP) also reads the bars' highs and lows.
                    NeedDataType |= 1 << Array.IndexOf(DataKeys, "HIGH") | 1 << Array.IndexOf(DataKeys, "LOW");
                    args.Add(c => c.Lookup("HIGH"));
                    args.Add(c => c.Lookup("LOW"));
                }
                return c => fn.Value(args.Select(a => a(c)).ToArray());
            }
            if (DataKey(name) != null) NeedDataType |= 1 << Array.IndexOf(DataKeys, DataKey(name));
            return c => c.Lookup(name);
        }

        private static Func<FormulaContext, double[]> Bin(Func<FormulaContext, double[]> a, Func<FormulaContext, double[]> b, Func<double, double, double> op)
        {
            return c =>
            {
                double[] x = a(c), y = b(c), r = new double[x.Length];
                for (int i = 0; i < r.Length; i++)
                    r[i] = double.IsNaN(x[i]) || double.IsNaN(y[i]) ? double.NaN : op(x[i], y[i]);
                return r;
            };
        }

        /// <summary>Skips blanks and "//" comments; returns the position reached.</summary>
        private int Skip()
        {
            while (m_pos < m_text.Length)
            {
                if (char.IsWhiteSpace(m_text[m_pos])) m_pos++;
                else if (string.CompareOrdinal(m_text, m_pos, "//", 0, 2) == 0)
                    while (m_pos < m_text.Length && m_text[m_pos] != '\n') m_pos++;
                else break;
            }
            return m_pos;
        }

        private bool Eat(string token)
        {
            Skip();
            if (string.CompareOrdinal(m_text, m_pos, token, 0, token.Length) != 0) return false;
            m_pos += token.Length;
            return true;
        }

        private string Ident()
        {
            int start = Skip();
            if (m_pos < m_text.Length && (char.IsLetter(m_text[m_pos]) || m_text[m_pos] == '_'))
                while (m_pos < m_text.Length && (char.IsLetterOrDigit(m_text[m_pos]) || m_text[m_pos] == '_')) m_pos++;
            return m_text.Substring(start, m_pos - start);
        }

        private bool Word(string word)
        {
            int start = m_pos;
            if (string.Equals(Ident(), word, StringComparison.OrdinalIgnoreCase)) return true;
            m_pos = start;
            return false;
        }

        private FormulaException Error(int code, string message)
        {
            return new FormulaException(code, string.Format("{0} (第 {1} 个字符)", message, m_pos + 1));
        }
        #endregion
    }
}
