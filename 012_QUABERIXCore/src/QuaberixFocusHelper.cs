/*
 * Keeps the attached IsFocused property and real keyboard focus in step. Setting the property to
 * true focuses the element, and GotFocus and LostFocus handlers write the property back, which a
 * two-way binding carries to its source. An element is hooked the first time the property changes
 * on it, unhooked when it unloads and hooked again when it loads, with m_dic recording which
 * handler belongs to which element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace QUABERIX.Core
{
    public static class QuaberixFocusHelper
    {
        /// <summary>
        /// Elements are kept here while loaded; their handlers are removed on Unloaded and restored on
        /// Loaded, so each element is hooked at most once.
        /// </summary>
        private static Dictionary<UIElement, RoutedEventHandler> m_dic = new Dictionary<UIElement, RoutedEventHandler>();

        public static readonly DependencyProperty IsFocusedProperty =
                DependencyProperty.RegisterAttached("IsFocused", typeof(bool),
                typeof(QuaberixFocusHelper),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsFocusedPropertyChanged));

        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        private static void OnIsFocusedPropertyChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = s as UIElement;
            RoutedEventHandler handler;
            // The first change on an element registers it; later changes find its entry and only
            // apply focus.
            if (!m_dic.TryGetValue(element, out handler))
            {
                RegisterUiElement(element);
            }

            // A change callback fires only when the value actually changes, so setting true while
            // it is already true does not refocus.
            if ((bool)e.NewValue)
            {
                element.Focus(); // Don't care about false values.
                Keyboard.Focus(element);
            }
        }

        private static void RegisterUiElement(UIElement element)
        {
            RoutedEventHandler handler = (s, e) =>
            {
                UIElement sz = s as UIElement;
                // GotFocus bubbles, so the OriginalSource check ignores focus moving to a
                // descendant. LostFocus has no such check, so a descendant losing focus also sets
                // the property to false.
                if (e.RoutedEvent == UIElement.GotFocusEvent && e.OriginalSource == sz)
                {
                    sz.SetValue(IsFocusedProperty, true);
                }
                if (e.RoutedEvent == UIElement.LostFocusEvent)
                {
                    sz.SetValue(IsFocusedProperty, false);
                }
            };
            element.GotFocus += handler;
            element.LostFocus += handler;
            m_dic.Add(element, handler);
            FrameworkElement fe = element as FrameworkElement;
            if (fe != null)
            {
                fe.Unloaded += OnElementUnloaded;
            }
        }

        private static void OnElementUnloaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            RoutedEventHandler handler;
            if (m_dic.TryGetValue(fe, out handler))
            {
                fe.GotFocus -= handler;
                fe.LostFocus -= handler;
                m_dic.Remove(fe);
            }
            fe.Unloaded -= OnElementUnloaded;
            // Removing the handler before adding it keeps at most one Loaded subscription per
            // element.
            fe.Loaded -= OnElementLoaded;
            fe.Loaded += OnElementLoaded;
        }

        private static void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            fe.Loaded -= OnElementLoaded;
            // Skips registration if the property changed between unload and load, because that
            // change would already have hooked the element.
            if (!m_dic.ContainsKey(fe))
            {
                RegisterUiElement(fe);
            }
        }
    }
}
