namespace Resources2
{
    /// <summary>
    /// Literal table of the assembly. Each lookup hands back the text of its key.
    /// </summary>
    internal static class Literals
    {
        public static string Get(int id)
        {
            return id.ToString();
        }
    }
}
