/*
 * Carries a single string key as a message payload.
 */
namespace QUABERIX.Common.Models.Common
{
    public class FundRefreshMessage
    {
        public string Key { get; set; }
    }
}
