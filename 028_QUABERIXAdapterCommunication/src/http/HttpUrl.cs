namespace QUABERIX.Adapter.Communication.http
{
    /// <summary>
    /// Fixed endpoint prefixes ending in "?", so callers append the query text straight after them.
    /// </summary>
    public static class HttpUrl
    {
        public static string FundflowOrderSnapshot = "https://api.quaberix.io/v1/api/info/q-funding?";
        public static string AnnouncementList = "https://api.quaberix.io/v1/api/info/q-announments?";
        public static string AnnouncementContentURL = "https://api.quaberix.io/v1/api/info/q-announcement-detail?";
    }
}
