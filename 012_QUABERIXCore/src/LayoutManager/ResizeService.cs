/*
 * Resizes the selected element by dragging its edges or corners, snaps the dragged edges to nearby
 * siblings, and rescales the layout when the panel changes size. It runs no hit test of its own:
 * MouseHitType forwards the region MoveService classified, so a press arms resizing only on an
 * edge or corner. While armed, each mouse move goes through the same chain. The region is mapped
 * to ResizeEdges, NewRect turns the pointer into a candidate rectangle, Collision pulls that
 * rectangle toward neighbours, and Resize applies it if it passes the size limits. On a panel size
 * change, either the first child Panel is stretched to fill the panel or each LayoutElement is
 * scaled by the width and height ratios.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QUABERIX.Core.LayoutManager
{
    /// <summary>
    /// Bit flags, so a corner can combine two edges, for example Top | Left for the upper-left
    /// handle.
    /// </summary>
    [Flags]
    internal enum ResizeEdges
    {
        Top = 2,
        Bottom = 4,
        Left = 8,
        Right = 16
    }

    public class ResizeService : MouseServiceBase
    {

        /// <summary>
        /// Set by a button down on an edge or corner of a selected element and cleared on button
        /// up. Mouse moves resize only while it is true.
        /// </summary>
        private bool MouseDown = false;
        public override HitType MouseHitType => LayoutPanel.MoveService.MouseHitType;
        public ResizeService(LayoutPanel panel)
            : base(panel)
        {
        }
        protected override void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MouseDown = false;
            ILayoutPanel _infoPanel = sender as ILayoutPanel;
            if (_infoPanel == null)
                return;
            if (!(sender is Canvas))
                return;
            if (_infoPanel.SelectedElement == null)
                return;
            // Body and None presses belong to moving, so they leave resizing disarmed.
            if (MouseHitType == HitType.Body || MouseHitType == HitType.None)
                return;
            MouseDown = true;

        }

        /// <summary>
        /// Any button up on a panel disarms resizing.
        /// </summary>
        protected override void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is ILayoutPanel))
                return;
            MouseDown = false;
        }

        /// <summary>
        /// The pointer position is read again on every move, so the element tracks the pointer
        /// instead of accumulating deltas.
        /// </summary>
        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            ILayoutPanel _infoPanel = sender as ILayoutPanel;
            if (_infoPanel == null)
                return;
            if (_infoPanel.SelectedElement == null)
                return;
            if (!(_infoPanel.SelectedElement is Control))
                return;
            ILayoutElement element = _infoPanel.SelectedElement as ILayoutElement;
            if (element == null)
                return;
            if (MouseHitType == HitType.Body || MouseHitType == HitType.None)
                return;
            if (!MouseDown)
                return;
            Resize(this.LayoutPanel, element, MouseHitType);
        }

        protected override void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            Size old = e.PreviousSize;
            Size newSize = e.NewSize;
            // The first layout, with a previous size of 0 by 0, only fits the first child panel,
            // which also keeps the ratios below from dividing by zero.
            if (old.Width == 0d && old.Height == 0d)
            {
                FitFirstPanel();
                return;
            }

            // Example: growing from 800x600 to 1200x600 gives ratioW 1.5 and ratioH 1, so an
            // element at X 100 with width 200 moves to X 150 with width 300.
            double ratioW = newSize.Width / old.Width; //canvas大小的改变
            double ratioH = newSize.Height / old.Height; //canvas大小的改变

            // When the first child is a Panel, only it is refitted and no element is scaled.
            if (FitFirstPanel())
                return;

            foreach (var obj in WPFHelper.GetChildObjects<LayoutElement>(this.LayoutPanel))
            {
                if (obj is ILayoutElement)
                {
                    ContentControl copy = obj as ContentControl;
                    Rect rect = WPFHelper.GetRect(copy);
                    rect.X *= ratioW;
                    rect.Y *= ratioH;
                    double width = copy.Width * ratioW;
                    double height = copy.Height * ratioH;
                    copy.Width = width;
                    copy.Height = height;
                    Canvas.SetLeft(copy, rect.X);
                    Canvas.SetTop(copy, rect.Y);
                }
            }
        }
        /// <summary>
        /// Stretches the panel's first child to the panel's actual size when that child is a Panel,
        /// and returns whether it did.
        /// </summary>
        private bool FitFirstPanel()
        {
            UIElementCollection children = this.LayoutPanel.Children;
            if (children != null && children.Count > 0)
            {
                Panel first = children[0] as Panel;
                if (first != null)
                {
                    first.Width = this.LayoutPanel.ActualWidth;
                    first.Height = this.LayoutPanel.ActualHeight;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Compares the candidate rectangle innerRect1 with one sibling, innerRect2. Horizontal
        /// edges are checked only when the two overlap horizontally within 10 pixels, and vertical
        /// edges only when they overlap vertically within 10 pixels. Each candidate distance must
        /// not exceed the matching edge of outrect. Top and Left snaps are written into outrect,
        /// while Bottom and Right snaps are returned. With first set, facing edges are tried before
        /// aligned ones.
        /// </summary>
        Point Collision(ref Rect outrect, Rect innerRect1, Rect innerRect2, bool first, ResizeEdges hit)
        {
            Point result = new Point();
            if (innerRect1.Right >= innerRect2.Left - 10 &&
               innerRect1.Left <= innerRect2.Right + 10)
            {
                if ((hit & ResizeEdges.Top) == ResizeEdges.Top)
                {
                    if (Math.Abs(innerRect1.Top - innerRect2.Bottom) <= Math.Abs(outrect.Top) & first)
                    {
                        outrect.Y = innerRect1.Top - innerRect2.Bottom;
                    }
                    else if (Math.Abs(innerRect1.Top - innerRect2.Top) <= Math.Abs(outrect.Top))
                    {
                        outrect.Y = innerRect1.Top - innerRect2.Top;
                    }
                }
                if ((hit & ResizeEdges.Bottom) == ResizeEdges.Bottom)
                {
                    // Example: bottom at y 295 above a sibling whose top is 300 gives |295 - 300|
                    // = 5, which is within the initial outrect bottom of 11, so result.Y = 5
                    // pushes the bottom down to meet the sibling.
                    if (Math.Abs(innerRect1.Bottom - innerRect2.Top) <= Math.Abs(outrect.Bottom) & first)
                    {
                        result.Y = innerRect2.Top - innerRect1.Bottom;
                    }
                    else if (Math.Abs(innerRect1.Bottom - innerRect2.Bottom) <= Math.Abs(outrect.Bottom))
                    {
                        result.Y = innerRect2.Bottom - innerRect1.Bottom;
                    }
                }
            }
            if (innerRect1.Bottom >= innerRect2.Top - 10 &&
                innerRect1.Top <= innerRect2.Bottom + 10)
            {
                if ((hit & ResizeEdges.Right) == ResizeEdges.Right)
                {
                    if (Math.Abs(innerRect1.Right - innerRect2.Left) <= Math.Abs(outrect.Right) & first)
                    {
                        result.X = innerRect2.Left - innerRect1.Right;
                    }
                    else if (Math.Abs(innerRect1.Right - innerRect2.Right) <= Math.Abs(outrect.Right))
                    {
                        result.X = innerRect2.Right - innerRect1.Right;
                    }
                }
                if ((hit & ResizeEdges.Left) == ResizeEdges.Left)
                {
                    if (Math.Abs(innerRect1.Left - innerRect2.Right) <= Math.Abs(outrect.Left) & first)
                    {
                        outrect.X = innerRect1.Left - innerRect2.Right;
                    }
                    else if (Math.Abs(innerRect1.Left - innerRect2.Left) <= Math.Abs(outrect.Left))
                    {
                        outrect.X = innerRect1.Left - innerRect2.Left;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Moves the dragged edges to the pointer while moveRight and moveBottom keep the original
        /// right and bottom fixed, then snaps the result to siblings and clamps it.
        /// </summary>
        Rect NewRect(LayoutPanel panel, ILayoutElement element, ResizeEdges hit)
        {
            Point point = Mouse.GetPosition(panel);
            Rect rect = WPFHelper.GetRect(element as UIElement);

            int moveRight = (int)(rect.X + rect.Width);
            int moveBottom = (int)(rect.Y + rect.Height);
            if ((hit & ResizeEdges.Left) == ResizeEdges.Left)
            {
                // Example: X 100 and width 200 (right 300) with the pointer at x 80 give width 100
                // - 80 + 200 = 220 and X 300 - 220 = 80. Width and X are floored at 0.
                rect.Width = rect.X - point.X + rect.Width > 0 ? rect.X - point.X + rect.Width : 0;
                rect.X = moveRight - rect.Width > 0 ? moveRight - rect.Width : 0;

            }
            if ((hit & ResizeEdges.Right) == ResizeEdges.Right)
            {
                rect.Width = point.X - rect.Left > 0 ? point.X - rect.Left : 0;
            }
            if ((hit & ResizeEdges.Top) == ResizeEdges.Top)
            {
                rect.Height = (rect.Height - point.Y + rect.Top) > 0 ? (rect.Height - point.Y + rect.Top) : 0;
                rect.Y = moveBottom - rect.Height > 0 ? moveBottom - rect.Height : 0;
            }
            if ((hit & ResizeEdges.Bottom) == ResizeEdges.Bottom)
            {
                rect.Height = point.Y - rect.Top > 0 ? point.Y - rect.Top : 0;
            }


            // Starting X and Y at 11 lets Collision lower them only for snaps within 11 pixels. A
            // value still at 11 means no snap and is reset to 0 below.
            Rect runrect = new Rect();
            runrect.X = 11;
            runrect.Y = 11;
            runrect.Height = 0;
            runrect.Width = 0;
            Point offset = new Point();
            foreach (var obj in panel.Children)
            {
                if (!obj.Equals(element))
                {
                    Rect out1 = WPFHelper.GetRect(obj as UIElement);
                    Point snap = Collision(ref runrect, rect, out1, true, hit);
                    // Across siblings, keeps the smallest nonzero Right and Bottom snap.
                    if (snap.X != 0 && (offset.X == 0 || Math.Abs(snap.X) < Math.Abs(offset.X)))
                        offset.X = snap.X;
                    if (snap.Y != 0 && (offset.Y == 0 || Math.Abs(snap.Y) < Math.Abs(offset.Y)))
                        offset.Y = snap.Y;
                }

            }
            if (runrect.X == 11)
                runrect.X = 0;
            if (runrect.Width == 11)
                runrect.Width = 0;
            if (runrect.Y == 11)
                runrect.Y = 0;
            if (runrect.Height == 11)
                runrect.Height = 0;
            // Example: a candidate left at 105 beside a sibling ending at 100 gives runrect.X 5,
            // so the width grows by 5 and X = moveRight - width puts the left edge at 100. The
            // width is capped by MaxSize when nonzero and by 1900, then raised to at least
            // MinSize.
            if ((hit & ResizeEdges.Left) == ResizeEdges.Left)
            {
                int width = (int)(rect.Width + offset.X + runrect.X);
                if (element.MaxSize.Width != 0)
                    width = Math.Min(width, (int)element.MaxSize.Width);
                width = Math.Min(width, 1900);
                width = Math.Max(width, (int)element.MinSize.Width);
                rect.X = moveRight - width;
                rect.Width = width;
            }
            else
                rect.Width += offset.X + runrect.X;

            // Mirrors the left-edge case vertically, with the fixed bottom, MaxSize.Height when
            // nonzero, a cap of 1000 and MinSize.Height.
            if ((hit & ResizeEdges.Top) == ResizeEdges.Top)
            {
                int height = (int)(rect.Height + offset.Y + runrect.Y);
                if (element.MaxSize.Height != 0)
                    height = Math.Min(height, (int)element.MaxSize.Height);
                height = Math.Min(height, 1000);
                height = Math.Max(height, (int)element.MinSize.Height);
                rect.Y = moveBottom - height;
                rect.Height = height;
            }
            else
                rect.Height += offset.Y + runrect.Y;

            return rect;
        }

        /// <summary>
        /// Body and None leave new1 empty and are rejected by the size check. Other regions are
        /// applied only when the new size is strictly larger than MinSize in both dimensions and,
        /// if both MaxSize values are positive, within them; otherwise the element keeps its bounds
        /// for this move.
        /// </summary>
        void Resize(LayoutPanel panel, ILayoutElement element, HitType hit)
        {
            Rect new1 = new Rect();
            Control control = element as Control;
            switch (hit)
            {
                case HitType.UL:
                    new1 = NewRect(panel, element, (ResizeEdges.Top | ResizeEdges.Left));
                    break;
                case HitType.LR:
                    new1 = NewRect(panel, element, (ResizeEdges.Bottom | ResizeEdges.Right));
                    break;
                case HitType.UR:
                    new1 = NewRect(panel, element, (ResizeEdges.Top | ResizeEdges.Right));
                    break;
                case HitType.LL:
                    new1 = NewRect(panel, element, (ResizeEdges.Bottom | ResizeEdges.Left));
                    break;
                case HitType.T:
                    new1 = NewRect(panel, element, ResizeEdges.Top);
                    break;
                case HitType.B:
                    new1 = NewRect(panel, element, ResizeEdges.Bottom);
                    break;
                case HitType.L:
                    new1 = NewRect(panel, element, ResizeEdges.Left);
                    break;
                case HitType.R:
                    new1 = NewRect(panel, element, ResizeEdges.Right);
                    break;

            }
            if (new1.Width > 0 && new1.Height > 0)
            {
                if (element.MinSize.Width < new1.Width && element.MinSize.Height < new1.Height)
                {
                    if (element.MaxSize.Width > 0 && element.MaxSize.Height > 0)
                    {
                        if (element.MaxSize.Width < new1.Width || element.MaxSize.Height < new1.Height)
                        {
                            return;
                        }
                    }

                    Canvas.SetLeft((UIElement)element, new1.X);
                    Canvas.SetTop((UIElement)element, new1.Y);
                    control.Width = new1.Width;
                    control.Height = new1.Height;
                }
            }
            
        }
    }
}
