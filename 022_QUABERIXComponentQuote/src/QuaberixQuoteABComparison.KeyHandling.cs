/*
 * Drives keyboard and mouse-wheel navigation for a data grid whose rows are a movable window over
 * a longer list. ViewManager.Value is the first row shown and ViewManager.ViewportSize the number
 * of rows shown, while dg.SelectedIndex is a position inside that window. Up, Down, PageUp and
 * PageDown either move the selection within the window or shift the window, wrapping from one end
 * of the list to the other. A shifted window gets a full quote reload through
 * ReplaceSelectedQuoteAsync, except during key auto-repeat, when the isCircle flag postpones that
 * reload until ClosingHandler sees the key released.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteABComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// Moving the selection inside the window returns without any reload; only branches that
        /// shift ViewManager.Value fall through to a refresh.
        /// </summary>
        private async void Keys(KeyEventArgs e)
        {
            // Marking Left and Right handled stops the grid's own handling of those keys.
            if (e.Key.Equals(Key.Left) || e.Key.Equals(Key.Right))
            {
                e.Handled = true;
                return;
            }

            if (e.Key.Equals(Key.Up))
            {
                // When the whole list fits in one window, Up on the first row wraps straight to
                // the last row, at index TotalCount - 1, with no reload.
                if(ViewManager.TotalCount <= ViewManager.ViewportSize
                    && dg.SelectedIndex == 0)
                {
                    ViewManager.Value = 0;
                    dg.SelectedIndex = ViewManager.TotalCount - 1;
                    e.Handled = true;
                    return;
                }
                // At the top of both the window and the list, the window jumps to Maximum and the
                // bottom visible row is selected, so Up wraps from the first record to the end.
                if(dg.SelectedIndex == 0 && ViewManager.Value == 0)
                {
                    ViewManager.Value = ViewManager.Maximum;
                    dg.SelectedIndex = ViewManager.ViewportSize - 1;
                }
                else if(dg.SelectedIndex > 0)
                {
                    dg.SelectedIndex--;
                    e.Handled = true;
                    return;
                }
                else
                {
                    // The selection is on the window's top row but earlier rows exist, so the
                    // window scrolls up by one and the selection stays on that top row.
                    ViewManager.Value = Math.Max(0, ViewManager.Value - 1);
                }
                e.Handled = true;
                // On auto-repeat the quote reload is skipped and only the lighter LoadViewportItemsAsync
                // refresh runs. isCircle marks that the full reload is still owed; ClosingHandler
                // does it when the key is released.
                if (e.IsRepeat)
                {
                    isCircle = true;
                    await LoadViewportItemsAsync();
                    return;
                }
                ReplaceSelectedQuoteAsync();
                return;
            }

            if (e.Key.Equals(Key.Down))
            {
                if (ViewManager.TotalCount <= ViewManager.ViewportSize
                    && dg.SelectedIndex == ViewManager.TotalCount - 1)
                {
                    ViewManager.Value = 0;
                    dg.SelectedIndex = 0;
                    e.Handled = true;
                    return;
                }
                // The window already shows the last row when Value + ViewportSize > TotalCount -
                // 1. With 100 rows, a window of 20 and Value 80, 100 > 99, so Down on the bottom
                // visible row wraps to the first record.
                if (dg.SelectedIndex == ViewManager.ViewportSize - 1
                    && ViewManager.Value + ViewManager.ViewportSize > ViewManager.TotalCount - 1)
                {
                    ViewManager.Value = 0;
                    dg.SelectedIndex = 0;
                }
                else if (dg.SelectedIndex < ViewManager.ViewportSize - 1)
                {
                    dg.SelectedIndex++;
                    e.Handled = true;
                    return;

                }
                else if (ViewManager.Value + ViewManager.ViewportSize > ViewManager.TotalCount - 1)
                {
                    e.Handled = true;
                    return;
                }
                else
                {
                    // The selection stays on the bottom visible row while the window advances one
                    // row.
                    ViewManager.Value = ViewManager.Value + 1;
                }
                e.Handled = true;
                if (e.IsRepeat)
                {
                    isCircle = true;
                    await LoadViewportItemsAsync();
                    return;
                }
                await ReplaceSelectedQuoteAsync();
                return;
            }

            if (e.Key.Equals(Key.PageUp))
            {
                // PageUp at the top of the list wraps to the last window and selects its first
                // row; this branch always does a full reload, even on auto-repeat.
                if (ViewManager.Value <= 0)
                {
                    ViewManager.Value = Math.Max(0, ViewManager.Maximum);
                    dg.SelectedIndex = 0;
                    e.Handled = true;
                }
                else
                {
                    ViewManager.Value = Math.Max(0, ViewManager.Value - ViewManager.ViewportSize);
                    e.Handled = true;
                    if (e.IsRepeat)
                    {
                        isCircle = true;
                        await LoadViewportItemsAsync();
                        return;
                    }
                }
                await ReplaceSelectedQuoteAsync();
                ReselectCurrentRow();
                return;
            }

            if (e.Key.Equals(Key.PageDown))
            {
                // Same end-of-list test as Down: if the last row is already visible, PageDown
                // wraps to the first window and first row.
                if (ViewManager.Value + ViewManager.ViewportSize > ViewManager.TotalCount - 1)
                {
                    ViewManager.Value = 0;
                    dg.SelectedIndex = 0;
                    e.Handled = true;
                }
                else
                {
                    // With 100 rows, a window of 20, Value 70 and Maximum 80, the new Value is
                    // Math.Min(80, 90) = 80, so the final page is not overshot.
                    ViewManager.Value = Math.Min(ViewManager.Maximum, ViewManager.Value + ViewManager.ViewportSize);
                    e.Handled = true;
                }
                // Unlike the other repeat branches, LoadViewportItemsAsync is not awaited here. The handler
                // returns before it finishes.
                if (e.IsRepeat)
                {
                    isCircle = true;
                    LoadViewportItemsAsync();
                }
                else
                {
                    await ReplaceSelectedQuoteAsync();
                    ReselectCurrentRow();
                }
                return;
            }
        }

        /// <summary>
        /// Key-release counterpart to Keys: it performs the quote reload that auto-repeat skipped,
        /// then restores the row selection in every case.
        /// </summary>
        private async void ClosingHandler(KeyEventArgs e)
        {
            if (IsNavigationKey(e.Key) && isCircle)
            {
                isCircle = false;
                await ReplaceSelectedQuoteAsync();
            }
            ReselectCurrentRow();
        }


        private async void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            // Negative Delta maps to paging down; a Delta of zero or more counts as paging up.
            var key = e.Delta < 0 ? Key.PageDown : Key.PageUp;
            if (key.Equals(Key.PageUp))
            {
                // Wheel paging repeats the PageUp and PageDown window arithmetic but leaves
                // dg.SelectedIndex unchanged, and it always does a full reload because wheel
                // events carry no auto-repeat flag.
                if (ViewManager.Value <= 0)
                {
                    ViewManager.Value = ViewManager.Maximum;
                }
                else
                {
                    ViewManager.Value = Math.Max(0, ViewManager.Value - ViewManager.ViewportSize);
                }
                e.Handled = true;
                await ReplaceSelectedQuoteAsync();
                return;
            }

            if (key.Equals(Key.PageDown))
            {
                if (ViewManager.Value + ViewManager.ViewportSize > ViewManager.TotalCount - 1)
                {
                    ViewManager.Value = 0;
                }
                else
                {
                    ViewManager.Value = Math.Min(ViewManager.Maximum, ViewManager.Value + ViewManager.ViewportSize);
                }
                e.Handled = true;
                await ReplaceSelectedQuoteAsync();
                ReselectCurrentRow();
                return;
            }
        }

    }

}
