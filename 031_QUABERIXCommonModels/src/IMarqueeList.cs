using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 跑马灯列表
    /// </summary>
    public interface IMarqueeList
    {
        /// <summary>
        /// 数据列表
        /// </summary>
        List<IMarqueeItem> Data { get; set; }
    }
}
