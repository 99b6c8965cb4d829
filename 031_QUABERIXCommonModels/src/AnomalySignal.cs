using System;
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 异动信号标识
    /// </summary>
    public class AnomalySignalKey
    {
        /// <summary>
        /// 异常波动类型
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 标识名称的索引
        /// </summary>
        public string Name { get; set; }

        public KLinePeriod KLinePeriod { get; set; }
    }

    /// <summary>
    /// 异动信号
    /// </summary>
    public class AnomalySignal : AnomalySignalKey
    {
        /// <summary>
        /// 日期
        /// </summary>
        public int Date { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// Kept alongside the integer Date and Time fields. Nothing here keeps the three in step,
        /// so whoever fills one must set the others.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 信号方向 正多负空
        /// </summary>
        public AnomalySignalDirection Direction { get; set; }

        public string ProdCode { get; set; }

        public string MarketCode { get; set; }

        /// <summary>
        /// Market type kept in two codings side by side. Neither is derived from MarketCode here.
        /// </summary>
        public int Hq50MarketType { get; set; }

        public int Hq40MarketType { get; set; }

        /// <summary>
        /// 最新价
        /// </summary>
        public decimal LastPrice { get; set; }

        /// <summary>
        /// 买入价
        /// </summary>
        public decimal BuyPrice { get; set; }

        /// <summary>
        /// 卖出价
        /// </summary>
        public decimal SellPrice { get; set; }

        /// <summary>
        /// 撤销标志，0未撤销
        /// </summary>
        public AnomalyCancelFlag CancelFlag { get; set; }

        /// <summary>
        /// 记录校验码
        /// </summary>
        public long Crc { get; set; }

        /// <summary>
        /// 异动因子集合
        /// </summary>
        public List<AnomalyFactor> AnomalyFactors { get; set; }

        /// <summary>
        /// 异动信号结果集合
        /// </summary>
        public List<AnomalySignalResult> AnomalySignalResults { get; set; }
    }

    /// <summary>
    /// 异动因子
    /// </summary>
    public class AnomalyFactor
    {
        public string Name { get; set; }

        /// <summary>
        /// Each factor carries its own period, which may differ from the signal's KLinePeriod.
        /// </summary>
        public KLinePeriod KLinePeriod { get; set; }
    }

    /// <summary>
    /// 异动信号结果
    /// </summary>
    public class AnomalySignalResult
    {
        /// <summary>
        /// 参数集合的索引
        /// </summary>
        public int Key { get; set; }

        /// <summary>
        /// 计算数值，放大100倍
        /// </summary>
        public long Value { get; set; }

        /// <summary>
        /// 信号方向 正多负空
        /// </summary>
        public AnomalySignalDirection Direction { get; set; }

        /// <summary>
        /// 格式化精度
        /// </summary>
        public int Scale { get; set; }

        /// <summary>
        /// 格式化后的字符串值
        /// </summary>
        public string FormatValue { get; set; }
    }

    public class AnomalySignalFormat
    {
        public int Key { get; set; }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        /// <summary>
        /// Separate from AnomalySignalResult.Scale. Nothing here ties the two together.
        /// </summary>
        public int DecimalDigits { get; set; }
    }
}
