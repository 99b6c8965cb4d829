namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Text of the component's language keys; each key's text is the key itself (see StringDictionary).
    /// </summary>
    internal static class Language
    {
        public static string GetString(string key)
        {
            return key;
        }
    }
}
