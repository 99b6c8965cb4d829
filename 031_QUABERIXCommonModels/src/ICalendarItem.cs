namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Same shape as IBondCalendarItem except Date is text, so the two are not interchangeable.
    /// </summary>
    public interface ICalendarItem
    {
        /// <summary>
        /// 日期
        /// </summary>
        string Date { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        string ProdCode { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        string ProdName { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        string Content { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        string Type { get; set; }
    }
}
