/*
 * Handles keyboard, mouse-wheel and selection events on the quote grid, and exports its columns.
 * Paging and arrow keys move two cursors: ViewManager.Value is the offset of the first record on
 * screen, and QuoteGrid.SelectedIndex is the row within that screen. Each move then awaits
 * UpdateQuoteBoard, checks the shared updateCancellation token and only then calls
 * ChangeFirstRecordFill. While a key auto-repeats, only RefreshDuringRepeat runs and
 * isRepeatScrolling is set, so the matching KeyUp does the deferred full reload. The wheel path
 * keeps lastBoundaryScrollTime so that it pauses at the first and last screens before wrapping.
 */
namespace QUABERIX.Component.Quote
{
	using HSUCF.Log;
	using HSUCF.WPF.Core;
	using QUABERIX.Adapter.Information;
	using QUABERIX.Adapter.Quote;
	using QUABERIX.Common.Config;
	using QUABERIX.Common.Controls;
	using QUABERIX.Common.Keys;
	using QUABERIX.Common.Models;
	using QUABERIX.Component.Quote.Common;
	using QUABERIX.Component.Quote.Common.Model;
	using QUABERIX.Component.Quote.ViewModels;
	using QUABERIX.Core;
	using QUABERIX.Engine.QFormula;
	using QUABERIX.QuoteAdapter.QuoteCommon;
	using QUABERIX.Tool.QFormulaTool;
	using Microsoft.Win32;
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Threading;

	public partial class QuaberixQuoteBoard : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
	{
		/// <summary>
		/// Preview handler, so it runs before the DataGrid's own key handling; setting e.Handled
		/// stops the grid from also moving its selection or scrolling.
		/// </summary>
		private async void QuoteGrid_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Left/Right scroll sideways only when the grid is wider than its viewport; otherwise
			// they match no later branch and reach the grid unchanged.
			if(GridScrollViewer.ScrollableWidth > 0 && GridScrollViewer.HorizontalOffset >= 0 && this.GridScrollViewer.HorizontalOffset < this.GridScrollViewer.ExtentWidth)
			{
				if(e.Key == Key.Right)
				{
					//控制数据表格滚动效果与滚动条一致
					this.GridScrollViewer.ScrollToHorizontalOffset(GridScrollViewer.HorizontalOffset + 50);
					// Each Left/Right press moves 50 pixels, the same step the code uses for both
					// directions.
					e.Handled = true;
					return;
				}
				else if(e.Key == Key.Left)
				{
					this.GridScrollViewer.ScrollToHorizontalOffset(this.GridScrollViewer.HorizontalOffset - 50);
					e.Handled = true;
					return;
				}
			}
 
