/*
 * Keeps static registries that give each UI element one GlobalKey and each window one
 * SystemHotKey, creating them on the first registration and reusing them afterwards. In-window
 * shortcuts go through GlobalKey's key events, while system-wide hotkeys go through SystemHotKey's
 * Win32 registration. The unregister methods reach only objects already in the registries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace QUABERIX.Common.Keys
{
    public class KeyManager
    {
        /// <summary>
        /// Keyed by element instance; because a GlobalKey is created only when the element is
        /// absent, each element's key events are subscribed once.
        /// </summary>
        static Dictionary<UIElement, GlobalKey> _dicGlobalKey;
        /// <summary>
        /// Keyed by window instance, so each window gets a single SystemHotKey and a single message
        /// hook.
        /// </summary>
        static Dictionary<Window, SystemHotKey> _dicSystemHotKey;

        #region 限用于程序窗口内全局快捷键
        /// <summary>
        /// 限用于程序窗口内全局快捷键
        /// </summary>
        /// <param name="modifierKeys">Ctrl+N</param>

        public static void RegisterGlobalKey(UIElement element, RegisterKeyCommand command, Key key, ModifierKeys modifierKeys = ModifierKeys.None, object commandParameter = null)
        {
            // Created on the first registration; nothing here ever clears it, so entries stay for
            // the life of the static field.
            if (_dicGlobalKey == null)
            {
                _dicGlobalKey = new Dictionary<UIElement, GlobalKey>();
            }
            if (_dicGlobalKey.ContainsKey(element))
            {
                GlobalKey globalKey = _dicGlobalKey[element];
                globalKey.RegisterKey(command, key, modifierKeys, commandParameter);
            }
            else
            {
                GlobalKey globalKey = new GlobalKey(element);
                globalKey.RegisterKey(command, key, modifierKeys, commandParameter);
                _dicGlobalKey.Add(element, globalKey);
            }
        }

        public static void UnRegisterGlobalKey(UIElement element, Key key, ModifierKeys modifierKeys = ModifierKeys.None)
        {
            // Nothing has been registered yet, so there is nothing to remove.
            if (_dicGlobalKey == null || _dicGlobalKey.Count <= 0)
                return;
            // An element that never registered a key is ignored without error.
            if (_dicGlobalKey.ContainsKey(element))
            {
                GlobalKey globalKey = _dicGlobalKey[element];
                globalKey.UnRegisterKey(key, modifierKeys);
                // The element keeps its GlobalKey, so its other bindings stay in place and a later
                // registration reuses the existing key event subscriptions.
            }
        }
        #endregion

        #region 限用于系统全局快捷键
        /// <summary>
        /// 限用于系统全局快捷键
        /// </summary>

        public static void RegisterSystemHotKey(Window mainWindow, RegisterKeyCommand command, System.Windows.Forms.Keys key, ModifierKeys modifierKeys = ModifierKeys.None, object commandParameter = null)
        {
            // Created lazily, in the same way as the in-window registry.
            if (_dicSystemHotKey == null)
            {
                _dicSystemHotKey = new Dictionary<Window, SystemHotKey>();
            }
            if (_dicSystemHotKey.ContainsKey(mainWindow))
            {
                SystemHotKey systemHotKey = _dicSystemHotKey[mainWindow];
                // The commandParameter argument is forwarded to the hotkey command.
                systemHotKey.RegisterHotKey(command, modifierKeys, key, commandParameter);
            }
            else
            {
                // The window must already have its handle, because the constructor attaches a hook
                // to the HwndSource for that handle.
                SystemHotKey systemHotKey = new SystemHotKey(mainWindow);
                systemHotKey.RegisterHotKey(command, modifierKeys, key, commandParameter);
                _dicSystemHotKey.Add(mainWindow, systemHotKey);
            }
        }

        public static void UnRegisterSystemHotKey(Window mainWindow, System.Windows.Forms.Keys key, ModifierKeys modifierKeys = ModifierKeys.None)
        {
            if (_dicSystemHotKey == null || _dicSystemHotKey.Count <= 0)
                return;
            // A window with no registered hotkeys is ignored without error.
            if (_dicSystemHotKey.ContainsKey(mainWindow))
            {
                SystemHotKey systemHotKey = _dicSystemHotKey[mainWindow];
                systemHotKey.UnRegisterHotKey(modifierKeys, key);
                // The window keeps its SystemHotKey, so its remaining hotkeys and its single hook
                // are reused by later registrations.
            }
        }
        #endregion
    }
}
