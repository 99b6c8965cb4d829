/*
 * Swallows Enter and turns Left and Right into horizontal scrolls of one viewport width, using a
 * PreviewKeyDown handler attached when the template is applied so it runs before the grid's own
 * key handling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.CustomControls
{
    public class QuoteDataGrid : SettingDataGrid
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.PreviewKeyDown += QuoteDataGrid_PreviewKeyDown;


        }

        void QuoteDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking Enter handled at the preview stage stops the DataGrid's own Enter
                // handling, such as moving to the next row.
                e.Handled = true;
            }
            else if (e.Key == Key.Left)
            {
                //2018.11.13-添加数据格Left和Right转动滚动条的事件
                ScrollViewer viewer = this.GetScrollViewer();
                if (viewer != null)
                {
                    var viewWidth = viewer.ViewportWidth;
                    var offset = viewer.ContentHorizontalOffset;
                    // Pages left and clamps at zero: with a viewport of 300 and an offset of 200,
                    // 200 minus 300 is negative, so the grid scrolls to 0.
                    if (offset - viewWidth > 0)
                    {
                        viewer.ScrollToHorizontalOffset(offset - viewWidth);
                    }
                    else
                    {
                        viewer.ScrollToHorizontalOffset(0);
                    }
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Right)
            {
                ScrollViewer viewer = this.GetScrollViewer();
                if (viewer != null)
                {
                    var extendWidth = viewer.ExtentWidth;
                    var viewWidth = viewer.ViewportWidth;
                    var offset = viewer.ContentHorizontalOffset;
                    // Pages right and clamps so the viewport ends at the extent: with an extent of
                    // 1000, a viewport of 300 and an offset of 800, the sum is 1100, so it scrolls
                    // to 700 instead. Arrow keys stay unhandled when no ScrollViewer is found.
                    if (offset + viewWidth < extendWidth)
                    {
                        viewer.ScrollToHorizontalOffset(offset + viewWidth);
                    }
                    else
                    {
                        viewer.ScrollToHorizontalOffset(extendWidth - viewWidth);
                    }
                    e.Handled = true;
                }
            }
        }
    }
}
