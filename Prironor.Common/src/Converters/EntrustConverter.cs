using System.Collections.Generic;
using System.Linq;

namespace Prironor.Common.Converters
{
    /// <summary>
    /// 委托字段转换: the codes of direction, open/close, hedge, status and order kind, and their
    /// display names. A code without a name is shown as its own text.
    /// </summary>
    public static partial class EntrustConverter
    {
        /// <summary>
        /// 普通委托属性
        /// </summary>
        public const string CHAR_COMMON = "0";

        private static readonly Dictionary<char, string> m_bs = new Dictionary<char, string>
        {
            { '1', "买入" }, { '2', "卖出" }
        };

        private static readonly Dictionary<char, string> m_direction = new Dictionary<char, string>
        {
            { '1', "多" }, { '2', "空" }
        };

        private static readonly Dictionary<char, string> m_kp = new Dictionary<char, string>
        {
            { '\0', "" }, { '1', "开仓" }, { '2', "平仓" }, { '3', "交割" }, { '4', "平今" },
            { 'A', "自动开平" }, { 'B', "自动平仓" }, { 'C', "自动平今" }, { 'D', "平今优先" }
        };

        private static readonly Dictionary<char, string> m_hedge = new Dictionary<char, string>
        {
            { '0', "投机" }, { '1', "套保" }, { '2', "套利" }, { '3', "做市" }
        };

        private static readonly Dictionary<char, string> m_soptHedge = new Dictionary<char, string>
        {
            { '0', "普通" }, { '1', "备兑" }
        };

        private static readonly Dictionary<char, string> m_status = new Dictionary<char, string>
        {
            { '0', "未报" }, { '1', "正报" }, { '2', "已报" }, { '3', "待撤" }, { '4', "部成待撤" }, { '5', "部成部撤" },
            { '6', "已撤" }, { '7', "部成" }, { '8', "已成" }, { '9', "废单" }, { 'C', "报盘中" }, { 'D', "撤废" },
            { 'S', "改单中" }, { 'T', "部成改单中" }
        };

        private static readonly Dictionary<char, string> m_weave = new Dictionary<char, string>
        {
            { '0', "普通单" }, { '1', "套利单" }, { '6', "互换单" }, { '7', "价差单" }, { '8', "跨式报单" },
            { 'D', "跨期套利" }, { 'E', "宽跨期式套利" }
        };

        private static string Name(Dictionary<char, string> table, object code)
        {
            if (code == null)
            {
                return string.Empty;
            }
            string text = code.ToString();
            string name;
            if (text.Length == 1 && table.TryGetValue(text[0], out name))
            {
                return name;
            }
            if (text.Length == 0 && table.TryGetValue('\0', out name))
            {
                return name;
            }
            return text;
        }

        /// <summary>
        /// The code of a display name, or of a code given as text; '\0' when there is none.
        /// </summary>
        private static char Code(Dictionary<char, string> table, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return '\0';
            }
            foreach (KeyValuePair<char, string> kv in table.Where(kv => kv.Value == name))
            {
                return kv.Key;
            }
            return name.Length == 1 && table.ContainsKey(name[0]) ? name[0] : '\0';
        }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public static string GetBs(object code)
        {
            return Name(m_bs, code);
        }

        public static char GetBsbyName(string name)
        {
            return Code(m_bs, name);
        }

        /// <summary>
        /// 多空
        /// </summary>
        public static string GeDirection(object code)
        {
            return Name(m_direction, code);
        }

        /// <summary>
        /// 开平标志
        /// </summary>
        public static string GetKp(object code)
        {
            return Name(m_kp, code);
        }

        public static char GetKpFromName(string name)
        {
            return Code(m_kp, name);
        }

        /// <summary>
        /// 投机套保
        /// </summary>
        public static string GetHedge(object code)
        {
            return Name(m_hedge, code);
        }

        public static char GetHedgybyName(string name)
        {
            return Code(m_hedge, name);
        }

        /// <summary>
        /// The hedge names offered when ordering.
        /// </summary>
        public static string GetSpecFlagStr(char code)
        {
            return Name(m_hedge, code);
        }

        /// <summary>
        /// 股票期权备兑标志
        /// </summary>
        public static string GetSoptHedge(object code)
        {
            return Name(m_soptHedge, code);
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        public static string GetStatus(object code)
        {
            return Name(m_status, code);
        }

        /// <summary>
        /// 委托类型
        /// </summary>
        public static string GetWeaveType(object code)
        {
            return Name(m_weave, code);
        }

        public static char GetWeavebyName(string name)
        {
            return Code(m_weave, name);
        }
    }
}
