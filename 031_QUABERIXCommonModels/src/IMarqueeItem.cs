/*
 * Describes one entry of a marquee list; all fields are settable strings except the External flag.
 */
namespace QUABERIX.Common.Models
{
    public interface IMarqueeItem
    {
        string ID { get; set; }
        string SourceCode { get; set; }
        string SourceName { get; set; }
        string PublishDate { get; set; }
        string Title { get; set; }
        string Url { get; set; }
        string Author { get; set; }
        bool External { get; set; }
    }
}
