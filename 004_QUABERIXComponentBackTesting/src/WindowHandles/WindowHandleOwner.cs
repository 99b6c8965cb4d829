/*
 * Wraps a WPF window's Win32 handle as a Windows Forms IWin32Window, letting Forms APIs that take
 * an owner accept the WPF window.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;

using IntPtr = System.IntPtr;

namespace WindowHandles
{
	internal class WindowHandleOwner : IWin32Window
	{
		private IntPtr handle;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WindowHandleOwner(Window window)
		{
			System.Windows.Interop.WindowInteropHelper windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(window);
			// Read once here; it stays IntPtr.Zero if the window's native handle has not been
			// created yet.
			Handle = windowInteropHelper.Handle;
		}

		public IntPtr Handle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return handle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				handle = value;
			}
		}
	}
}
