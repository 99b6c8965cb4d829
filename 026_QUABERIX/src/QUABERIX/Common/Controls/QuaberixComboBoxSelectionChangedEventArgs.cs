/*
 * Carries the selected strings for a routed selection-changed event. The two-argument constructor
 * also sets RoutedEvent, so the args can be passed straight to RaiseEvent.
 */
using System.Collections.Generic;
using System.Windows;

namespace QUABERIX.Common.Controls
{
    public class QuaberixComboBoxSelectionChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// A public field that stores the list reference it was given.
        /// </summary>
        public List<string> SelectedItems;

        public QuaberixComboBoxSelectionChangedEventArgs(List<string> selectedItems) : base()
        {
            SelectedItems = selectedItems;
        }

        /// <summary>
        /// 带有路由事件的构造函数
        /// </summary>
        /// <param name="selectedItems"></param>
        /// <param name="routedEvent"></param>
        public QuaberixComboBoxSelectionChangedEventArgs(List<string> selectedItems, RoutedEvent routedEvent) : this(selectedItems)
        {
            RoutedEvent = routedEvent;
        }
    }
}
