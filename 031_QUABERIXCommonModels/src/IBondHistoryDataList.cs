/*
 * Wraps history rows, each a string date and benchmark return.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IBondHistoryDataList
    {
        /// <summary>
        /// 历史数据
        /// </summary>
        List<IBondHistoryData> BondHistoryDatas { get; set; }
    }
}
