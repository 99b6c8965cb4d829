/*
 * Describes one news list entry, with a DateTime publish date, an id and a URL.
 */
using System;

namespace QUABERIX.Common.Models
{
    public interface INewsItem
    {
        DateTime PublishDate { get; set; }
        string Media { get; set; }
        string InfoTitle { get; set; }
        string NewsId { get; set; }
        bool External { get; set; } 

        string URL { get; set; } 
    }
}
