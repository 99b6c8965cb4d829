/*
 * Bundles one fund's base record with lists of quarterly scale entries and asset allocations.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IFundAllBaseInfo
    {
        List<IFundScaleInfo> FundScaleInfos { get; set; }
        List<IFundAssetInfo> FundAssetInfos { get; set; }
        IFundBaseInfo FundBaseInfo { get; set; }
    }
}
