/*
 * Describes keyboard shortcuts and formats them into labels. AddToDisplay appends the key in
 * parentheses, and RemoveFromDisplay strips the last parenthesized part back off. PluginHotKey and
 * LayoutHotKey nest these shortcuts per layout, then per plugin with its control keys.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Prironor.DataModel.Common
{
    public class HotKey
    {
        public Key Key { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public ModifierKeys ModifierKey { get; set; }

        public EnumFunctionKey FunctionKey { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AddToDisplay(HotKey hotkey, string display)
        {
            // With no modifier only the key is shown, so "Buy" with F1 becomes "Buy(F1)".
            if (hotkey.ModifierKey == ModifierKeys.None)
            {
                display = display + "(" + hotkey.Key.ToString() + ")";
            }
            else
            {
                // For example, Ctrl+B turns "Buy" into "Buy(Control+B)"; combined modifiers print
                // in the enum's comma-separated flag form.
                display = display + "(" + hotkey.ModifierKey + "+" + hotkey.Key.ToString() + ")";
            }
            return display;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RemoveFromDisplay(string display)
        {
            // Cuts from the last '(' to the end, so "Buy(Control+B)" returns "Buy"; text with no
            // '(', or with one only at index 0, comes back unchanged.
            int prefixIndex = display.LastIndexOf('(');
            if (prefixIndex > 0)
            {
                int length = display.Length;
                display = display.Remove(prefixIndex, length - prefixIndex);
            }
            return display;

        }
    }

    public class PluginHotKey
    {

        public HotKey PluginKey { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public System.Collections.Generic.List<HotKey> ControlKeys { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    }

    public class LayoutHotKey
    {

        public string LayoutName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public System.Collections.Generic.List<PluginHotKey> PluginKeys { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
