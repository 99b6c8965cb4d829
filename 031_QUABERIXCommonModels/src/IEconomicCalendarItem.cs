namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Every field, including the published, forecast and prior values, is text, so an empty or
    /// non-numeric figure passes through unparsed and comparisons need explicit parsing.
    /// </summary>
    public interface IEconomicCalendarItem
    {
        /// <summary>
        /// 日期
        /// </summary>
        string Date { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        string Time { get; set; }

        /// <summary>
        /// 国别
        /// </summary>
        string Country { get; set; }

        /// <summary>
        /// 数据指标
        /// </summary>
        string IndexName { get; set; }

        /// <summary>
        /// 公布值
        /// </summary>
        string PublishValue { get; set; }

        /// <summary>
        /// 预测值
        /// </summary>
        string PredictValue { get; set; }

        /// <summary>
        ///  前值
        /// </summary>
        string PreValue { get; set; }

        /// <summary>
        /// 重要性
        /// </summary>
        string Importance { get; set; }
    }
}
