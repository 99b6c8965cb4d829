/*
 * Holds what SystemHotKey stores for one registered hotkey: the command, its parameter and the key
 * combination.
 */
using System.Windows.Input;
using System.Windows.Forms;

namespace QUABERIX.Common.Keys
{
    internal class WindowKey
    {
        internal RegisterKeyCommand Command { get; set; }
        internal object CommandParameter { get; set; }
        internal ModifierKeys ModifierKeys { get; set; }
        internal global::System.Windows.Forms.Keys Key { get; set; }
    }
}
