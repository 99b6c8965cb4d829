/*
 * Combines a single performance summary with lists of rank entries and similar-fund comparisons.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IFundAllPerformanceInfo
    {
        IFundPerformanceInfo FundPerformanceInfo { get; set; }
        List<IFundRankInfo> FundRankInfos { get; set; }
        List<IFundSimilarInfo> FundSimilarInfos { get; set; }
    }
}
