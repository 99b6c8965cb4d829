/*
 * Describes one news content record; PublishDate is kept as text, unlike INewsItem.
 */
namespace QUABERIX.Common.Models
{
    public interface INewsData
    {
        string Content { get; set; }

        string PublishDate { get; set; }

        string Media { get; set; }

        string InfoTitle { get; set; }
    }
}
