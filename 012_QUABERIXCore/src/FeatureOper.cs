/*
 * Static WPF helpers. GetImageSource snapshots an element into a bitmap and can crop it,
 * DispatcherLimiter chooses between a queued and a blocking dispatcher call, BackgroundOnceOper
 * runs an action once on a new background thread after an optional wait, and GetCanvasPoint reads
 * an element's Canvas position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace QUABERIX.Core
{
    public static class FeatureOper
    {
        /// <summary>
        /// 获取画面的实际图片
        /// </summary>
        /// <param name="element"></param>
        /// <param name="imgRect"></param>
        /// <returns></returns>
        public static ImageSource GetImageSource(FrameworkElement element, Rect? imgRect = null)
        {
            if (element == null) return null;
            try
            {
                // Math.Round uses banker's rounding here, so a width of 10.5 becomes 10 and 11.5
                // becomes 12; the string round trip only turns the rounded double into an int.
                int actW = int.Parse(Math.Round(element.ActualWidth).ToString());
                int actH = int.Parse(Math.Round(element.ActualHeight).ToString());
                //呈现为图片
                DrawingVisual drawingVisual = new DrawingVisual();
                using (DrawingContext ctx = drawingVisual.RenderOpen())
                {
                    Rect rect = new Rect(new System.Windows.Size(element.ActualWidth, element.ActualHeight));
                    // Drawing through a VisualBrush into a fresh DrawingVisual places the
                    // element's content at the rectangle's origin, and Stretch.None keeps it
                    // unscaled.
                    VisualBrush vb = new VisualBrush(element)
                    {
                        Stretch = Stretch.None,
                    };
                    ctx.DrawRectangle(vb, null, rect);
                    ctx.Close();
                }

                // At 96 DPI one bitmap pixel equals one device-independent unit, so the pixel size
                // equals the rounded ActualWidth and ActualHeight.
                RenderTargetBitmap bitmap = new RenderTargetBitmap(actW, actH, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(drawingVisual);

                if (imgRect != null)
                {
                    //生成矩形图片
                    int actW2 = int.Parse(Math.Round(imgRect.Value.Width).ToString());
                    int actH2 = int.Parse(Math.Round(imgRect.Value.Height).ToString());

                    int x = int.Parse(Math.Round(imgRect.Value.X).ToString());
                    int y = int.Parse(Math.Round(imgRect.Value.Y).ToString());

                    // The crop rectangle is in bitmap pixels, with each coordinate rounded the
                    // same way as the size.
                    return new CroppedBitmap(bitmap, new Int32Rect(x, y, actW2, actH2));
                }
                return bitmap;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 调度器限流器
        /// </summary>
        /// <param name="dispatcher"></param>
        /// <param name="exec"></param>
        /// <param name="isAsyn"></param>
        public static void DispatcherLimiter(this Dispatcher dispatcher, Action exec, bool isAsyn = true)
        {
            // True queues exec and returns at once; false blocks the caller until exec has run on
            // the dispatcher thread.
            if (isAsyn)
            {
                dispatcher.BeginInvoke(exec);
                return;
            }
            dispatcher.Invoke(exec);
        }

        /// <summary>
        /// 线程中执行单次操作
        /// </summary>
        /// <param name="action"></param>
        /// <param name="sleepTime"></param>
        /// <param name="dispatcher"></param>
        public static void BackgroundOnceOper(this Action action, TimeSpan? sleepTime = null, Dispatcher dispatcher = null)
        {
            // IsBackground lets the process exit while this thread is still sleeping. With no
            // dispatcher the action runs on this new thread; otherwise it is only posted, and the
            // thread then ends.
            new System.Threading.Thread(() =>
            {
                if(sleepTime!=null)System.Threading.Thread.Sleep(sleepTime.Value);
                if (dispatcher == null) 
                {
                    action();
                    return;
                } 
                dispatcher.BeginInvoke(action);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 获取画布上的坐标点
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static Point GetCanvasPoint(this FrameworkElement element)
        {
            var left = Canvas.GetLeft(element);
            var top = Canvas.GetTop(element);
            // Canvas.Left and Canvas.Top are NaN when unset, and if either one is unset the result
            // is (0,0) rather than a partial point.
            if (!double.IsNaN(left) && !double.IsNaN(top))
            {
                return new Point(left, top);
            }
            return new Point();
        }
    }
}
