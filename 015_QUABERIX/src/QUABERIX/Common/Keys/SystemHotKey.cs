/*
 * Registers system-wide hotkeys for one window through the Win32 RegisterHotKey API and runs the
 * matching command when Windows posts WM_HOTKEY to that window. Each successful registration gets
 * a new numeric id, stored with its command in a dictionary. The message hook added in the
 * constructor looks commands up by that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Forms;

namespace QUABERIX.Common.Keys
{
    internal class SystemHotKey
    {
        Window _mainWindow;
        /// <summary>
        /// Incremented on every registration attempt, failed ones included; the first id is 1, and
        /// re-registering that combination gives it id 2.
        /// </summary>
        int _idCount = 1;
        Dictionary<int, WindowKey> _dic = new Dictionary<int, WindowKey>();
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd,int id,ModifierKeys fsModifiers,int vk);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public SystemHotKey(Window mainWindow)
        {
            _mainWindow = mainWindow;
            var mainWindowSource = HwndSource.FromHwnd(new WindowInteropHelper(_mainWindow).Handle);
            mainWindowSource.AddHook(HotKeyHook);
        }

        int GetIdKey()
        {
            return _idCount++;
        }

        IntPtr HotKeyHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_HOTKEY = 0x0312;
            if (msg == WM_HOTKEY)
            {
                // For WM_HOTKEY, wParam carries the id that was passed to RegisterHotKey.
                int id = wParam.ToInt32();
                _dic.Keys.ToList().ForEach(c =>
                {
                    if (c == id)
                    {
                        _dic[c].Command.Execute(_dic[c].CommandParameter);
                    }
                });
            }
            // handled is left false, so other hooks on the window still see the message.
            return IntPtr.Zero;
        }

        internal void UnRegisterHotKey(ModifierKeys modifierKeys, global::System.Windows.Forms.Keys key)
        {
            IntPtr handle = new WindowInteropHelper(_mainWindow).Handle;
            // ToList copies the matching ids first, so entries can be removed inside the loop.
            var cs = _dic.Keys.Where(c => { return _dic[c].Key == key && _dic[c].ModifierKeys == modifierKeys; }).ToList();
            if(cs == null || cs.Count() <= 0)
            return;
            foreach (var c in cs)
            {
                UnregisterHotKey(handle, c);
                _dic.Remove(c);
            }
        }

        internal void RegisterHotKey(RegisterKeyCommand command, ModifierKeys modifierKeys, global::System.Windows.Forms.Keys key, object commandParameter = null)
        {
            // Removes any earlier id for the same combination before registering, so Windows
            // accepts it again and only the newest id stays in the dictionary.
            UnRegisterHotKey(modifierKeys, key);
            int id = GetIdKey();
            IntPtr handle = new WindowInteropHelper(_mainWindow).Handle;
            // The Forms Keys value is cast to its virtual-key code. If Windows refuses, for
            // example because another application holds the combination, the id is spent and
            // nothing is stored.
            bool flag = RegisterHotKey(handle, id, modifierKeys, (int)key);

            if (!flag)
                return;

            WindowKey windowKey = new WindowKey { Command = command, Key = key, ModifierKeys = modifierKeys, CommandParameter = commandParameter };

            _dic.Add(id, windowKey);
        }
    }
}
