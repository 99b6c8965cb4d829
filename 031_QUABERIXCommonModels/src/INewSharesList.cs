using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 新股新债列表
    /// </summary>
    public interface INewSharesList   
    {
        /// <summary>
        /// 数据列表
        /// </summary>
        List<INewSharesItem> Data { get; set; }
    }
}
