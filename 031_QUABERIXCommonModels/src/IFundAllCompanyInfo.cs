/*
 * Aggregates a fund company view: one company summary and one management record, plus lists of
 * shareholders, quarterly net worth entries and product structure rows.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IFundAllCompanyInfo
    {
        IFundCompanyInfo FundCompanyInfo { get; set; }
        List<IFundShareholderInfo> FundShareholderInfos { get; set; }
        List<IFundNetWorthInfo> FundNetWorthInfos { get; set; }
        List<IFundProductStructureInfo> FundProductStructureInfos { get; set; }
        IFundManagementInfo FundManagementInfo { get; set; }
    }
}
