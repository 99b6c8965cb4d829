/*
 * Wraps a list of announcement items in one settable Data property.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public interface IAnnouncementList
    {
        List<IAnnouncementItem> Data { get; set; }
    }
}
