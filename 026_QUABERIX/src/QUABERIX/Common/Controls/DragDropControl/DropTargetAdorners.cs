using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace QUABERIX.Common.Controls.DragDropControl
{
    /// <summary>
    /// 拖拽目标上可用的装饰类型
    /// </summary>
    public static class DropTargetAdorners
    {
        /// <summary>
        /// 框出鼠标下的数据项
        /// </summary>
        public static Type Highlight
        {
            get { return typeof(DropTargetHighlightAdorner); }
        }

        /// <summary>
        /// 在插入位置画一条线
        /// </summary>
        public static Type Insert
        {
            get { return typeof(DropTargetInsertionAdorner); }
        }
    }

    /// <summary>
    /// 拖拽目标装饰的基类，构造参数为 (UIElement, IDropInfo)
    /// </summary>
    public abstract class DropTargetAdorner : Adorner
    {
        protected DropTargetAdorner(UIElement adornedElement, IDropInfo dropInfo)
            : base(adornedElement)
        {
            DropInfo = dropInfo;
            IsHitTestVisible = false;
            AllowDrop = false;
            SnapsToDevicePixels = true;
        }

        public IDropInfo DropInfo { get; set; }

        /// <summary>
        /// 目标数据项在被装饰控件中的范围，没有数据项时为null
        /// </summary>
        protected Rect? GetTargetItemBounds()
        {
            var item = DropInfo?.VisualTargetItem;
            if (item == null || !AdornedElement.IsAncestorOf(item))
            {
                return null;
            }
            return new Rect(item.TranslatePoint(new Point(), AdornedElement), item.RenderSize);
        }
    }

    public class DropTargetHighlightAdorner : DropTargetAdorner
    {
        public DropTargetHighlightAdorner(UIElement adornedElement, IDropInfo dropInfo)
            : base(adornedElement, dropInfo)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var bounds = GetTargetItemBounds();
            if (bounds != null)
            {
                drawingContext.DrawRectangle(null, new Pen(SystemColors.HighlightBrush, 2), bounds.Value);
            }
        }
    }

    public class DropTargetInsertionAdorner : DropTargetAdorner
    {
        public DropTargetInsertionAdorner(UIElement adornedElement, IDropInfo dropInfo)
            : base(adornedElement, dropInfo)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var bounds = GetTargetItemBounds();
            if (bounds == null)
            {
                return;
            }
            var r = bounds.Value;
            var after = DropInfo.InsertPosition.HasFlag(RelativeInsertPosition.AfterTargetItem);
            var pen = new Pen(SystemColors.HighlightBrush, 2);
            if ((DropInfo as DropInfo)?.VisualTargetOrientation == Orientation.Horizontal)
            {
                var x = after ? r.Right : r.Left;
                drawingContext.DrawLine(pen, new Point(x, r.Top), new Point(x, r.Bottom));
            }
            else
            {
                var y = after ? r.Bottom : r.Top;
                drawingContext.DrawLine(pen, new Point(r.Left, y), new Point(r.Right, y));
            }
        }
    }
}
