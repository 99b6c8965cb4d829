/*
 * Popup that, each time it opens, picks which of two Path shapes in its content to show and shifts
 * that shape horizontally against its placement target. The choice depends on the Placement and on
 * how much of the primary screen lies right of and below the target's top-left corner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Linq;
using HSUCF.WPF.Controls;

namespace PELVORIO.Controls.Controls
{
    public class UfcPopup : Popup
    {
        public UfcPopup()
        {
            DefaultStyleKey = typeof(UfcPopup);
            this.Opened += UfcPopup_Opened;
        }
        void UfcPopup_Opened(object sender, EventArgs e)
        {
            UfcPopup popup = sender as UfcPopup;

               // The first two Path elements found are taken as up and down. Fewer than two makes
               // the indexing throw.
               var paths= TreeHelper.FindChildren<System.Windows.Shapes.Path>(popup, false).ToList();
               Path down = paths[1];
               Path up=paths[0];
            Point point = popup.PlacementTarget.PointToScreen(new Point(0, 0));

            double xoffset = SystemParameters.PrimaryScreenWidth;
            double yoffset = SystemParameters.PrimaryScreenHeight;
            // These are distances from the target's top-left corner to the primary screen's right
            // and bottom edges. For example, a 1920x1080 screen with the target at (1800, 900)
            // gives x 120 and y 180.
            double x = xoffset - point.X;
            double y = yoffset - point.Y;

            Path shape;
            if (popup.Placement.Equals(PlacementMode.Bottom))
            {
                // Checks for room below the target. With y 180, target height 30 and popup height
                // 200, 180 - 30 - 200 is negative, so down is shown.
                if (y - popup.PlacementTarget.RenderSize.Height - popup.Height > 0)
                {
                    down.Visibility = Visibility.Hidden;
                    up.Visibility = Visibility.Visible;
                    shape = up;
                }
                else
                {
                    up.Visibility = Visibility.Hidden;
                    down.Visibility = Visibility.Visible;
                    shape = down;
                }
            }
            else
            {
              
                if (point.Y > popup.Height)
                {
                    up.Visibility = Visibility.Hidden;
                    down.Visibility = Visibility.Visible;
                    shape = down;
                }
                else
                {
                    down.Visibility = Visibility.Hidden;
                    up.Visibility = Visibility.Visible;
                    shape = up;
                }
            }


            double w = shape.Width;
            // Near the right edge, with popup width 300, shape width 20, x 120 and target width
            // 40, Left = 300 - 10 - (120 - 20) = 190. Otherwise the shape is centred on the target
            // width: (40 - 20) / 2 = 10. SetLeft takes effect only inside a Canvas.
            if (x < popup.Width)
            {
                Canvas.SetLeft(shape, popup.Width - w / 2 - (x - (popup.PlacementTarget.RenderSize.Width) / 2));
            }
            else
            {
                Canvas.SetLeft(shape, (popup.PlacementTarget.RenderSize.Width - w) / 2);
            }
        }
        public UIElement InnerContent
        {
            get { return (UIElement)GetValue(InnerContentProperty); }
            set { SetValue(InnerContentProperty, value); }
        }

        public static readonly DependencyProperty InnerContentProperty =
            DependencyProperty.Register("InnerContent", typeof(UIElement), typeof(UfcPopup), new PropertyMetadata(null));
    }
}
