/*
 * Net worth rows paired with a separate integer TotalRecordCount.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IFundNetWorthDataList
    {
        int TotalRecordCount { get; set; }

        List<IFundNetWorthData> NetWorthDataList { get; set; }
    }
}
