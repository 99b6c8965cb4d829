using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 指数成份列表
    /// </summary>
    public interface IIndexConstituentList 
    {
        /// <summary>
        /// 指数信息
        /// </summary>
        List<IIndexConstituentData> IndexConstituentDatas { get; set; }
    }
}
