namespace QUABERIX.Core.LayoutManager
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 限制鼠标移动范围（屏幕坐标）
    /// </summary>
    internal static class Win32Helper
    {
        [DllImport("user32.dll")]
        private static extern bool ClipCursor(ref RECT rect);

        [DllImport("user32.dll")]
        private static extern bool ClipCursor(IntPtr rect);

        /// <summary>
        /// 解除限制
        /// </summary>
        internal static void LimitMouse()
        {
            ClipCursor(IntPtr.Zero);
        }

        internal static void LimitMouse(int left, int top, int right, int bottom)
        {
            var rect = new RECT { Left = left, Top = top, Right = right, Bottom = bottom };
            ClipCursor(ref rect);
        }
    }
}
