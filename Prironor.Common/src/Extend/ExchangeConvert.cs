using System.Collections.Generic;

namespace Prironor.Common.Extend
{
    /// <summary>
    /// 市场转换: names, order and rules of the local exchange codes.
    /// </summary>
    public static partial class ExchangeConvert
    {
        /// <summary>
        /// 组合行情 / 其他 (groups of the quote board that are no exchange)
        /// </summary>
        public const string EXCHANGE_COMB = "COMB";
        public const string EXCHANGE_OTHER = "OTHER";

        private class ExchangeInfo
        {
            public string Code;
            public string AbbrName;
            public string EngAbbrName;
            public bool Overseas;
            public bool CloseToday;
        }

        /// <summary>
        /// In the order the quote board shows them.
        /// </summary>
        private static readonly List<ExchangeInfo> m_exchanges = new List<ExchangeInfo>
        {
            new ExchangeInfo { Code = "SH", AbbrName = "上交所", EngAbbrName = "SSE" },
            new ExchangeInfo { Code = "SZ", AbbrName = "深交所", EngAbbrName = "SZSE" },
            new ExchangeInfo { Code = "SHO", AbbrName = "上交所期权", EngAbbrName = "SSE" },
            new ExchangeInfo { Code = "SZO", AbbrName = "深交所期权", EngAbbrName = "SZSE" },
            new ExchangeInfo { Code = "CFF", AbbrName = "中金所", EngAbbrName = "CFFEX" },
            new ExchangeInfo { Code = "SHF", AbbrName = "上期所", EngAbbrName = "SHFE", CloseToday = true },
            new ExchangeInfo { Code = "INE", AbbrName = "能源中心", EngAbbrName = "INE", CloseToday = true },
            new ExchangeInfo { Code = "DCE", AbbrName = "大商所", EngAbbrName = "DCE" },
            new ExchangeInfo { Code = "CZC", AbbrName = "郑商所", EngAbbrName = "CZCE" },
            new ExchangeInfo { Code = "GFE", AbbrName = "广期所", EngAbbrName = "GFEX" },
            new ExchangeInfo { Code = "SHHK", AbbrName = "沪港通", EngAbbrName = "SHHK" },
            new ExchangeInfo { Code = "SZHK", AbbrName = "深港通", EngAbbrName = "SZHK" },
            new ExchangeInfo { Code = "HK", AbbrName = "港交所", EngAbbrName = "HKEX", Overseas = true },
            new ExchangeInfo { Code = "SGX", AbbrName = "新交所", EngAbbrName = "SGX", Overseas = true },
            new ExchangeInfo { Code = "LME", AbbrName = "伦金所", EngAbbrName = "LME", Overseas = true },
            new ExchangeInfo { Code = "CME", AbbrName = "芝商所", EngAbbrName = "CME", Overseas = true },
            new ExchangeInfo { Code = EXCHANGE_COMB, AbbrName = "组合", EngAbbrName = EXCHANGE_COMB },
            new ExchangeInfo { Code = EXCHANGE_OTHER, AbbrName = "其他", EngAbbrName = EXCHANGE_OTHER }
        };

        private static ExchangeInfo Find(string exchangeType)
        {
            return m_exchanges.Find(e => e.Code == exchangeType);
        }

        /// <summary>
        /// The short Chinese name; an unknown code is shown as it is.
        /// </summary>
        public static string GetExchangeTypeAbbrName(this string exchangeType)
        {
            ExchangeInfo e = Find(exchangeType);
            return e == null ? exchangeType : e.AbbrName;
        }

        public static string GetExchangeEngAbbrName(this string exchangeType)
        {
            ExchangeInfo e = Find(exchangeType);
            return e == null ? exchangeType : e.EngAbbrName;
        }

        /// <summary>
        /// The code of an exchange given by its Chinese or English short name, or by its code; the
        /// name itself when no exchange has it.
        /// </summary>
        public static string GetExchangeTypeByExchangeName(string name)
        {
            ExchangeInfo e = m_exchanges.Find(x => x.AbbrName == name || x.EngAbbrName == name || x.Code == name);
            return e == null ? name : e.Code;
        }

        /// <summary>
        /// Position on the quote board; unknown codes come after all known ones.
        /// </summary>
        public static int GetExchangeTypeSortIndex(this string exchangeType)
        {
            int idx = m_exchanges.FindIndex(e => e.Code == exchangeType);
            return idx < 0 ? m_exchanges.Count : idx;
        }

        public static bool IsOverseasExchange(this string exchangeType)
        {
            ExchangeInfo e = Find(exchangeType);
            return e != null && e.Overseas;
        }

        /// <summary>
        /// Whether the exchange tells today's positions from older ones when closing.
        /// </summary>
        public static bool IsSupportCloseToday(this string exchangeType)
        {
            ExchangeInfo e = Find(exchangeType);
            return e != null && e.CloseToday;
        }

        /// <summary>
        /// The name of a quote class of an exchange: the exchange name with the class code.
        /// </summary>
        public static string GetHqTypeName(this string exchangeType, string hqTypeCode)
        {
            string name = GetExchangeTypeAbbrName(exchangeType);
            return string.IsNullOrEmpty(hqTypeCode) ? name : name + "-" + hqTypeCode;
        }

        /// <summary>
        /// The name of the underlying class of an option class.
        /// </summary>
        public static string GetUnderlyingTypeName(string exchangeType, string hqTypeCode)
        {
            return GetHqTypeName(exchangeType, hqTypeCode) + "标的";
        }

        /// <summary>
        /// 交易所状态
        /// </summary>
        public static string GetExchangeStatus(this char status)
        {
            switch (status)
            {
                case '0': return "开盘前";
                case '1': return "集合竞价";
                case '2': return "连续交易";
                case '3': return "暂停交易";
                case '4': return "收盘";
                case '5': return "集合竞价撮合";
                default: return status.ToString();
            }
        }
    }
}
