using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 研报列表
    /// </summary>
    public interface IReportList
    {
        /// <summary>
        /// 数据列表
        /// </summary>      
        List<IReportItem> Data { get; set; }
    }
}
