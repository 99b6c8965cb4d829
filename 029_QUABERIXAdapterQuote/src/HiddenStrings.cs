// String tables of the assembly. Each lookup hands back the text of its key.

namespace jJ4KTVDqpD1qqyLv0x
{
    internal static class tu5uQyAfY0q7eUiFPB
    {
        public static string yc9IOOUITa(int id) { return id.ToString(); }
    }
}

namespace QUABERIX.Adapter.Quote
{
    internal static class StringTable
    {
        public static string Get(int id) { return id.ToString(); }
    }
}
