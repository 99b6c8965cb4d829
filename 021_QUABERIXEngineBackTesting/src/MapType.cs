/*
 * Marks an item as Main or Sub; Main is the zero default.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum MapType
    {
        Main,
        Sub
    }
}
