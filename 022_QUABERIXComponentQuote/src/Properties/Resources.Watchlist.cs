namespace QUABERIX.Component.Quote.Properties
{
    internal partial class Resources
    {
        /// <summary>
        /// Shown in a snapshot cell instead of a negative price, which the market marks as not to be used.
        /// </summary>
        internal static string Prompt_IgnoreMarketValue
        {
            get { return "--"; }
        }
    }
}
