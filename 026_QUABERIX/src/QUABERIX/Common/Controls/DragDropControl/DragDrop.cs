using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using QUABERIX.Common.Controls.DragDropControl.Utilities;

namespace QUABERIX.Common.Controls.DragDropControl
{
    /// <summary>
    /// 拖拽的附加属性。设置 DragHandler 使控件成为拖拽源，设置 DropHandler 使控件成为拖拽目标。
    /// </summary>
    public static class DragDrop
    {
        private static readonly string DataFormat = DataFormats.GetDataFormat(typeof(DragDrop).FullName).Name;

        /// <summary>
        /// 本程序内正在进行（或按下鼠标待开始）的拖拽
        /// </summary>
        private static DragInfo _dragInfo;

        private static bool _dragInProgress;

        /// <summary>
        /// 按下多选中的一项时暂缓的单选，松开鼠标且未拖拽时再选中
        /// </summary>
        private static object _clickSupressItem;

        private static DropTargetAdorner _dropTargetAdorner;

        public static readonly DependencyProperty DragHandlerProperty =
            DependencyProperty.RegisterAttached("DragHandler", typeof(IDragSource), typeof(DragDrop), new PropertyMetadata(null, OnDragHandlerChanged));

        public static readonly DependencyProperty DropHandlerProperty =
            DependencyProperty.RegisterAttached("DropHandler", typeof(IDropTarget), typeof(DragDrop), new PropertyMetadata(null, OnDropHandlerChanged));

        /// <summary>
        /// 放下后是否选中放下的数据项
        /// </summary>
        public static readonly DependencyProperty SelectDroppedItemsProperty =
            DependencyProperty.RegisterAttached("SelectDroppedItems", typeof(bool), typeof(DragDrop), new PropertyMetadata(false));

        /// <summary>
        /// 固定不动的最后一项的序号，-1表示没有固定项
        /// </summary>
        public static readonly DependencyProperty FrozenIndexProperty =
            DependencyProperty.RegisterAttached("FrozenIndex", typeof(int), typeof(DragDrop), new PropertyMetadata(-1));

        public static IDragSource GetDragHandler(UIElement target)
        {
            return (IDragSource)target.GetValue(DragHandlerProperty);
        }

        public static void SetDragHandler(UIElement target, IDragSource value)
        {
            target.SetValue(DragHandlerProperty, value);
        }

        public static IDropTarget GetDropHandler(UIElement target)
        {
            return (IDropTarget)target.GetValue(DropHandlerProperty);
        }

        public static void SetDropHandler(UIElement target, IDropTarget value)
        {
            target.SetValue(DropHandlerProperty, value);
        }

        public static bool GetSelectDroppedItems(UIElement target)
        {
            return (bool)target.GetValue(SelectDroppedItemsProperty);
        }

        public static void SetSelectDroppedItems(UIElement target, bool value)
        {
            target.SetValue(SelectDroppedItemsProperty, value);
        }

        public static int GetFrozenIndex(UIElement target)
        {
            return (int)target.GetValue(FrozenIndexProperty);
        }

        public static void SetFrozenIndex(UIElement target, int value)
        {
            target.SetValue(FrozenIndexProperty, value);
        }

        private static void OnDragHandlerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;
            if (element == null)
            {
                return;
            }
            element.PreviewMouseLeftButtonDown -= DragSource_PreviewMouseLeftButtonDown;
            element.PreviewMouseMove -= DragSource_PreviewMouseMove;
            element.PreviewMouseLeftButtonUp -= DragSource_PreviewMouseLeftButtonUp;
            if (e.NewValue != null)
            {
                element.PreviewMouseLeftButtonDown += DragSource_PreviewMouseLeftButtonDown;
                element.PreviewMouseMove += DragSource_PreviewMouseMove;
                element.PreviewMouseLeftButtonUp += DragSource_PreviewMouseLeftButtonUp;
            }
        }

