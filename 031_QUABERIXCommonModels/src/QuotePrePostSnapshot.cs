using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 盘前盘后快照行情
    /// 盘前盘后交易字段
    /// </summary>
    public class QuotePrePostSnapshot : QuoteCode
    {
        /// <summary>
        /// 交易日期
        /// 日期格式：YYYYMMDD，例如 20231208 表示 2023 年 12 月 08 日
        /// </summary>
        public int PrePostDate { get; set; }

        /// <summary>
        /// 交易时间
        /// 时间格式：HHmmssSSS， 例如 113000000 表示 11 点 30 分 0 秒 0 微秒
        /// </summary>
        public int PrePostTime { get; set; }

        /// <summary>
        /// 交易日期时间(日期+时间)
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 盘前、盘后交易数据的事件时间(自 00 : 00 : 00.000 开始计时)
        /// </summary>
        public int PrePostTradeMin { get; set; }

        /// <summary>
        /// 盘前-当前价(元)
        /// </summary>
        public decimal PreLastPrice { get; set; }

        /// <summary>
        /// 盘前-昨收价(元)
        /// </summary>
        public decimal PrePrevClosePrice { get; set; }

        /// <summary>
        /// 盘前-均价(元)
        /// </summary>
        public decimal PreAvgPrice { get; set; }

        /// <summary>
        /// 盘前-最高价(元)
        /// </summary>
        public decimal PreHighPrice { get; set; }

        /// <summary>
        /// 盘前-最低价(元)
        /// </summary>
        public decimal PreLowPrice { get; set; }

        /// <summary>
        /// 盘前-涨跌(元)
        /// </summary>
        public decimal PreChange { get; set; }

        /// <summary>
        /// 盘前涨跌幅(小数)-(昨收为0,此值为0)
        /// </summary>
        public decimal PreChangePct { get; set; }

        /// <summary>
        /// 金额(元)
        /// </summary>
        public decimal PreAmount { get; set; }

        /// <summary>
        /// 市值(元)
        /// </summary>
        public decimal PreBalance { get; set; }

        /// <summary>
        /// 盘后的-当前价
        /// </summary>
        public decimal PostLastPrice { get; set; }

        /// <summary>
        /// 盘后-昨收价(元)
        /// </summary>
        public decimal PostPrevClosePrice { get; set; }

        /// <summary>
        /// 盘后-均价(元)
        /// </summary>
        public decimal PostAvgPrice { get; set; }

        /// <summary>
        /// 盘后-最高价(元)
        /// </summary>
        public decimal PostHighPrice { get; set; }

        /// <summary>
        /// 盘后-最低价(元)
        /// </summary>
        public decimal PostLowPrice { get; set; }

        /// <summary>
        /// 盘后-涨跌
        /// </summary>
        public decimal PostChange { get; set; }

        /// <summary>
        /// 盘后涨跌幅(小数)-(昨收为0,此值为0)
        /// </summary>
        public decimal PostChangePct { get; set; }

        /// <summary>
        /// 盘后-金额(元)
        /// </summary>
        public decimal PostAmount { get; set; }

        /// <summary>
        /// 盘后-市值(元)
        /// </summary>
        public decimal PostBalance { get; set; }

        /// <summary>
        /// 交易状态
        /// </summary>
        public PrePostTradeStatus TradeStatus { get; set; } = PrePostTradeStatus.EndTrade;


    }
}
