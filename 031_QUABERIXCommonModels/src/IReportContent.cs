using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 研报内容
    /// </summary>
    public interface IReportContent
    {
        /// <summary>
        /// 数据列表
        /// </summary>
        List<IReportData> Data { get; set; }
    }
}
