/*
 * Implements keyboard navigation for the comparison grid, where rows scroll through a window whose
 * top offset, size and item count live in ViewManager, while the grid's SelectedIndex is a
 * position inside that window. OnDataGridKeyDown moves the selection or the window for Up, Down,
 * PageUp and PageDown, wrapping around at either end, and then reloads data. While a key
 * auto-repeats, it only calls UpdateProductDetailAsync and sets _isKeyRepeating. OnDataGridKeyUp
 * then clears that flag and runs the full RefreshDataAndQuoteAsync, so both handlers must be
 * attached for a repeat run to end with a complete refresh.
 */
using System;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    [TemplatePart(Name = "PART_evnoRioGrid", Type = typeof(EvnoRioGrid))]
    public partial class QuaberixQuoteAHComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// A selection move inside the visible window returns early without reloading; only a
        /// change of ViewManager.Value falls through to the refresh at the end of each arrow case.
        /// </summary>
        private async void OnDataGridKeyDown(object sender, KeyEventArgs arg)
        {
            // Left and Right are marked handled so the grid does no horizontal movement of its
            // own.
            if (arg.Key == Key.Left || arg.Key == Key.Right)
            {
                arg.Handled = true;
            }

            switch (arg.Key)
            {
                case Key.Up:
                    {
                        // When every item fits in the viewport, Up from the first row wraps to the
                        // last item; for example, 8 items in a 20-row viewport selects index 7,
                        // and since the window does not move, no reload is started.
                        if (ViewManager.TotalCount <= ViewManager.ViewportSize && evnoRioGrid.SelectedIndex == 0)
                        {
                            ViewManager.Value = 0;
                            evnoRioGrid.SelectedIndex = ViewManager.TotalCount - 1;
                            arg.Handled = true;
                            return;
                        }

                        // At the first row of the first page, Up wraps to the bottom: the window
                        // scrolls to Maximum and the last visible row is selected.
                        if (evnoRioGrid.SelectedIndex == 0 && ViewManager.Value == 0)
                        {
                            ViewManager.Value = ViewManager.Maximum;
                            evnoRioGrid.SelectedIndex = ViewManager.ViewportSize - 1;
                            arg.Handled = true;
                        }
                        else
                        {
                            if (evnoRioGrid.SelectedIndex > 0)
                            {
                                evnoRioGrid.SelectedIndex--;
                                arg.Handled = true;
                                return;
                            }
                            else
                            {
                                // The selection is at the top of a scrolled window, so the window
                                // moves up one row while the selection stays at index 0; Math.Max
                                // keeps Value from going negative.
                                this.ViewManager.Value = Math.Max(0, this.ViewManager.Value - 1);
                                arg.Handled = true;
                            }
                        }

                        arg.Handled = true;
                        // During key repeat the refresh is deferred to UpdateProductDetailAsync.
                        // OnDataGridKeyUp finishes navigation once the key is released.
                        if (arg.IsRepeat)
                        {
                            _isKeyRepeating = true;
                            await UpdateProductDetailAsync();
                        }
                        else
                        {
                            await RefreshDataAndQuoteAsync();
                        }
                        break;
                    }
                case Key.Down:
                    {
                        // Mirror of the Up wrap for lists that fit entirely in the viewport.
                        if (ViewManager.TotalCount <= ViewManager.ViewportSize && evnoRioGrid.SelectedIndex == ViewManager.TotalCount - 1)
                        {
                            ViewManager.Value = 0;
                            evnoRioGrid.SelectedIndex = 0;
                            arg.Handled = true;
                            return;
                        }

                        // The window already shows the last item when Value + ViewportSize exceeds
                        // TotalCount - 1; for example, 50 items, a viewport of 20 and Value 30
                        // give 50 > 49, so Down from the bottom row wraps to the first item.
                        if (evnoRioGrid.SelectedIndex == this.ViewManager.ViewportSize - 1 && this.ViewManager.Value + this.ViewManager.ViewportSize > this.ViewManager.TotalCount - 1)
                        {
                            ViewManager.Value = 0;
                            evnoRioGrid.SelectedIndex = 0;
                        }
                        else
                        {
                            if (evnoRioGrid.SelectedIndex < this.ViewManager.ViewportSize - 1)
                            {
                                evnoRioGrid.SelectedIndex++;
                                arg.Handled = true;
                                return;
                            }
                            else
                            {
                                // Same end-of-list test as above; the window cannot scroll
                                // further, so the key is consumed with no change.
                                if (ViewManager.Value + ViewManager.ViewportSize > ViewManager.TotalCount - 1)
                                {
                                    arg.Handled = true;
                                    return;
                                }
                                // Scroll down one row, keeping the selection on the bottom row of
                                // the window.
                                this.ViewManager.Value = this.ViewManager.Value + 1;
                                arg.Handled = true;
                            }
                        }

                        arg.Handled = true;

                        if (arg.IsRepeat)
                        {
                            _isKeyRepeating = true;
                            await UpdateProductDetailAsync();
                        }
                        else
                        {
                            await RefreshDataAndQuoteAsync();
                        }

                        break;
                    }
                case Key.PageUp:
                    {
                        // PageUp on the first page wraps to the last page and selects its first
                        // row.
                        if (ViewManager.Value <= 0)
                        {
                            ViewManager.Value = Math.Max(0, this.ViewManager.Maximum);
                            evnoRioGrid.SelectedIndex = 0;
                            arg.Handled = true;
                        }
                        else
                        {
                            this.ViewManager.Value = Math.Max(0, this.ViewManager.Value - this.ViewManager.ViewportSize);
                            arg.Handled = true;
                            // A repeat only refreshes details and skips RedrawGridItems; the
                            // redraw happens when the key is released.
                            if (arg.IsRepeat)
                            {
                                _isKeyRepeating = true;
                                await UpdateProductDetailAsync();
                                break;
                            }
                        }
                        await RefreshDataAndQuoteAsync();
                        RedrawGridItems();
                        break;
                    }
                case Key.PageDown:
                    {
                        // PageDown while the last item is already visible wraps to the top.
                        if (this.ViewManager.Value + this.ViewManager.ViewportSize > this.ViewManager.TotalCount - 1)
                        {
                            this.ViewManager.Value = 0;
                            evnoRioGrid.SelectedIndex = 0;
                            arg.Handled = true;
                        }
                        else
                        {
                            // Clamped to Maximum so the last page is never overshot; for example,
                            // Maximum 30, Value 20 and a viewport of 20 give 30 rather than 40.
                            this.ViewManager.Value = Math.Min(this.ViewManager.Maximum, this.ViewManager.Value + this.ViewManager.ViewportSize);
                            arg.Handled = true;
                        }

                        if (arg.IsRepeat)
                        {
                            _isKeyRepeating = true;
                            await UpdateProductDetailAsync();
                        }
                        else
                        {
                            await RefreshDataAndQuoteAsync();
                            RedrawGridItems();
                        }

                        break;
                    }
            }
        }

        public async void OnDataGridKeyUp(object sender, KeyEventArgs e)
        {
            // Finishes a repeat run started in OnDataGridKeyDown; a single press already refreshed
            // in the down handler, and the flag keeps that case from reloading twice.
            if (this.IsUpDown(e.Key))
            {
                if (this._isKeyRepeating)
                {
                    this._isKeyRepeating = false;
                    await this.RefreshDataAndQuoteAsync();
                }
            }

            // Redraw runs on every key release, including keys the down handler ignores.
            this.RedrawGridItems();
        }
    }
}
