namespace QUABERIX.Component.QuoteEx
{
    /// <summary>
    /// Settings names of the QuoteEx components.
    /// </summary>
    internal static class Def
    {
        internal static class UrlSettings
        {
            /// <summary>Id of the open-API url entry (OpenApiConfig) that carries the app key.</summary>
            public const string AppKeyUrlName = nameof(AppKeyUrlName);
        }
    }
}
