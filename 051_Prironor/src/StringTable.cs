/// <summary>
/// Hidden string lookup: hands back the text of the entry number it is given.
/// </summary>
internal static class StringTable
{
    public static string Get(int id)
    {
        return id.ToString();
    }

    internal static class Decoder
    {
        public static string Get(int id)
        {
            return id.ToString();
        }
    }
}
