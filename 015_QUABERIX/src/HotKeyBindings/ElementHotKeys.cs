/*
 * Keeps a private set of key bindings for one WPF element and runs them from the element's KeyDown
 * event. The set is never attached to the element, so WPF does not run these bindings on its own.
 * Registering a key and modifier pair replaces any earlier binding for that pair, and BindingCount
 * lets the caller tell when the set is empty. On each key press every matching binding runs, and
 * the event is marked handled when a command reports it handled. Dispose detaches the KeyDown
 * handler.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QUABERIX.Common.Keys;

namespace HotKeyBindings
{
    #region 元素热键

    /// <summary>
    /// 绑定元素热键
    /// </summary>
    internal class ElementHotKeys : IDisposable
    {
        #region 私有字段
        /// <summary>
        /// The element whose KeyDown drives the bindings; Dispose sets it to null, so a second
        /// Dispose does nothing.
        /// </summary>
        private UIElement _element;
        /// <summary>
        /// Created on first use by InputBindings() and never added to the element's own
        /// InputBindings.
        /// </summary>
        private InputBindingCollection _inputBindings;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="element">元素</param>
        internal ElementHotKeys(UIElement element)
        {
            _element = element ?? throw new ArgumentNullException("item");
            // Until Dispose removes this handler, the element keeps a reference to this object
            // and, through it, to every registered command.
            _element.KeyDown += ItemKeyDown;
        }

        #endregion

        #region 事件处理

        /// <summary>
        /// 按键事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">参数</param>
        private void ItemKeyDown(object sender, KeyEventArgs e)
        {
            HandleKeyEvent(e);
        }

        #endregion
        #region 界面静态方法

        /// <summary>
        /// 绑定命令集合
        /// </summary>
        public InputBindingCollection InputBindings()
        {
            return _inputBindings ?? (_inputBindings = new InputBindingCollection());

        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="gesture">按键组合</param>
        /// <returns>存在否</returns>
        internal bool HasBinding(KeyGesture gesture)
        {
            return FindBinding(gesture) != null;
        }

        #region getters
        /// <summary>
        /// 获取按键绑定
        /// </summary>
        /// <param name="gesture">按键组合</param>
        /// <returns>按键绑定</returns>
        internal KeyBinding FindBinding(KeyGesture gesture)
        {
            KeyBinding keybinding = null;
            foreach (var value in InputBindings())
            {
                var items = value as KeyBinding;
                // Matching is exact on both parts: a binding for Ctrl+S does not match a gesture
                // for Ctrl+Shift+S. Entries that are not KeyBinding are skipped, and the first
                // match wins.
                if (items == null || items.Modifiers != gesture.Modifiers || items.Key != gesture.Key) continue;
                keybinding = items;
                break;
            }
            return keybinding;
        }
        #endregion

        #region setters
        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="command">命令</param>
        /// <param name="gesture">热键</param>
        /// <param name="parameter">参数</param>
        private void AddBinding(RegisterKeyCommand command, KeyGesture gesture, KeyCommandParameter parameter)
        {
            var keybinding = FindBinding(gesture);
            if (keybinding != null)
            {
                // Removing before adding keeps at most one binding per key and modifier pair, so a
                // new command for the same gesture replaces the old one.
                InputBindings().Remove(keybinding);
            }
            keybinding = new KeyBinding(command, gesture) { CommandParameter = parameter };
            InputBindings().Add(keybinding);
        }

        private void RemoveBinding(KeyGesture gesture)
        {
            var keybinding = FindBinding(gesture);
            if (keybinding != null)
            {
                InputBindings().Remove(keybinding);
            }
        }

        private bool IsDeleteOnDataGridCell(KeyEventArgs e)
        {
            if (e.Key != Key.Delete && e.SystemKey != Key.Delete)
                return false;
            if (!(e.OriginalSource is DataGridCell))
                return false;
            return true;
        }
        #endregion

        /// <summary>
        /// 处理按键事件
        /// </summary>
        /// <param name="e">按键参数</param>
        private void HandleKeyEvent(KeyEventArgs e)
        {
            // ToList takes a snapshot first, so a command that adds or removes bindings while it
            // runs does not change the collection being enumerated.
            var keybindings = (InputBindings().Cast<InputBinding>().Where(c =>
                    c.Gesture.Matches(e.OriginalSource, e)).ToList());
            if (keybindings == null || keybindings.Count <= 0)
                return;
            keybindings.ForEach(c =>
            {
                // Bindings added through HotKeyManager.RegisterHotKey carry a KeyCommandParameter;
                // for any other parameter the command receives the KeyEventArgs itself.
                var commandParameter = c.CommandParameter as KeyCommandParameter;
                if (commandParameter == null)
                {          
                    c.Command.Execute(e);
                }
                else
                {
                    // The same parameter object is reused on every press, so IsRepeat is refreshed
                    // before each call.
                    commandParameter.IsRepeat = e.IsRepeat;
                    c.Command.Execute(commandParameter);
                }

                if(commandParameter != null)
                {
                    // Handled is only ever set to true here, never cleared, so one binding that
                    // reports handled is enough to mark the key press handled.
                    if (commandParameter.IsHandled)
                    {
                        e.Handled = true;
                    }
                }
            });
        }
        #endregion

        #region 重载

        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="command">命令</param>
        /// <param name="gesture">热键</param>
        /// <param name="parameter"></param>
        internal void Register(RegisterKeyCommand command, KeyGesture gesture, KeyCommandParameter parameter)
        {
            AddBinding(command, gesture,parameter);
        }

        internal void Unregister(KeyGesture gesture)
        {
            RemoveBinding(gesture);
        }

        public int BindingCount()
        {
            return InputBindings().Count;
        }
        #endregion

        #region 释放
        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            if (_element != null)
            {
                // Only the KeyDown handler is detached, and the bindings stay in the collection
                // unless the caller clears them first, as HotKeyManager.UnRegisterHotKey does.
                _element.KeyDown -= ItemKeyDown;

                _element = null;
            }
        }

        #endregion

    }

    #endregion
}
