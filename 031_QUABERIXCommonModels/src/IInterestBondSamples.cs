using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 利率债列表信息
    /// </summary>
    public interface IInterestBondSamples
    {
        /// <summary>
        /// 利率债信息
        /// </summary>
        List<IInterestBondSample> InterestBondSamples { get; set; }     
    }
}
