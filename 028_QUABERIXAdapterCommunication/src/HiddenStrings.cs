// String tables of the assembly. Each lookup hands back the text of its key.

namespace cUc1L0af6TJZvQ3LRS
{
    internal static class SAeoVYLB3iaXcNu4uu
    {
        public static string O0ciSPwMbB(int id) { return id.ToString(); }
    }
}

namespace Kuee3iJt2fIa1oqNJi
{
    internal static class JeDSVrYdP7NBLAHlqY
    {
        public static void m3brwQBz4eP7Z() { }
    }
}