			if(e.Key == Key.Up)
			{
				//如果商品列表数量小于窗口大小,则在第0条的时候两个光标分别跳到最前和最后
				if(this.ViewManager.TotalCount <= this.ViewManager.ViewportSize && QuoteGrid.SelectedIndex == 0)
				{
					// Everything fits on one screen, so the offset stays 0 and only the row wraps;
					// e.g. TotalCount 6, viewport 10: row 0 goes to row 5.
					this.ViewManager.Value = 0;
					QuoteGrid.SelectedIndex = ViewManager.TotalCount - 1;
					e.Handled = true;
					return;
				}
				//如果在表格内选中的记录是第一条,而且偏移位置是0,那么跳转到最后一屏的最后一条
				if(this.QuoteGrid.SelectedIndex == 0 && this.ViewManager.Value == 0)
				{
					// Wraps from the very first record to the last screen, placing the selection
					// on its bottom row.
					this.ViewManager.Value = this.ViewManager.Maximum;
					this.QuoteGrid.SelectedIndex = this.ViewManager.ViewportSize - 1;
				}
				else
				{
					//如果选中的不是第一条,那么把选中往前挪一位
					if(this.QuoteGrid.SelectedIndex > 0)
					{
						// Moving within the screen leaves the offset unchanged, so no data reload
						// is needed and the method returns early.
						this.QuoteGrid.SelectedIndex--;
						e.Handled = true;
						return;
					}
					else
					{
						//否则把偏移位置向前挪动
						this.ViewManager.Value = Math.Max(0, this.ViewManager.Value - 1);
					}
				}
				e.Handled = true;
				
				// While Up is held, the full update is postponed to QuoteGrid_PreviewKeyUp, which
				// checks isRepeatScrolling.
				if (e.IsRepeat)
				{
					this.isRepeatScrolling = true;
					this.RefreshDuringRepeat();
					return;
				}
				await this.UpdateQuoteBoard();

				// If the shared token was cancelled during the await, ChangeFirstRecordFill is
				// skipped.
				if (this.updateCancellation.Token.IsCancellationRequested)
				{
					return;
				}
				this.ChangeFirstRecordFill();
			}
			else if(e.Key == Key.Down)
			{
				//如果商品列表数量小于窗口大小,则在末尾的时候两个光标分别跳到最前和最后
				if(this.ViewManager.TotalCount <= this.ViewManager.ViewportSize && this.QuoteGrid.SelectedIndex == ViewManager.TotalCount - 1)
				{
					this.ViewManager.Value = 0;
					this.QuoteGrid.SelectedIndex = 0;
					e.Handled = true;
					return;
				}
				//如果光标在表格内最后一行的位置,那么后面直接跳转到前面
				if(this.QuoteGrid.SelectedIndex == ViewManager.ViewportSize - 1 && this.ViewManager.Value + this.ViewManager.ViewportSize > this.ViewManager.TotalCount - 1)
				{
					this.ViewManager.Value = 0;
					this.QuoteGrid.SelectedIndex = 0;
				}
				else
				{
					//如果在表格内选中的记录不是当前一屏的最后一条,就执行选中的行向后推进,此时偏移位置不变
					if(this.QuoteGrid.SelectedIndex < this.ViewManager.ViewportSize - 1)
					{
						// Advancing the row inside the screen needs no reload, hence the early
						// return.
						this.QuoteGrid.SelectedIndex++;
						e.Handled = true;
						return;
					}
					else if(this.ViewManager.Value + this.ViewManager.ViewportSize > this.ViewManager.TotalCount - 1)
					{
						//如果表格内已经选中最后一条记录,并且偏移位置已经是最大的,直接返回
						e.Handled = true;
						// The grid already shows the final record selected, so the key is
						// swallowed without change.
						return;
					}
					else
					{
						//如果表格内选中最后一条,但偏移位置不是最大的,那么view位置往后移动一位
						this.ViewManager.Value = this.ViewManager.Value + 1;
					}
				}
				e.Handled = true;

				if (e.IsRepeat){
					this.isRepeatScrolling = true;
					this.RefreshDuringRepeat();
					return;
				}
				await this.UpdateQuoteBoard();
				if (this.updateCancellation.Token.IsCancellationRequested)
				{
					return;
				}
				this.ChangeFirstRecordFill();
			}
			else if(e.Key == Key.PageUp)
			{
				//如果已经处于最前,那么跳转到最后一屏
				if(this.ViewManager.Value <= 0){
					// Math.Max keeps the offset at 0 or above even when Maximum is below 0.
					this.ViewManager.Value = Math.Max(0, this.ViewManager.Maximum);
					this.QuoteGrid.SelectedIndex = 0;
					e.Handled = true;
				}else{
					// Steps back one screen, clamped at 0; e.g. Value 7 with viewport 10 becomes
					// 0. Only this branch defers to repeat handling; the wrap above always
					// reloads.
					this.ViewManager.Value = Math.Max(0, this.ViewManager.Value - this.ViewManager.ViewportSize);
					e.Handled = true;

					if(e.IsRepeat){
						this.isRepeatScrolling = true;
						this.RefreshDuringRepeat();
						return;
					}
				}

				await this.UpdateQuoteBoard();
				if (this.updateCancellation.Token.IsCancellationRequested)
				{
					return;
				}
				this.ChangeFirstRecordFill();
			}
			else if(e.Key == Key.PageDown)
			{
				//如果已经处于定位最后,那么再次操作则直接跳转到最前边
				if(this.ViewManager.Value + this.ViewManager.ViewportSize > this.ViewManager.TotalCount - 1)
				{
					this.ViewManager.Value = 0;
					this.QuoteGrid.SelectedIndex = 0;
					e.Handled = true;
				}
				else
				{
					// Clamped to Maximum; e.g. Value 10, viewport 10, Maximum 15 gives 15 rather
					// than 20.
					this.ViewManager.Value = Math.Min(this.ViewManager.Maximum, this.ViewManager.Value + this.ViewManager.ViewportSize);
					e.Handled = true;
				}

				if(e.IsRepeat){
					this.isRepeatScrolling = true;
					this.RefreshDuringRepeat();
					return;
				}
				await this.UpdateQuoteBoard();
				if (this.updateCancellation.Token.IsCancellationRequested)
				{
					return;
				}
				this.ChangeFirstRecordFill();
			}
			else if(e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.M)
			{
				this.HandleMarkShortcut();
				if(SelectedQuoteCode != null){
					// Records a behaviour entry carrying the selected product code and Mic, joined
					// by a string from EncodedStrings, only when a quote code is selected.
					QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(EncodedStrings.Get(68524), new KeyValuePair<string, object>(EncodedStrings.Get(68540), EncodedStrings.Get(68566)), new KeyValuePair<string, object>(EncodedStrings.Get(17700), SelectedQuoteCode.ProdCode + EncodedStrings.Get(2572) + SelectedQuoteCode.Mic));
				}
			}
			else if(e.Key == Key.Return)
			{
				// Enter is swallowed so it does not move the DataGrid's selection.
				e.Handled = true;
			}
			else if(e.Key == Key.Insert)
			{
				// Insert adds the selected product only if it is not already present; the check
				// and the add use the same empty third argument. Delete below mirrors this with a
				// removal.
				if(this.SelectedItem != null && !UserContext.IndividualManager.ExistIndividualStock(this.SelectedItem.ProdCode, this.SelectedItem.MarketCode, ""))
				{
					UserContext.IndividualManager.AddIndividualStock(this.SelectedItem.ProdCode, this.SelectedItem.MarketCode, "");
				}
				e.Handled = true;
			}
			else if(e.Key == Key.Delete)
			{
				if(this.SelectedItem != null && UserContext.IndividualManager.ExistIndividualStock(this.SelectedItem.ProdCode, this.SelectedItem.MarketCode, ""))
				{
					UserContext.IndividualManager.RemoveIndividualStock(this.SelectedItem.ProdCode,  this.SelectedItem.MarketCode, "");
				}
				e.Handled = true;
			}
		}

