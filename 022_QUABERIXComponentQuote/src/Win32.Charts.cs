using System;
using System.Runtime.InteropServices;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    internal static partial class Win32
    {
        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);
    }
}
