/*
 * Adapts a WPF window to the Windows Forms IWin32Window interface by exposing its native handle.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace QUABERIX.Component.BackTesting
{
    class Win32WindowWrapper : System.Windows.Forms.IWin32Window
    {

        private IntPtr handle;

        public Win32WindowWrapper(Window window)
        {
            WindowInteropHelper helper = new WindowInteropHelper(window);
            // Read once here; if the window has no native window yet, WindowInteropHelper gives
            // IntPtr.Zero.
            Handle = helper.Handle;
        }

        public IntPtr Handle { get => handle; set => handle = value; }
    }
}
