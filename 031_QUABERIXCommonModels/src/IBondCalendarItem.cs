using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Date is a DateTime here while ICalendarItem keeps the same field as a string.
    /// </summary>
    public interface IBondCalendarItem
    {
        /// <summary>
        /// 日期
        /// </summary>
        DateTime Date { get; set; }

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
