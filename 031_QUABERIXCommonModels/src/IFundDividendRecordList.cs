/*
 * Holds a fund's dividend records in one settable list.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IFundDividendRecordList
    {
        List<IFundDividendRecordInfo> FundDividendRecordList { get; set; }
    }
}