		/// <summary>
		/// Completes the reload that repeated paging keys postponed in QuoteGrid_PreviewKeyDown.
		/// </summary>
		private async void QuoteGrid_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			// Runs only for keys IsPagingKey accepts, and only when a repeat was in progress, so a
			// single press is not reloaded twice.
			if (QuaberixQuoteBoard.IsPagingKey(e.Key) && this.isRepeatScrolling)
			{
				this.isRepeatScrolling = false;
				await this.UpdateQuoteBoard();
				if (this.updateCancellation.Token.IsCancellationRequested)
				{
					return;
				}
				this.ChangeFirstRecordFill();
			}
		}

		/// <summary>
		/// 滚轮翻页:按住Alt时横向滚动表格,否则每次滚动切换一屏商品数据
		/// 到达首屏或末屏后,300毫秒内的连续滚动将被忽略,之后再滚动则循环跳转到另一端
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void QuoteGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Alt held switches the wheel from paging to horizontal scrolling.
			bool flag = Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);

			if (this.GridScrollViewer == null)
			{
				return;
			}
 
			if (flag && this.GridScrollViewer.ScrollableWidth != 0)
			{
				// Wheel down moves right 10 pixels and wraps to the left edge at the right end;
				// wheel up moves left 10 pixels and stops at 0 without wrapping.
				if (e.Delta < 0)
				{
					if (this.GridScrollViewer.HorizontalOffset == this.GridScrollViewer.ScrollableWidth)
					{
						this.GridScrollViewer.ScrollToHorizontalOffset(0.0);
					}
					else
					{
						this.GridScrollViewer.ScrollToHorizontalOffset(this.GridScrollViewer.HorizontalOffset + 10);
					}
				}
				else
				{
					if (this.GridScrollViewer.HorizontalOffset > 0)
					{
						this.GridScrollViewer.ScrollToHorizontalOffset(this.GridScrollViewer.HorizontalOffset - 10);
					}
				}
				e.Handled = true;
				return;
			}

			//变换当前浏览的产品
			Key key = (e.Delta < 0 ? Key.PageDown : Key.PageUp);
 
			if (key == Key.PageUp)
			{
				//如果滚动条已经是最顶层,那么计算滚动间隔,如果小于指定的间隔直接返回
				if (this.ViewManager.Value == 0 && this.lastBoundaryScrollTime != DateTime.MinValue
					&& DateTime.Now - this.lastBoundaryScrollTime < TimeSpan.FromMilliseconds(300.0))
				{
					// Renewing the timestamp means continued wheeling keeps the top blocked; e.g.
					// top reached at t=0, wheel at 200 ms ignored and restamped, wheel at 550 ms
					// wraps to the last screen.
					this.lastBoundaryScrollTime = DateTime.Now;
					e.Handled = true;
					return;
				}

				if (this.ViewManager.Value <= 0)
				{
					// The wrap branch leaves lastBoundaryScrollTime as it was.
					this.ViewManager.Value = this.ViewManager.Maximum;
				}
				else
				{
					this.ViewManager.Value = Math.Max(0, this.ViewManager.Value - this.ViewManager.ViewportSize);
					//判断滚动条是否到达最顶端,到达时记录时间
					if (this.ViewManager.Value == 0)
					{
						this.lastBoundaryScrollTime = DateTime.Now;
					}
					else
					{
						// MinValue means "not at a boundary" and disables the 300 ms check above.
						this.lastBoundaryScrollTime = DateTime.MinValue;
					}
				}

				e.Handled = true;
				await this.UpdateQuoteBoard();
				if (this.updateCancellation.Token.IsCancellationRequested)
				{
					return;
				}
				this.ChangeFirstRecordFill();
			}
			else if (key == Key.PageDown)
			{
				//如果滚动条已经在最下边,那么计算滚动间隔,如果小于指定的间隔直接返回
				if (this.ViewManager.Value == this.ViewManager.Maximum && this.lastBoundaryScrollTime != DateTime.MinValue
					&& DateTime.Now - this.lastBoundaryScrollTime < TimeSpan.FromMilliseconds(300.0))
				{
					// Same debounce as at the top, applied when the offset sits at Maximum.
					this.lastBoundaryScrollTime = DateTime.Now;
					e.Handled = true;
					return;
				}

				if (this.ViewManager.Value + this.ViewManager.ViewportSize > this.ViewManager.TotalCount - 1)
				{
					// Already on the last screen, so the wheel wraps to the first record.
					this.ViewManager.Value = 0;
				}
				else
				{
					this.ViewManager.Value = Math.Min(this.ViewManager.Maximum, this.ViewManager.Value + this.ViewManager.ViewportSize);
					//判断滚动条是否到达最底端
					if (this.ViewManager.Value == this.ViewManager.Maximum)
					{
						this.lastBoundaryScrollTime = DateTime.Now;
					}
					else
					{
						this.lastBoundaryScrollTime = DateTime.MinValue;
					}
				}

				e.Handled = true;
				await this.UpdateQuoteBoard();
				if (this.updateCancellation.Token.IsCancellationRequested)
				{
					return;
				}
				this.ChangeFirstRecordFill();
			}
		}
		/// <summary>
		/// 某个商品被选中的处理流程 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void QuoteGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Ignores changes that only remove a selection, so SelectedIndex keeps its last row.
			if (e.AddedItems != null && e.AddedItems.Count != 0)
			{
				this.SelectedIndex = this.QuoteGrid.SelectedIndex;
				// Each new row selection refreshes the first-record fill without reloading data.
				this.ChangeFirstRecordFill();
			}
		}

		/// <summary>
		/// 按表格列的显示顺序导出数据
		/// </summary>
		/// <param name="isallexport">是否导出全部商品</param>
		private async void ExportQuoteBoard(bool isallexport)
		{
			// Sorting by DisplayIndex makes the export follow the column order the user sees, not
			// the declaration order.
			List<DataGridColumn> columns = new List<DataGridColumn>(this.QuoteGrid.Columns.OrderBy(column => column.DisplayIndex));
			List<QuaberixQuoteBoardLayoutField> fields = new List<QuaberixQuoteBoardLayoutField>();
			foreach (DataGridColumn column in columns)
			{
				QuaberixQuoteBoardLayoutField field = this.FindLayoutField(column.SortMemberPath);
				// Columns whose SortMemberPath has no layout field are left out of the export.
				if (field != null)
				{
					fields.Add(field);
				}
			}

			ExportColumn exportWindow;
			if (isallexport)
			{
				// Exporting everything fetches all snapshots from index 0 through
				// DataProvider.TotalRecordCount; otherwise only the rows currently in
				// ProductDetail are exported.
				List<QuoteSnapshot> snapshots = await this.DataProvider.GetData(0, this.DataProvider.TotalRecordCount);
				exportWindow = new ExportColumn(this, fields, snapshots, this.MarketName);
			}
			else
			{
				exportWindow = new ExportColumn(this, fields, this.ProductDetail.ToList<QuoteBoardDetailVM>(), this.MarketName);
			}
			// The owner ties the export dialog to the window that hosts this board.
			exportWindow.Owner = Window.GetWindow(this);
			await exportWindow.ShowDialog();
		}

		public async Task LoadProducts(List<QuoteSnapshot> products)
		{
			// Forwards to the two-argument overload with 0 as the second argument.
			await this.LoadProducts(products, 0);
		}
	}
}
