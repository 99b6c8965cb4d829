using Alnonex.Framework.Communication;
using QUABERIX.Common.Models;
using System.Collections.Generic;

namespace QUABERIX.QuoteAdapter.H5ApiImpl.Config
{
    /// <summary>
    /// 市场信息
    /// </summary>
    internal class Market
    {
        /// <summary>
        /// h3 标志大写
        /// </summary>
        public string H3type { get; set; }

        /// <summary>
        /// h5 标志大写
        /// </summary>
        public string H5type { get; set; }

        /// <summary>
        /// h5 标志大写转成Int类型
        /// </summary>
        public int H5MarketNo { get; set; }

        /// <summary>
        /// 标准MIC
        /// </summary>
        public string MIC { get; set; }

        /// <summary>
        /// 市场状态
        /// </summary>
        public MarketStatus MarketStatus { get; set; }

        /// <summary>
        /// 类型代码
        /// </summary>
        public Dictionary<string,int> CodetypeDic { get; set; }

        /// <summary>
        /// int类型代码
        /// </summary>
        public Dictionary<int, string> CodeNoDic { get; set; }

        /// <summary>
        /// API市场明细
        /// </summary>
        public List<Group> Groups { get; set; }
    }

    /// <summary>
    /// API市场明细
    /// </summary>
    internal class Group
    {
        /// <summary>
        /// 市场明细名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// H5 API 60报价快照 行情类型
        /// </summary>
        public string Hq4Type { get; set; }

        /// <summary>
        /// 市场子类型
        /// </summary>
        public string Codetype { get; set; }

        /// <summary>
        /// 小数的位数
        /// </summary>
        public int Precision { get; set; }

        /// <summary>
        /// 价格的倍数
        /// </summary>
        public int PriceScale { get; set; }

        /// <summary>
        /// 交易时间段
        /// </summary>
        public List<TradeSection> TradeSections { get; set; }
    }
}
