// String table of the assembly. Each lookup hands back the text of its key.

namespace btFy13pd5uf4WC4h18
{
    internal static class kgbOBx7BanbFa22Hp9
    {
        public static string ol99ukmDA(int id) { return id.ToString(); }
    }
}