        private static void OnDropHandlerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;
            if (element == null)
            {
                return;
            }
            element.PreviewDragEnter -= DropTarget_PreviewDragOver;
            element.PreviewDragOver -= DropTarget_PreviewDragOver;
            element.PreviewDragLeave -= DropTarget_PreviewDragLeave;
            element.PreviewDrop -= DropTarget_PreviewDrop;
            if (e.NewValue != null)
            {
                element.AllowDrop = true;
                element.PreviewDragEnter += DropTarget_PreviewDragOver;
                element.PreviewDragOver += DropTarget_PreviewDragOver;
                element.PreviewDragLeave += DropTarget_PreviewDragLeave;
                element.PreviewDrop += DropTarget_PreviewDrop;
            }
        }

        private static void DragSource_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragInfo = null;
            _clickSupressItem = null;
            var element = sender as UIElement;
            if (element == null || e.ClickCount != 1)
            {
                return;
            }
            var dragInfo = new DragInfo(element, e);
            if (element is ItemsControl && dragInfo.VisualSourceItem == null)
            {
                return;
            }
            _dragInfo = dragInfo;
            // Pressing an item of a multi-selection would select that item alone: the press is
            // taken here so the whole selection can be dragged, and the item is selected on release.
            if (element is ItemsControl && Keyboard.Modifiers == ModifierKeys.None && dragInfo.SourceItems.Cast<object>().Count() > 1)
            {
                _clickSupressItem = dragInfo.SourceItem;
                e.Handled = true;
            }
        }

        private static void DragSource_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var itemsControl = sender as ItemsControl;
            if (_clickSupressItem != null && itemsControl != null)
            {
                itemsControl.ClearSelectedItems();
                itemsControl.SetItemSelected(_clickSupressItem, true);
            }
            _clickSupressItem = null;
            _dragInfo = null;
        }

        private static void DragSource_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            var dragInfo = _dragInfo;
            if (dragInfo == null || _dragInProgress || e.LeftButton != MouseButtonState.Pressed || dragInfo.VisualSource != sender)
            {
                return;
            }
            var position = e.GetPosition(dragInfo.VisualSource);
            if (Math.Abs(position.X - dragInfo.DragStartPosition.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(position.Y - dragInfo.DragStartPosition.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }
            var dragHandler = GetDragHandler(dragInfo.VisualSource);
            _clickSupressItem = null;
            try
            {
                if (dragHandler == null || !dragHandler.CanStartDrag(dragInfo))
                {
                    return;
                }
                dragHandler.StartDrag(dragInfo);
                if (dragInfo.Effects == DragDropEffects.None || dragInfo.Data == null)
                {
                    return;
                }
                _dragInProgress = true;
                var result = System.Windows.DragDrop.DoDragDrop(dragInfo.VisualSource, new DataObject(DataFormat, dragInfo.Data), dragInfo.Effects);
                if (result == DragDropEffects.None)
                {
                    dragHandler.DragCancelled();
                }
                dragHandler.DragDropOperationFinished(result, dragInfo);
            }
            catch (Exception ex)
            {
                if (dragHandler == null || !dragHandler.TryCatchOccurredException(ex))
                {
                    throw;
                }
            }
            finally
            {
                _dragInProgress = false;
                _dragInfo = null;
                RemoveDropTargetAdorner();
            }
        }

        private static void DropTarget_PreviewDragOver(object sender, DragEventArgs e)
        {
            var element = sender as UIElement;
            var dropHandler = element == null ? null : GetDropHandler(element);
            if (dropHandler == null)
            {
                return;
            }
            var dropInfo = new DropInfo(element, e, _dragInProgress ? _dragInfo : null, DataFormat);
            dropHandler.DragOver(dropInfo);
            UpdateDropTargetAdorner(element, dropInfo);
            e.Effects = dropInfo.Effects;
            e.Handled = true;
        }

        private static void DropTarget_PreviewDragLeave(object sender, DragEventArgs e)
        {
            RemoveDropTargetAdorner();
            e.Handled = true;
        }

        private static void DropTarget_PreviewDrop(object sender, DragEventArgs e)
        {
            RemoveDropTargetAdorner();
            var element = sender as UIElement;
            var dropHandler = element == null ? null : GetDropHandler(element);
            if (dropHandler == null)
            {
                return;
            }
            var dragInfo = _dragInProgress ? _dragInfo : null;
            var dropInfo = new DropInfo(element, e, dragInfo, DataFormat);
            // DragOver runs first so that Effects is set for Drop as it was while dragging.
            dropHandler.DragOver(dropInfo);
            dropHandler.Drop(dropInfo);
            var dragHandler = dragInfo == null ? null : GetDragHandler(dragInfo.VisualSource);
            dragHandler?.Dropped(dropInfo);
            e.Effects = dropInfo.Effects;
            e.Handled = true;
        }

        private static void UpdateDropTargetAdorner(UIElement target, DropInfo dropInfo)
        {
            var adornerType = dropInfo.DropTargetAdorner;
            if (_dropTargetAdorner != null && (_dropTargetAdorner.GetType() != adornerType || _dropTargetAdorner.AdornedElement != target))
            {
                RemoveDropTargetAdorner();
            }
            if (adornerType == null)
            {
                return;
            }
            if (_dropTargetAdorner == null)
            {
                var layer = AdornerLayer.GetAdornerLayer(target);
                if (layer == null)
                {
                    return;
                }
                _dropTargetAdorner = (DropTargetAdorner)Activator.CreateInstance(adornerType, target, dropInfo);
                layer.Add(_dropTargetAdorner);
            }
            _dropTargetAdorner.DropInfo = dropInfo;
            _dropTargetAdorner.InvalidateVisual();
        }

        private static void RemoveDropTargetAdorner()
        {
            if (_dropTargetAdorner == null)
            {
                return;
            }
            AdornerLayer.GetAdornerLayer(_dropTargetAdorner.AdornedElement)?.Remove(_dropTargetAdorner);
            _dropTargetAdorner = null;
        }

        /// <summary>
        /// 从鼠标下的元素向上查找 root（或树中子节点）的数据项容器；按在滚动条上时返回null。
        /// Containers of inner items controls (grid cells, column headers) are passed over.
        /// </summary>
        internal static UIElement FindItemContainer(UIElement root, DependencyObject element)
        {
            while (element != null && element != root)
            {
                if (element is ScrollBar)
                {
                    return null;
                }
                var owner = ItemsControl.ItemsControlFromItemContainer(element);
                if (owner != null && (owner == root || owner is TreeViewItem))
                {
                    return (UIElement)element;
                }
                element = element is Visual || element is Visual3D ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return null;
        }

        /// <summary>
        /// 数据项排列的方向，取自承载数据项的面板
        /// </summary>
        internal static Orientation GetItemsPanelOrientation(ItemsControl itemsControl)
        {
            var panel = FindItemsHost(itemsControl);
            if (panel is StackPanel stackPanel)
            {
                return stackPanel.Orientation;
            }
            if (panel is VirtualizingStackPanel virtualizingStackPanel)
            {
                return virtualizingStackPanel.Orientation;
            }
            if (panel is WrapPanel wrapPanel)
            {
                return wrapPanel.Orientation;
            }
            return Orientation.Vertical;
        }

        private static Panel FindItemsHost(DependencyObject parent)
        {
            for (int i = 0, count = VisualTreeHelper.GetChildrenCount(parent); i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is Panel panel && panel.IsItemsHost)
                {
                    return panel;
                }
                var found = FindItemsHost(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
