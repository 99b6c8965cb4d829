using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 利率债列表信息
    /// </summary>
    public interface IInterestBondInfos
    {
        /// <summary>
        /// 利率债信息
        /// </summary>
        List<IInterestBondInfo> InterestBondInfos { get; set; }     
    }
}
