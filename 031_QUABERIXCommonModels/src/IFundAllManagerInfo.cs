/*
 * Groups one manager profile with quarterly scale entries and past fund records.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IFundAllManagerInfo
    {
        List<IFundScaleInfo> FundScaleInfos { get; set; }
        List<IFundPastInfo> FundPastInfo { get; set; }
        IFundManagerInfo FundManagerInfo { get; set; }
    }
}
