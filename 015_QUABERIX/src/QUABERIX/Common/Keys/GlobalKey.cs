/*
 * Runs keyboard shortcuts registered for one UI element by listening to its KeyDown and
 * PreviewKeyDown events and matching each key against a private list of KeyBindings. RegisterKey
 * and UnRegisterKey edit that list, keeping one binding per key-and-modifier pair. Excute runs
 * every matching command when a key arrives. Delete pressed on a DataGridCell is matched in the
 * tunnelling preview phase and all other keys in the bubbling phase, so CheckDataGrid decides
 * which handler acts.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QUABERIX.Common.Keys
{
    internal class GlobalKey
    {
        private readonly UIElement _element;
        /// <summary>
        /// Created on first use and never added to the element's InputBindings, so WPF does not run
        /// these bindings by itself; only Excute reads them.
        /// </summary>
        private InputBindingCollection _bindingCollection;

        internal GlobalKey(UIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("owner");
            }
            _element = element;
            _element.KeyDown += _element_KeyDown;
            _element.PreviewKeyDown += _element_PreviewKeyDown;
        }

        void _element_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Matching Delete here, before the cell receives it, and setting Handled keeps the
            // DataGrid from acting on the key when a binding exists.
            if (CheckDataGrid(e))
                Excute(e);
        }

        void _element_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys already marked handled by a child control never reach this handler, because it
            // is subscribed with += rather than with handledEventsToo.
            if (!CheckDataGrid(e))
                Excute(e);
        }

        private InputBindingCollection BindingCollection
        {
            get
            {
                if (null == _bindingCollection)
                {
                    _bindingCollection = new InputBindingCollection();
                }
                return _bindingCollection;
            }
        }

        /// <summary>
        /// Returns the first KeyBinding with exactly these modifiers and key, or null; Ctrl+N and
        /// Ctrl+Shift+N count as different combinations.
        /// </summary>
        private KeyBinding CheckForExistingBinding(InputBindingCollection thisInstance, global::System.Windows.Input.Key key, ModifierKeys modifierKeys)
        {

            KeyBinding existingBinding = null;
            foreach (var c in thisInstance)
            {
                var kb = c as KeyBinding;
                if (null != kb && kb.Modifiers == modifierKeys && kb.Key == key)
                {
                    existingBinding = kb;
                    break;
                }
            }
            return existingBinding;
        }

        private void RegisterCommand(InputBindingCollection thisInstance, RegisterKeyCommand command, global::System.Windows.Input.Key key, ModifierKeys modifierKeys = ModifierKeys.None, object commandParameter = null)
        {
            var existingBinding = CheckForExistingBinding(thisInstance, key, modifierKeys);

            // Removing the old binding first makes a new registration replace the command for the
            // same combination instead of adding a second one.
            if (null != existingBinding)
            {
                thisInstance.Remove(existingBinding);
            }

            var keyBinding = new KeyBinding
            {
                Command = command,
                CommandParameter = commandParameter,
                Key = key,
                Modifiers = modifierKeys,
                CommandTarget = _element
            };

            thisInstance.Add(keyBinding);

        }

        private void UnRegisterCommand(InputBindingCollection thisInstance, Key key, ModifierKeys modifierKeys = ModifierKeys.None)
        {
            var existingBinding = CheckForExistingBinding(thisInstance, key, modifierKeys);

            if (null != existingBinding)
            {
                thisInstance.Remove(existingBinding);
            }
        }

        /// <summary>
        /// 单元格编辑状态避免单元格内删除键有效
        /// </summary>
        private bool CheckDataGrid(KeyEventArgs e)
        {
            // SystemKey is checked as well because WPF reports Key.System and puts the real key in
            // SystemKey when Alt is involved.
            if (e.Key != Key.Delete && e.SystemKey != Key.Delete)
                return false;
            if (!(e.OriginalSource is DataGridCell))
                return false;
            return true;
        }

        private void Excute(KeyEventArgs e)
        {
            // The keyboard's current modifiers must equal the binding's exactly, so a Ctrl+S
            // binding does not fire on Ctrl+Shift+S.
            var cs = BindingCollection.Cast<KeyBinding>().Where(
                c => { return e.KeyboardDevice.Modifiers == c.Modifiers && (e.Key == c.Key || e.SystemKey == c.Key); });

            if (cs == null || cs.Count() <= 0)
                return;
            cs.Cast<KeyBinding>().ToList().ForEach(c =>
            {
                if (c.CommandParameter == null)
                {
                    // With no stored parameter the command receives the KeyEventArgs itself.
                    c.Command.Execute(e);
                }
                else
                {
                    c.Command.Execute(c.CommandParameter);
                }
                // Set once any command runs, which stops further routing of the event.
                e.Handled = true;
            });
        }



        internal void RegisterKey(RegisterKeyCommand command ,Key key, ModifierKeys modifierKeys = ModifierKeys.None, object commandParameter = null)
        {
            RegisterCommand(BindingCollection, command, key, modifierKeys, commandParameter);
        }

        internal void UnRegisterKey(Key key, ModifierKeys modifierKeys = ModifierKeys.None)
        {
            UnRegisterCommand(BindingCollection, key, modifierKeys);
        }
    }
}
