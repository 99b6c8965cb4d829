using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 基金净值信息
    /// </summary>
    public interface IFundValueInfo
    {
        /// <summary>
        /// 日期
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// 净值
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// 涨跌
        /// </summary>
        string Change { get; set; }

        /// <summary>
        /// 涨跌幅,带%
        /// </summary>
        string ChangePct { get; set; }

        /// <summary>
        /// 参考净值
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// 年化
        /// </summary>
        string Annualization { get; set; }

        /// <summary>
        /// 万份收益(带%)
        /// </summary>
        string Profit { get; set; }
    }
}
