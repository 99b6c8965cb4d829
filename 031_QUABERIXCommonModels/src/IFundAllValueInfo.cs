/*
 * Wraps a list of IFundValueInfo entries under FundValueList.
 */
using System.Collections.Generic;


namespace QUABERIX.Common.Models
{
    public interface IFundAllValueInfo
    {
        List<IFundValueInfo> FundValueList { get; set; }

    }
}
