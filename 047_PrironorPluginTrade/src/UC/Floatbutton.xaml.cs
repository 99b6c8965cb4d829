/*
 * Makes a button that the user can drag inside its parent element and that then snaps to the
 * nearest corner or edge. The button is placed only through its Margin, with Left and Top as
 * offsets from the parent's top-left. A left press on the inner grid starts a drag. Handlers
 * attached to the parent on load move the margin with the pointer and, on release, end the drag
 * and call AutoPilot, which picks the docked spot and animates to it. btn_Click compares the press
 * point with the point AutoPilot last used, so a press that ended in a drag is marked handled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// FloatButton.xaml 的交互逻辑
    /// </summary>
    public partial class FloatButton :Button
    {
        /// <summary>
        /// 是否正在拖拽
        /// </summary>
        bool isDraging = false;


        /// <summary>
        /// prosition 相对于parent的位置
        /// </summary>
        Point position;
        /// <summary>
        /// Pointer position at the moment of the press; it stays unchanged during the drag so
        /// btn_Click can tell whether the pointer moved.
        /// </summary>
        Point position2;
        /// <summary>
        /// Point AutoPilot last worked from; after a drag this is the release point.
        /// </summary>
        Point currentPoint;

        /// <summary>
        /// 距边缘的间距阈值，小于这个阈值就认为靠边了
        /// </summary>
        double OtherSideThreshold;


        /// <summary>
        /// 靠边时距左右边缘的间距
        /// </summary>
        double OwnerSideThreshold;


        /// <summary>
        /// 靠边时距上下边缘的间距
        /// </summary>
        double TopButtonThreshold;
        

        /// <summary>
        /// floatbutton构造函数
        /// </summary>
        public FloatButton()
        {
            OtherSideThreshold = 200;
            OwnerSideThreshold = 15;
            TopButtonThreshold = 6;
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the button is loaded and has its size. It places the button at the parent's
        /// top-right corner and hooks the parent's mouse events, which keep firing while the
        /// pointer is outside the button.
        /// </summary>
        private void btn_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement parent = this.Parent as FrameworkElement;
            if (this.Parent != null)
            {
                double left = parent.ActualWidth - this.ActualWidth - OwnerSideThreshold;
                double top = TopButtonThreshold;
                this.Margin = new Thickness(left, top, 0, 0);

                parent.PreviewMouseMove += delegate(object s, MouseEventArgs ee)
                {
                    if (isDraging)
                    {
                        Point pp = ee.GetPosition(parent);
                        // Shifts the margin by how far the pointer moved since the last event. For
                        // example, Margin.Left 100 with the pointer going from X 120 to 130 gives
                        // 110. Position is then reset so the next event measures only new
                        // movement.
                        double left1 = this.Margin.Left + pp.X - this.position.X;
                        double top1 = this.Margin.Top + pp.Y - this.position.Y;
                        this.Margin = new Thickness(left1, top1, 0, 0);
                        this.position = ee.GetPosition(parent);
                    }
                };

                parent.PreviewMouseUp += delegate(object s, MouseButtonEventArgs ee)
                {
                    if (isDraging)
                    {
                        isDraging = false;
                        var p = ee.GetPosition(parent);
                        // The release point lets AutoPilot add any movement made after the last
                        // move event.
                        AutoPilot(p.X,p.Y);

                    }
                };
            }
        }

        /// <summary>
        /// 自动调整位置
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void AutoPilot(double x=-1,double y=-1)
        {
            FrameworkElement parent = this.Parent as FrameworkElement;
            if (parent == null)
            {
                return; 
            }

            Point curPos;
            // When called with no arguments, both points equal the current margin, so the delta
            // below is zero and only the snapping applies.
            if (x < 0 && y < 0)
            {
                curPos = new Point(this.Margin.Left, this.Margin.Top);
                position = curPos;
            }
            else
            {
                curPos = new Point(x, y);
            }
            currentPoint = curPos;


            // Applies the remaining pointer delta to get the spot the button would end at; right
            // and bottom are then the gaps to the parent's far edges.
            double left = this.Margin.Left + curPos.X - position.X;
            double top = this.Margin.Top + curPos.Y - position.Y;

            double right = parent.ActualWidth - left- this.ActualWidth;
            double bottom = parent.ActualHeight - top- this.ActualHeight;
            
            // Being within 200 of two edges snaps the button into that corner, and being within
            // 200 of one edge snaps it to that edge while keeping the other coordinate; otherwise
            // the computed spot stays. For example, with an 800x600 parent, a 50x50 button, left
            // 100 and top 300, right is 650 and bottom is 250, so only the left edge is close and
            // the margin becomes left 15, top 300.
            if(left<OtherSideThreshold&&top<OtherSideThreshold)
            {
                left = OwnerSideThreshold;
                top = TopButtonThreshold;
            }
            else if (left < OtherSideThreshold && bottom < OtherSideThreshold)
            {
                left = OwnerSideThreshold;
                top = parent.ActualHeight - this.ActualHeight - TopButtonThreshold;
            }
            else if (right < OtherSideThreshold && top < OtherSideThreshold)
            {
                left = parent.ActualWidth - this.ActualWidth - OwnerSideThreshold;
                top = TopButtonThreshold;
            }
            else if (right < OtherSideThreshold && bottom < OtherSideThreshold)
            {
                left = parent.ActualWidth - this.ActualWidth - OwnerSideThreshold;
                top = parent.ActualHeight - this.ActualHeight - TopButtonThreshold;
            }
            else if (left < OtherSideThreshold && top > OtherSideThreshold && bottom > OtherSideThreshold)
            {
                left = OwnerSideThreshold;
                top = this.Margin.Top;
            }
            else if (right < OtherSideThreshold && top > OtherSideThreshold && bottom > OtherSideThreshold)
            {
                left = parent.ActualWidth - this.ActualWidth - OwnerSideThreshold;
                top = this.Margin.Top;
            }
            else if (top < OtherSideThreshold && left > OtherSideThreshold && right > OtherSideThreshold)
            {
                left = this.Margin.Left;
                top = TopButtonThreshold;
            }
            else if (bottom < OtherSideThreshold && left > OtherSideThreshold && right > OtherSideThreshold)
            {
                left = this.Margin.Left;
                top = parent.ActualHeight - this.ActualHeight - TopButtonThreshold;
            }

            ThicknessAnimation animation = new ThicknessAnimation();
            animation.From = this.Margin;
            animation.To = new Thickness(left,top,0,0);
            
            animation.Duration = TimeSpan.FromMilliseconds(200);

            Storyboard strbd = new Storyboard();
            // With Stop, the animation releases Margin when it ends, so the value set after Begin
            // is what remains and the animation only shows the move.
            strbd.FillBehavior = FillBehavior.Stop;
            strbd.Children.Add(animation);

            // The name btn is resolved in the name scope of this control, which is passed to
            // Begin.
            Storyboard.SetTargetName(animation, "btn");
            Storyboard.SetTargetProperty(animation, new PropertyPath("Margin", FrameworkElement.MarginProperty));

            strbd.Begin(this);
            this.Margin = new Thickness(left,top,0,0);

        }

        /// <summary>
        /// 重定位
        /// </summary>
        public void Reloacate()
        {
            // Puts the button back at the parent's top-right corner, as on load, without
            // animation.
            FrameworkElement pr = this.Parent as FrameworkElement;
            if (this.Parent != null)
            {
                double left = pr.ActualWidth - this.ActualWidth - OwnerSideThreshold;
                double top = TopButtonThreshold;
                this.Margin = new Thickness(left, top, 0, 0);
            }
        }

        /// <summary>
        /// Starts a drag; coordinates are taken relative to the parent so they match those read in
        /// the parent's move handler.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.Parent != null)
            {
                if (this.Parent is FrameworkElement)
                {
                    FrameworkElement frameworkElement = this.Parent as FrameworkElement;
                    isDraging = true;
                    position = e.GetPosition(frameworkElement);
                    position2 = position;
                }
            }
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // Unequal points mean the pointer moved between press and release, so the click is
            // marked handled and handlers later in the route that skip handled events do not treat
            // it as a press.
            if (!currentPoint.Equals(position2))
            {
                e.Handled = true;
            }
        }
    }
}
