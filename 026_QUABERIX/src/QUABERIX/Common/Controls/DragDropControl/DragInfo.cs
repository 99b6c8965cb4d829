using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using QUABERIX.Common.Controls.DragDropControl.Utilities;

namespace QUABERIX.Common.Controls.DragDropControl
{
    /// <summary>
    /// 按下鼠标时从拖拽源收集的信息
    /// </summary>
    internal class DragInfo : IDragInfo
    {
        public DragInfo(UIElement sender, MouseButtonEventArgs e)
        {
            VisualSource = sender;
            DragStartPosition = e.GetPosition(sender);
            DragDropCopyKeyState = DragDropKeyStates.ControlKey;
            SourceIndex = -1;

            if (sender is ItemsControl itemsControl)
            {
                var container = DragDrop.FindItemContainer(sender, e.OriginalSource as DependencyObject);
                if (container == null)
                {
                    // Not on an item (empty area, header or scroll bar): there is nothing to drag.
                    SourceItems = Enumerable.Empty<object>();
                    return;
                }
                var parent = ItemsControl.ItemsControlFromItemContainer(container) ?? itemsControl;
                VisualSourceItem = container;
                SourceCollection = parent.ItemsSource ?? parent.Items;
                SourceItem = parent.ItemContainerGenerator.ItemFromContainer(container);
                SourceIndex = parent.ItemContainerGenerator.IndexFromContainer(container);
                // Pressing an item of a multi-selection drags the whole selection, else only the item.
                var selected = parent.GetSelectedItems().Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder).ToList();
                SourceItems = selected.Count > 1 && selected.Contains(SourceItem) ? (IEnumerable)selected : new[] { SourceItem };
            }
            else
            {
                SourceItem = (sender as FrameworkElement)?.DataContext;
                SourceItems = new[] { SourceItem };
            }
        }

        public Point DragStartPosition { get; private set; }

        public object Data { get; set; }

        public DragDropEffects Effects { get; set; }

        public object SourceItem { get; private set; }

        public IEnumerable SourceItems { get; private set; }

        public IEnumerable SourceCollection { get; private set; }

        public int SourceIndex { get; private set; }

        public UIElement VisualSource { get; private set; }

        public UIElement VisualSourceItem { get; private set; }

        public DragDropKeyStates DragDropCopyKeyState { get; private set; }
    }
}
