using System.Runtime.InteropServices;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// user32 calls of the quote controls.
    /// </summary>
    internal static partial class Win32
    {
        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(ref POINT point);
    }
}
