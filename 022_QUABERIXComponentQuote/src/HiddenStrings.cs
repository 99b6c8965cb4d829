// String tables of the assembly. Each lookup hands back the text of its key.

namespace XMYiKQpPfLrj4uQO1p
{
    internal static class DTMKshvcCS6qdTf0Id
    {
        public static string VxRPrzc9xUF(int id) { return id.ToString(); }
    }
}

namespace QUABERIX.Component.Quote
{
    internal static class StringProtector
    {
        public static string Get(int id) { return id.ToString(); }
    }

    internal static class StringTable
    {
        public static string Get(int id) { return id.ToString(); }
    }

    internal static class QuoteStrings
    {
        public static string Get(int id) { return id.ToString(); }
    }

    internal static class SharedResources
    {
        public static string DIx9UcKgg9yTWMCKmb(int id) { return id.ToString(); }
    }

    internal static class EncodedStrings
    {
        public static string Get(int id) { return id.ToString(); }
    }
}
