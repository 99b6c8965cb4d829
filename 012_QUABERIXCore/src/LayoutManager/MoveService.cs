/*
 * Lets the user drag a selected element around a canvas panel by its title bar, shows sizing
 * cursors near its edges, and raises a clicked element above its siblings. On left button down it
 * selects the canvas child under the source, brings it to the front and classifies the press point
 * with HitTest. For a title-bar or edge press it then records the press position and the element's
 * starting offset, captures the mouse and confines the cursor to the panel's screen area. Mouse
 * moves either refresh the cursor from a fresh hit test while the button is up, or move the
 * element while it is down. The hit result is kept in a field that ResizeService reads through
 * MouseHitType.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Core.LayoutManager
{
    public class MoveService : MouseServiceBase
    {
        /// <summary>
        /// Panel position of the mouse at button down; Move measures the drag distance from this
        /// point.
        /// </summary>
        private Point mouseOffset = new Point();
        /// <summary>
        /// Whether each axis is anchored by Canvas.Left/Top (true) or by Canvas.Right/Bottom
        /// (false), as resolved at button down; this picks the property Move writes and the sign of
        /// the drag delta.
        /// </summary>
        private bool trueX = true, trueY = true;
        /// <summary>
        /// Starting distance of the element from its anchoring edge on each axis, captured at
        /// button down.
        /// </summary>
        private double offsetX, offsetY;
        /// <summary>
        /// Set by a title-bar or edge press and cleared on button up; switches OnMouseMove from
        /// cursor updates to moving.
        /// </summary>
        private bool isDown = false;
        /// <summary>
        /// Last hit classification for the selected element, also exposed to ResizeService through
        /// MouseHitType.
        /// </summary>
        private HitType _hit;
        /// <summary>
        /// Classifies a canvas point against an element's box on the canvas using a 5-pixel band
        /// inside each edge. Non-UIElements and points outside the box give None.
        /// </summary>
        internal static HitType HitTest(ILayoutElement element, Point point)
        {
            UIElement layoutElement = element as UIElement;
            if (layoutElement == null)
                return HitType.None;
            double left = Canvas.GetLeft(layoutElement);
            double top = Canvas.GetTop(layoutElement);
            UIElement parent = VisualTreeHelper.GetParent(layoutElement) as UIElement;
            // When Left or Top is unset (NaN), for example on an element placed with Right or
            // Bottom, the rendered position relative to the visual parent is used instead.
            if (parent != null && (double.IsNaN(left) || double.IsNaN(top)))
            {
                Point origin = layoutElement.TranslatePoint(new Point(0, 0), parent);
                if (double.IsNaN(left)) left = origin.X;
                if (double.IsNaN(top)) top = origin.Y;
            }
            double right = left + layoutElement.RenderSize.Width;
            double bottom = top + layoutElement.RenderSize.Height;
            if (point.X < left) return HitType.None;
            if (point.X > right) return HitType.None;
            if (point.Y < top) return HitType.None;
            if (point.Y > bottom) return HitType.None;

            // Corners take priority over sides: on a 100-pixel-tall box, a point at (left+3,
            // top+2) returns UL, while (left+3, top+40) returns L.
            if ((point.X - left) < 5)
            {
                if ((point.Y - top) < 5) return HitType.UL;
                if ((bottom - point.Y) < 5) return HitType.LL;
                return HitType.L;
            }
            if ((right - point.X) < 5)
            {
                if ((point.Y - top) < 5) return HitType.UR;
                if ((bottom - point.Y) < 5) return HitType.LR;
                return HitType.R;
            }
            if ((point.Y - top) < 5) return HitType.T;
            if ((bottom - point.Y) < 5) return HitType.B;
            return HitType.Body;
        }
        /// <summary>
        /// Maps the hit region to a diagonal, vertical or horizontal sizing cursor, or to the arrow
        /// for Body and None, and assigns it only when it differs from the current cursor.
        /// </summary>
        internal void SetCursor(ILayoutElement element, HitType hit)
        {
            if (element == null) return;
            Cursor cursor = Cursors.Arrow;
            switch (hit)
            {
                case HitType.None:
                    cursor = Cursors.Arrow;
                    break;
                case HitType.Body:
                    cursor = Cursors.Arrow;
                    break;
                case HitType.UL:
                case HitType.LR:
                    cursor = Cursors.SizeNWSE;
                    break;
                case HitType.UR:
                case HitType.LL:
                    cursor = Cursors.SizeNESW;
                    break;
                case HitType.T:
                case HitType.B:
                    cursor = Cursors.SizeNS;
                    break;
                case HitType.L:
                case HitType.R:
                    cursor = Cursors.SizeWE;
                    break;
            }
            if ((element as Control).Cursor != cursor)
                (element as Control).Cursor = cursor;
        }
        internal void Move(ILayoutElement element, HitType hit)
        {
            // The guard reads the stored _hit. Edge hits return here, and ResizeService handles
            // them.
            if (_hit != HitType.Body)
                return;
            if (element == null)
                return;
            Control control = element as Control;
            if (control == null)
                return;
            Point mPoint = Mouse.GetPosition(control.Parent as Canvas);
            double dx;
            // Example: anchored by Left with offsetX 100, pressed at x 50 and now at x 70, dx =
            // 100 + 20 = 120. When anchored by Right, the same drag gives 100 - 20 = 80, because
            // moving right shrinks the distance to the right edge.
            if (trueX)
                dx = offsetX + (mPoint.X - mouseOffset.X);
            else
                dx = offsetX - (mPoint.X - mouseOffset.X);
            double dy;
            if (trueY)
                dy = offsetY + (mPoint.Y - mouseOffset.Y);
            else
                dy = offsetY - (mPoint.Y - mouseOffset.Y);
            // Writes only the anchoring property, so the element keeps the same anchor it had at
            // button down.
            if (trueX)
                Canvas.SetLeft(control, dx);
            else
                Canvas.SetRight(control, dx);

            if (trueY)
                Canvas.SetTop(control, dy);
            else
                Canvas.SetBottom(control, dy);
        }
        public override HitType MouseHitType => _hit;
        public MoveService(LayoutPanel panel) : base(panel) { }

        /// <summary>
        /// With the button up, the hit test runs again so the cursor follows the pointer over
        /// edges. With the button down, the element moves.
        /// </summary>
        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            ILayoutPanel p = sender as ILayoutPanel;
            if (p == null)
                return;
            if (p.SelectedElement == null)
                return;
            if (!(p.SelectedElement is Control))
                return;
            ILayoutElement element = p.SelectedElement as ILayoutElement;
            if (element == null)
                return;
            if (!isDown)
            {
                _hit = HitTest(element, Mouse.GetPosition(p as Canvas));
                SetCursor(element, _hit);
            }
            else
            {
                Move(element, _hit);
            }
        }
        /// <summary>
        /// Ends a drag by releasing capture and calling the no-argument LimitMouse, the counterpart
        /// of the bounded call made at button down.
        /// </summary>
        protected override void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var p = sender as ILayoutPanel;
            if (p == null)
                return;
            if (p.SelectedElement != null)
                p.SelectedElement.ReleaseMouseCapture();
            
            isDown = false;
            Win32Helper.LimitMouse();
        }
        protected override void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var p = sender as ILayoutPanel;
            if (p == null)
                return;

            var panel = sender as Canvas;
            if (panel == null)
                return;

            // Cleared first, so a press that selects nothing, or that lands on the body outside
            // the title bar, leaves no drag in progress.
            isDown = false;
            p.SelectedElement = WPFHelper.FindCanvasChild(panel, e.Source as DependencyObject);
            if (p.SelectedElement == null)
                return;
            BringToFront(p.SelectedElement);
            _hit = HitTest(p.SelectedElement as ILayoutElement,
                Mouse.GetPosition(p as Canvas));
            SetCursor(p.SelectedElement as ILayoutElement, _hit);
            // A body press continues only on the title bar. Edge presses fall through and also get
            // offsets and capture, although Move later ignores them.
            if (_hit == HitType.Body)
                if (!IsPointOnTitlebar(p.SelectedElement as LayoutElement, e))
                    return;
            if (_hit == HitType.None)
                return;
            // Records the press point and resolves each axis to its anchoring edge and starting
            // offset, which Move combines with later mouse positions.
            mouseOffset = e.GetPosition(p as Canvas);
            double left = Canvas.GetLeft(p.SelectedElement as UIElement);
            double right = Canvas.GetRight(p.SelectedElement as UIElement);
            double top = Canvas.GetTop(p.SelectedElement as UIElement);
            double bottom = Canvas.GetBottom(p.SelectedElement as UIElement);
            offsetX = WPFHelper.ResolveOffset(panel, left, right, out trueX);
            offsetY = WPFHelper.ResolveOffset(panel, top, bottom, out trueY);
            p.SelectedElement.CaptureMouse();
            isDown = true;
            // Passes the panel's screen corners, inset by 2 pixels on each side, as the cursor
            // limit for the duration of the drag.
            var p1 = LayoutPanel.PointToScreen(new Point(0, 0));
            var p2 = LayoutPanel.PointToScreen(new Point(LayoutPanel.ActualWidth, LayoutPanel.ActualHeight));
            Win32Helper.LimitMouse((int)p1.X + 2, (int)p1.Y + 2,
                   (int)p2.X - 2,
                   (int)p2.Y - 2);
        }

        /// <summary>
        /// True only for a press within the top TitleBarHeight pixels of the element whose original
        /// source is a TextBlock with a null Tag. A tagged TextBlock or any other source does not
        /// count.
        /// </summary>
        internal bool IsPointOnTitlebar(LayoutElement element, MouseButtonEventArgs e)
        {
            if ((element == null) || (e == null))
                return false;
            if ((Mouse.GetPosition(element).Y) > element.TitleBarHeight)
                return false;
            if (!(e.OriginalSource is TextBlock))
                return false;
            if ((e.OriginalSource is TextBlock) &&
                 (e.OriginalSource as TextBlock).Tag != null)
                return false;

            return true;
        }
        /// <summary>
        /// Throws if the element is null or not a child of the panel. When bringing to front,
        /// change becomes the count of non-collapsed children minus one. Each child above the
        /// element's old index drops by one and the element takes the top. Example: visible
        /// children at z 0, 1 and 2 with the element at 0 give change 2; the others become 0 and 1
        /// and the element becomes 2. Sending to back gives the element 0 and raises each child
        /// below it by one.
        /// </summary>
        private void SetZOrder(UIElement element, bool bringToFront)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (!this.LayoutPanel.Children.Contains(element))
                throw new ArgumentException("element", "element");
            int change = -1;
            if (bringToFront)
            {
                foreach (UIElement child in this.LayoutPanel.Children)
                    if (child.Visibility != Visibility.Collapsed)
                        ++change;
            }
            else
                change = 0;
            int inc = (change == 0) ? 1 : -1;
            int zidx = Panel.GetZIndex(element);
            foreach (UIElement child in this.LayoutPanel.Children)
            {
                if (child == element)
                    Panel.SetZIndex(element, change);
                else
                {
                    int childIndexZ = Panel.GetZIndex(child);
                    if ((bringToFront && zidx < childIndexZ) || (!bringToFront && childIndexZ < zidx))
                        Panel.SetZIndex(child, childIndexZ + inc);
                }
            }
        }
        public void BringToFront(UIElement element)
        {
            this.SetZOrder(element, true);
        }
        public void SendToBack(UIElement element)
        {
            this.SetZOrder(element, false);
        }
    }
}
