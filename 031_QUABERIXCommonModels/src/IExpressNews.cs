/*
 * Pairs the integer Found and Start values with a DataList of news items.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IExpressNews
    {
        int Found { get; set; }

        int Start { get; set; }

        List<IExpressNew> DataList { get; set; }
    }
}
