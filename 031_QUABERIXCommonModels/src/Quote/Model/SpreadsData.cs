using System;

namespace QUABERIX.Common.Models.Quote.Model
{
    ///<summary>
    /// 未经计算的行情数据
    ///</summary>
    public class UnCalculateData
    {
        /// <summary>
        /// 行情时间
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// 分子价格
        /// </summary>
        public decimal LongPrice { get; set; }
        /// <summary>
        /// 分母价格
        /// </summary>
        public decimal ShortPrice { get; set; }
        /// <summary>
        /// 汇率
        /// </summary>
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// ExchangeRate starts at 1 rather than decimal's default 0, so data built without setting
        /// a rate carries a neutral rate instead of zero.
        /// </summary>
        public UnCalculateData()
        {
            ExchangeRate = 1;
        }
    }
    ///<summary>
    /// 价差概要数据
    ///</summary>
    [Serializable]
    public class SpreadsValue
    {
        /// <summary>
        /// 行情时间
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// 价差值
        /// </summary>
        public decimal SpreadValue { get; set; }
        /// <summary>
        /// 分子价格
        /// </summary>
        public decimal LongValue { get; set; }
        /// <summary>
        /// 分母价格
        /// </summary>
        public decimal ShortValue { get; set; }
    }

    ///<summary>
    /// 价差概要数据
    ///</summary>
    [Serializable]
    public class SpreadsDataInfo : SpreadsValue
    {
        /// <summary>
        /// 平均值
        /// </summary>
        public decimal MeanValue { get; set; }
        /// <summary>
        /// 中位数
        /// </summary>
        public decimal MidValue { get; set; }       
        /// <summary>
        /// 与平均值差值
        /// </summary>
        public decimal FromMeanValue { get; set; }
        /// <summary>
        /// 百分位
        /// </summary>
        public decimal Percentile { get; set; }
        /// <summary>
        /// 标准差
        /// </summary>
        public double StandardDeviation { get; set; }
        /// <summary>
        /// 最大值
        /// </summary>
        public decimal MaxValue { get; set; }
        /// <summary>
        /// 最小值
        /// </summary>
        public decimal MinValue { get; set; }
        /// <summary>
        /// 最大值日期
        /// </summary>
        public DateTime MaxValueDate { get; set; }
        /// <summary>
        /// 最小值日期
        /// </summary>
        public DateTime MinValueDate { get; set; }
    }

    ///<summary>
    /// 自定义行情全部价差概要数据
    ///</summary>
    [Serializable]
    public class ExportSpreadsData
    {
        /// <summary>
        /// 行情时间
        /// </summary>
        public string DateTime { get; set; }
        /// <summary>
        /// 价差值
        /// </summary>
        public string SpreadsValue { get; set; }
        /// <summary>
        /// 分子价格
        /// </summary>
        public string LongValue { get; set; }
        /// <summary>
        /// 分母价格
        /// </summary>
        public string ShortValue { get; set; }
    }
}
