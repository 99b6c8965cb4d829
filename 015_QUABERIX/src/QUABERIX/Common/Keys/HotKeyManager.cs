/*
 * Static entry point for two kinds of hot keys: keys pressed within a WPF element, and system-wide
 * hot keys registered with Windows for a window. Element hot keys go to one ElementHotKeys per
 * element. That object is created on the first registration, then disposed and dropped once its
 * last binding is removed. System hot keys go to one WindowHotKeyRegistry per window, which is
 * kept after unregistering. Both dictionaries are created on first registration, so the unregister
 * methods return early before then.
 */
using QUABERIX.Common.Keys;
using HotKeyBindings;
using SystemHotKeys;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace QUABERIX.Common.Keys
{
    /// <summary>
    /// 管理热键
    /// </summary>
    public class HotKeyManager
    {
        #region 私有字段

        /// <summary>
        /// Holds each element strongly, so an element stays referenced until all its hot keys are
        /// unregistered.
        /// </summary>
        private static Dictionary<UIElement, ElementHotKeys>       _dicElementHotKeys;
        private static Dictionary<Window, WindowHotKeyRegistry> _dicWindowHotKeys;

        #endregion

        #region 热键
        /// <summary>
        /// 注册热键
        /// </summary>
        /// <param name="topic">主题</param>
        /// <param name="description">描述</param>
        /// <param name="element">注册元素</param>
        /// <param name="command">热键命令</param>
        /// <param name="hotKey">热键</param>
        public static void RegisterHotKey(string topic, string description, UIElement element, RegisterKeyCommand command,
            KeyGesture hotKey)
        {
            if (_dicElementHotKeys == null)
            {
                _dicElementHotKeys = new Dictionary<UIElement, ElementHotKeys>();
            }

            if (!_dicElementHotKeys.ContainsKey(element))
            {
                // Creating the ElementHotKeys subscribes to the element's KeyDown, so this happens
                // once per element.
                _dicElementHotKeys.Add(element, new ElementHotKeys(element));
            }

            var ElementHotKey = _dicElementHotKeys[element];
            // A gesture already bound on this element is left as it is: registering Ctrl+S twice
            // keeps the first command and drops the second without error.
            if (ElementHotKey.FindBinding(hotKey) == null)
            {
                var key = new KeyCommandParameter();
                key.Topic = topic;
                key.Description = description;
                // Old and new gesture start equal, and nothing in this manager changes them later.
                key.OldKeyGesture = hotKey;
                key.NewKeyGesture = hotKey;
                ElementHotKey.Register(command, hotKey, key);
            }
        }

        /// <summary>
        /// 取消注册热键
        /// </summary>
        /// <param name="element">注册元素</param>
        /// <param name="hotKey">热键</param>
        public static void UnRegisterKey(UIElement element, KeyGesture hotKey)
        {
            if (_dicElementHotKeys == null || _dicElementHotKeys.Count <= 0)
                return;
            if (_dicElementHotKeys.ContainsKey(element))
            {
                var ElementHotKey = _dicElementHotKeys[element];
                if (ElementHotKey.FindBinding(hotKey) != null)
                    ElementHotKey.Unregister(hotKey);
                // When the last gesture goes, the KeyDown handler is detached and the element is
                // dropped, so a later RegisterHotKey starts with a fresh ElementHotKeys.
                if (ElementHotKey.BindingCount() == 0)
                {
                    ElementHotKey.Dispose();
                    _dicElementHotKeys.Remove(element);
                }
            }
        }

        /// <summary>
        /// 取消注册热键
        /// </summary>
        /// <param name="element">注册元素</param>
        public static void UnRegisterHotKey(UIElement element)
        {
            if (_dicElementHotKeys == null || _dicElementHotKeys.Count <= 0)
                return;
            if (_dicElementHotKeys.ContainsKey(element))
            {
                var ElementHotKey = _dicElementHotKeys[element];
                // Clearing comes before Dispose because Dispose only detaches the KeyDown handler
                // and leaves the bindings in place.
                ElementHotKey.InputBindings().Clear();
                ElementHotKey.Dispose();
                _dicElementHotKeys.Remove(element);
            }
        }

        #endregion

        #region 系统热键

        /// <summary>
        /// 注册系统热键
        /// </summary>
        /// <param name="mainWindow">主窗体</param>
        /// <param name="command">命令</param>
        /// <param name="key">键</param>
        /// <param name="modifierKeys">追加按键</param>
        /// <param name="commandParameter">命令参数</param>
        public static void RegisterSystemHotKey(Window mainWindow, RegisterKeyCommand command, System.Windows.Forms.Keys key,
            ModifierKeys modifierKeys = ModifierKeys.None, object commandParameter = null)
        {
            if (_dicWindowHotKeys == null)
            {
                _dicWindowHotKeys = new Dictionary<Window, WindowHotKeyRegistry>();
            }

            // Reusing the existing registry keeps a single WndProc hook per window, whereas a new
            // registry would add another hook to the same window.
            if (_dicWindowHotKeys.ContainsKey(mainWindow))
            {
                _dicWindowHotKeys[mainWindow].Register(command, modifierKeys, key, commandParameter); 
            }
            else
            {
                // The constructor hooks the window's HwndSource, so the window's handle must
                // already exist when its first system hot key is registered.
                var hotKey = new  WindowHotKeyRegistry(mainWindow);
                hotKey.Register(command, modifierKeys, key, commandParameter);
                _dicWindowHotKeys.Add(mainWindow, hotKey);
            }
        }

        /// <summary>
        /// 取消注册系统热键
        /// </summary>
        /// <param name="mainWindow">主窗体</param>
        /// <param name="key">键</param>
        /// <param name="modifierKeys">追加按键</param>
        public static void UnRegisterSystemHotKey(Window mainWindow,  System.Windows.Forms.Keys key, ModifierKeys modifierKeys = ModifierKeys.None)
        {
            if (_dicWindowHotKeys == null || _dicWindowHotKeys.Count <= 0)
                return;
            if (_dicWindowHotKeys.ContainsKey(mainWindow))
            {
                _dicWindowHotKeys[mainWindow].Unregister(modifierKeys,key);
                // The window keeps its registry, so its remaining hotkeys and its single hook are
                // reused by later registrations.
            }
        }

        #endregion

    }
}
