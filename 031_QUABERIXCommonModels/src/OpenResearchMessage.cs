/*
 * Message object with one settable value, the research name.
 */
namespace QUABERIX.Common.Models
{
    public class OpenResearchMessage
    {
        public string ResearchName { get; set; }
    }
}
