/*
 * Snaps the selected layout element while it is dragged. A left press on the element body, or with
 * no hit region, arms dragging and a release disarms it. Each mouse move in between first aligns
 * the element's edges with nearby siblings, then pulls it onto the panel's top or left border. Hit
 * testing is not done here: the hit type is read from the panel's move service, so that service
 * must have classified the press before these handlers run. The armed flag is the only state kept.
 */
#region

using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

#endregion

namespace QUABERIX.Core.LayoutManager
{
    public class SnapService : MouseServiceBase
    {
        /// <summary>
        /// Set only by a left press that finds a selected element and a Body or None hit. Every
        /// press clears it before checking and every release clears it, so a drag that starts on
        /// any other hit type never snaps.
        /// </summary>
        private Boolean _canMove;
        public override HitType MouseHitType
        {
            get { return LayoutPanel.MoveService.MouseHitType; }
        }

        public SnapService(LayoutPanel panel)
            : base(panel)
        {
        }

        protected override void OnMouseMove(object sender, MouseEventArgs e) {
            var p = sender as ILayoutPanel;

            if (p == null) {
                return;
            }

            if (p.SelectedElement == null) {
                return;
            }

            if (!_canMove) {
                return;
            }

            if (MouseHitType == HitType.Body || MouseHitType == HitType.None) { //if move, must (_canMove, selectedElement!=null)
                if (p.SelectedElement != null) {
                    if (_canMove) {
                        var pos = e.GetPosition(LayoutPanel);
                        if (p.SelectedElement is ILayoutElement) {
                            var selectedElement = p.SelectedElement as ILayoutElement;
                            // Sibling alignment runs before the border check, so an element lined
                            // up with a sibling near the panel edge can still be moved to
                            // coordinate 1 afterwards.
                            SnapElement(LayoutPanel, selectedElement);
                            SnapPanel(LayoutPanel, selectedElement);
                        }
                    }
                }
            }
        }

        protected override void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            var panel = sender as ILayoutPanel;
            if (panel == null) {
                return;
            }

            _canMove = false;
        }

        protected override void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            var panel = sender as ILayoutPanel;
            if (panel == null) {
                return;
            }

            _canMove = false;

            if (panel.SelectedElement == null) {
                return;
            }

            if (MouseHitType == HitType.Body || MouseHitType == HitType.None) {
                _canMove = true;
            }
        }
        /// <summary>
        /// Returns, per axis, the shift that lines newRect's edges up with otherRect's. 11 is a
        /// sentinel one above the 10-pixel reach. Each candidate replaces the offset only when its
        /// distance is no larger than the current one, so the nearest match wins and ties go to the
        /// later check. Example: newRect Left 103 Width 50 beside otherRect Left 0 Width 100 gives
        /// |103-100| = 3, so X = -3 and the left edge lands on the neighbour's right edge.
        /// </summary>
        private Point CalculateOffset(Rect newRect, Rect otherRect, Boolean fromRight) {
            var offset = new Point { 
                X = 11, 
                Y = 11
            };

            //is vertical in offerset
            if (newRect.Bottom >= otherRect.Top - 10 && newRect.Top <= otherRect.Bottom + 10) {
                //vertical - right
                if (fromRight) {
                    //right left
                    if (Math.Abs(newRect.Left - otherRect.Right) <= Math.Abs(offset.X)) {
                        // X candidates are only reached when the rectangles overlap vertically
                        // within 10 pixels. Y candidates likewise need horizontal overlap, so
                        // elements far apart on one axis never pull each other along the other.
                        offset.X = otherRect.Right - newRect.Left;
                    }
                    //right right
                    if (Math.Abs(newRect.Left + newRect.Width - otherRect.Left) <= Math.Abs(offset.X)) {
                        offset.X = otherRect.Left - newRect.Width - newRect.Left;
                    }
                }

                //left left 
                if (Math.Abs(newRect.Left - otherRect.Left) <= Math.Abs(offset.X)) {
                    offset.X = otherRect.Left - newRect.Left;
                }

                //left right
                if (Math.Abs(newRect.Left + newRect.Width - otherRect.Left - otherRect.Width) <= Math.Abs(offset.X)) {
                    offset.X = otherRect.Left + otherRect.Width - newRect.Width - newRect.Left;
                }
            }

            //is horizon in offerset
            if(newRect.Right >= otherRect.Left - 10 && newRect.Left <= otherRect.Right + 10) {
                //vertical - bottom
                if (fromRight) {
                    //bottom top

                    if (Math.Abs(newRect.Top - otherRect.Bottom) <= Math.Abs(offset.Y) && fromRight) {
                        offset.Y = otherRect.Bottom - newRect.Top;
                    }
                    //bottom bottom
                    if (Math.Abs(newRect.Top + newRect.Height - otherRect.Top) <= Math.Abs(offset.Y) && fromRight) {
                        offset.Y = otherRect.Top - newRect.Height - newRect.Top;
                    }
                }

                //top top 
                if (Math.Abs(newRect.Top - otherRect.Top) <= Math.Abs(offset.Y)) {
                    offset.Y = otherRect.Top - newRect.Top;
                }

                //top bottom
                if (Math.Abs(newRect.Top + newRect.Height - otherRect.Top - otherRect.Height) <= Math.Abs(offset.Y)) {
                    offset.Y = otherRect.Top + otherRect.Height - newRect.Height - newRect.Top;
                }
            }

            // An axis with no edge within reach still holds the sentinel and reports 0, leaving
            // the element where it is on that axis.
            if (offset.X == 11) {
                offset.X = 0;
            }

            if (offset.Y == 11) {
                offset.Y = 0;
            }

            return offset;
        }

        /// <summary>
        /// Compares the element with every other UIElement child and writes the shifted position
        /// back through Canvas.Left and Canvas.Top, once per sibling. Returns at once if either
        /// argument is null.
        /// </summary>
        public void SnapElement(LayoutPanel panel, ILayoutElement elmnent) {
            if (panel == null || elmnent == null) {
                return;
            }

            foreach (object item in panel.Children) {
                if (!item.Equals(elmnent) && item is UIElement) {
                    var newRect = WPFHelper.GetRect(elmnent as UIElement);
                    var otherRect = WPFHelper.GetRect(item as UIElement);

                    var offset = CalculateOffset(newRect, otherRect, true);
                    if (offset.X == 0) {
                        offset.X = 0;
                    }

                    if (offset.Y == 0) {
                        offset.Y = 0;
                    }

                    newRect.Offset(new Vector(offset.X, offset.Y));

                    Canvas.SetLeft(elmnent as UIElement, newRect.X);
                    Canvas.SetTop(elmnent as UIElement, newRect.Y);
                }
            }
        }

        /// <summary>
        /// Moves the element to coordinate 1 on each axis where its Canvas position is within 10 of
        /// zero on either side, so Left -4 or 7 becomes 1 while 12 stays. An unset Canvas.Left or
        /// Top is NaN, fails the test and is left alone.
        /// </summary>
        public void SnapPanel(LayoutPanel panel, ILayoutElement elmnent) {

            var element = elmnent as UIElement;
            if (element == null) {
                return;
            }

            var newRect = new Rect();
            newRect.X = Canvas.GetLeft(element);
            newRect.Y = Canvas.GetTop(element);
            newRect.Size = element.RenderSize;

            if (Math.Abs(newRect.X) <= 10) {
                Canvas.SetLeft(element, 1);
            }

            if (Math.Abs(newRect.Y) <= 10) {
                Canvas.SetTop(element, 1);
            }
        }
    }
}
