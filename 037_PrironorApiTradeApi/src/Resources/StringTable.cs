namespace Prironor.Api.TradeApi.Resources
{
    /// <summary>
    /// Hidden string lookup: hands back the text of the entry number it is given.
    /// </summary>
    public static class StringTable
    {
        public static string GetString(int id)
        {
            return id.ToString();
        }
    }
}
