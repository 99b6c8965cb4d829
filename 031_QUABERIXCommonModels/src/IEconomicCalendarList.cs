/*
 * Holds economic calendar entries, all string-valued, in one Data list.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IEconomicCalendarList
    {
        List<IEconomicCalendarItem> Data { get; set; }
    }
}
