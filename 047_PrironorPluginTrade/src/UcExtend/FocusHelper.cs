/*
 * Moves keyboard focus forward or backward from the element that currently has WPF keyboard focus.
 * When a TextBox has focus, it injects key strokes through keybd_event so they pass through normal
 * keyboard handling. Otherwise it asks the focused element to move focus itself with a
 * TraversalRequest. No state is kept between calls.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
namespace Prironor.Plugin.Trade.UcExtend
{
    public class FocusHelper
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern void keybd_event(byte p0, byte p1, int p2, int p3);
        public static void ToDownFocus()
        {
            if (IsTextboxFocused())
            {
                SimulateEnter();
            }
            else
            {
                FocusTo(FocusNavigationDirection.Next);
            }
        }
        public static void ToUpFocus()
        {
            if (IsTextboxFocused())
            {
                SimulateShiftEnter();
            }
            else
            {
                FocusTo(FocusNavigationDirection.Previous);
            }
        }
        static void FocusTo(FocusNavigationDirection dir)
        {
            TraversalRequest next = new TraversalRequest(dir);
            // If nothing has focus, or the focused element is not a UIElement (for example a
            // ContentElement), the request is dropped without effect.
            UIElement ui = Keyboard.FocusedElement as UIElement;
            if (ui != null)
            {
                ui.MoveFocus(next);
            }
        }
        static bool IsTextboxFocused()
        {
            var current = Keyboard.FocusedElement;
            if (current is System.Windows.Controls.TextBox)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 模拟Tab键
        /// </summary>
        static void SimulateEnter()
        {
            keybd_event(0x09, 0, 0, 0);
            // Flag 2 in the third argument releases the key, so each simulated press is paired
            // with a release.
            keybd_event(0x09, 0, 2, 0);
        }
        static void SimulateShiftEnter()
        {
            // Key 0xa0 goes down before Tab, so the Tab press arrives while 0xa0 is held; both
            // keys are then released.
            keybd_event(0xa0, 0, 0, 0);
            keybd_event(0x09, 0, 0, 0);
            keybd_event(0xa0, 0, 2, 0);
            keybd_event(0x09, 0, 2, 0);
        }
    }
}
