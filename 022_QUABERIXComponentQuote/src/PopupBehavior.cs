/*
 * Lets the user drag a Popup with the left mouse button by shifting its HorizontalOffset and
 * VerticalOffset by the pointer's movement in screen coordinates. Button-down sets the drag flag,
 * records the starting screen point and captures the mouse on the popup's child. Each move while
 * the flag is set applies the change since the last point. Button-up clears the flag and releases
 * capture. The vertical offset is held above a floor taken at button-down, and closing the popup
 * resets both offsets to zero.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace QUABERIX.Component.Quote
{
    public class PopupBehavior : Behavior<Popup>
    {
        /// <summary>
        /// 鼠标左键按下标志
        /// </summary>
        public bool _mouse_down;
        /// <summary>
        /// 鼠标开始移动时坐标
        /// </summary>
        private Point _pt;

        /// <summary>
        /// 弹窗右上角坐标
        /// </summary>
        private Point _right_top;

        /// <summary>
        /// 允许弹窗小于元素顶部的量
        /// </summary>
        private double _permission_miY;

        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.MouseLeftButtonDown += OnMouseLeftButtonDown;
            this.AssociatedObject.MouseLeftButtonUp += OnMouseLeftButtonUp;
            this.AssociatedObject.MouseMove += OnMouseMove;
            this.AssociatedObject.Closed += OnClosed;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            this.AssociatedObject.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            this.AssociatedObject.MouseLeftButtonUp -= OnMouseLeftButtonUp;
            this.AssociatedObject.MouseMove -= OnMouseMove;
            this.AssociatedObject.Closed -= OnClosed;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _mouse_down = true;

            // The floor is only recomputed while the popup sits at its resting vertical position.
            // For example, a child top-right at screen Y 120 gives a floor of -120, so dragging up
            // stops 120 units above that position.
            if (AssociatedObject.VerticalOffset == 0)
            {
                _right_top = AssociatedObject.Child.PointToScreen(new Point(AssociatedObject.ActualWidth, 0));
                _permission_miY = 0 - _right_top.Y;
            }

            // Screen coordinates are used because the child's own coordinates move with the popup,
            // which would make the deltas drift.
            _pt = AssociatedObject.Child.PointToScreen(e.GetPosition(AssociatedObject.Child));
            // Capture keeps move and button-up events arriving when the pointer leaves the child
            // during a fast drag.
            AssociatedObject.Child.CaptureMouse();
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_mouse_down)
                return;

            Point pt_child = e.GetPosition(AssociatedObject.Child);
            Point pt_dest = AssociatedObject.Child.PointToScreen(pt_child);

            Vector vector = pt_dest - _pt;
            // Advancing the reference point makes each move apply only the change since the
            // previous event, not the total.
            _pt = pt_dest;

            AssociatedObject.HorizontalOffset += vector.X;

            double y = AssociatedObject.VerticalOffset + vector.Y;
            if (y < _permission_miY)
                y = _permission_miY;

            AssociatedObject.VerticalOffset = y;
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _mouse_down = false;
            AssociatedObject.Child.ReleaseMouseCapture();
        }

        /// <summary>
        /// Resetting here makes the next opening start at its default place and lets the next
        /// button-down recompute the floor.
        /// </summary>
        private void OnClosed(object sender, System.EventArgs e)
        {
            AssociatedObject.HorizontalOffset = 0;
            AssociatedObject.VerticalOffset = 0;
        }
    }
}
