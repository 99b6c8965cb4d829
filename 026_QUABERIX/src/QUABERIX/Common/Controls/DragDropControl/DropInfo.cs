using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using QUABERIX.Common.Controls.DragDropControl.Utilities;

namespace QUABERIX.Common.Controls.DragDropControl
{
    /// <summary>
    /// 拖拽经过或放下时目标处的信息
    /// </summary>
    internal class DropInfo : IDropInfo
    {
        public DropInfo(UIElement sender, DragEventArgs e, IDragInfo dragInfo, string dataFormat)
        {
            DragInfo = dragInfo;
            KeyStates = e.KeyStates;
            Data = e.Data.GetDataPresent(dataFormat) ? e.Data.GetData(dataFormat) : e.Data;
            VisualTarget = sender;
            IsSameDragDropContextAsSource = dragInfo != null;
            InsertIndex = -1;
            VisualTargetOrientation = Orientation.Vertical;

            var itemsControl = sender as ItemsControl;
            if (itemsControl == null)
            {
                TargetItem = (sender as FrameworkElement)?.DataContext;
                UnfilteredInsertIndex = InsertIndex;
                return;
            }

            VisualTargetOrientation = DragDrop.GetItemsPanelOrientation(itemsControl);
            TargetCollection = itemsControl.ItemsSource ?? itemsControl.Items;
            // Past the last item, or on an empty list, the drop goes to the end.
            InsertIndex = itemsControl.Items.Count;
            var container = DragDrop.FindItemContainer(sender, e.OriginalSource as DependencyObject);
            if (container != null)
            {
                var parent = ItemsControl.ItemsControlFromItemContainer(container) ?? itemsControl;
                VisualTargetItem = container;
                TargetCollection = parent.ItemsSource ?? parent.Items;
                TargetItem = parent.ItemContainerGenerator.ItemFromContainer(container);
                InsertIndex = parent.ItemContainerGenerator.IndexFromContainer(container);

                // The item is split along the panel's orientation: the far half inserts after it,
                // the middle half is its center.
                var position = e.GetPosition(container);
                var vertical = VisualTargetOrientation == Orientation.Vertical;
                var at = vertical ? position.Y : position.X;
                var length = vertical ? container.RenderSize.Height : container.RenderSize.Width;
                if (at > length / 2)
                {
                    InsertIndex++;
                    InsertPosition = RelativeInsertPosition.AfterTargetItem;
                }
                else
                {
                    InsertPosition = RelativeInsertPosition.BeforeTargetItem;
                }
                if (at > length / 4 && at < length * 3 / 4)
                {
                    InsertPosition |= RelativeInsertPosition.TargetItemCenter;
                }
            }

            // The view may be sorted or filtered: the position in the source list is found from the
            // target item.
            UnfilteredInsertIndex = InsertIndex;
            var list = TypeUtilities.TryGetList(TargetCollection);
            if (list != null && TargetItem != null)
            {
                var index = list.IndexOf(TargetItem);
                if (index >= 0)
                {
                    UnfilteredInsertIndex = InsertPosition.HasFlag(RelativeInsertPosition.AfterTargetItem) ? index + 1 : index;
                }
            }
        }

        public object Data { get; private set; }

        public IDragInfo DragInfo { get; private set; }

        public object TargetItem { get; private set; }

        public IEnumerable TargetCollection { get; private set; }

        public UIElement VisualTarget { get; private set; }

        public UIElement VisualTargetItem { get; private set; }

        public Orientation VisualTargetOrientation { get; private set; }

        public int InsertIndex { get; private set; }

        public int UnfilteredInsertIndex { get; private set; }

        public RelativeInsertPosition InsertPosition { get; private set; }

        public DragDropKeyStates KeyStates { get; private set; }

        public DragDropEffects Effects { get; set; }

        public Type DropTargetAdorner { get; set; }

        public bool IsSameDragDropContextAsSource { get; private set; }
    }
}
