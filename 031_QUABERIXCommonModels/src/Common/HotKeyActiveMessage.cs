/*
 * Holds one settable string Key, with no behavior of its own.
 */
namespace QUABERIX.Common.Models.Common
{
    public class HotKeyActiveMessage
    {
        public string Key { get; set; }
    }
}
