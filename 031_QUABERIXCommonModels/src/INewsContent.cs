/*
 * Holds a settable list of INewsData records, the content of news items.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface INewsContent
    {
        List<INewsData> Data { get; set; }
    }
}
