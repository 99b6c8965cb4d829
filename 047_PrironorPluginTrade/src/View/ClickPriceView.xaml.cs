/*
 * Price ladder window bound to the shared QuickOrderVM instance that keeps the current price row
 * in view. AskPx, BidPx and LastPx are combined through PxChangedConverter into the CurPx
 * dependency property. Its change callback recenters the grid when the price row leaves the
 * viewport or center mode is on, but only while _canRecenter allows it. Closing is turned into
 * hiding and deactivates the view model, and becoming visible activates it again.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.Converter;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Prironor.Plugin.Trade.View
{
	public partial class ClickPriceView : HsWindow
	{
		/// <summary>
		/// True only while the pointer is over the third cell of a price row, or after leaving a
		/// cell with center mode checked; it gates automatic recentering.
		/// </summary>
		private bool _canRecenter;

		public static readonly DependencyProperty CurPxProperty;

		public double CurPx
		{
			get { return (double)GetValue(CurPxProperty); }
			set { SetValue(CurPxProperty, value); }
		}

		static ClickPriceView()
		{
			// The default is NaN, and the callback runs only when the value actually changes, so a
			// converter result equal to the previous one does not recenter.
			CurPxProperty = DependencyProperty.Register("CurPx", typeof(double), typeof(ClickPriceView), new PropertyMetadata(double.NaN, CurPxChanged));
		}

		public ClickPriceView()
		{
			InitializeComponent();
			base.DataContext = QuickOrderVM.Instance;
			MultiBinding multiBinding = new MultiBinding();
			PxChangedConverter converter = new PxChangedConverter();
			multiBinding.Converter = converter;
			multiBinding.Bindings.Add(new Binding("AskPx")
			{
				Source = base.DataContext,
				Mode = BindingMode.OneWay
			});
			multiBinding.Bindings.Add(new Binding("BidPx")
			{
				Source = base.DataContext,
				Mode = BindingMode.OneWay
			});
			multiBinding.Bindings.Add(new Binding("LastPx")
			{
				Source = base.DataContext,
				Mode = BindingMode.OneWay
			});
			SetBinding(CurPxProperty, multiBinding);
		}

		private void Window_Closing(object c, CancelEventArgs e)
		{
			base.Owner?.Focus();
			QuickOrderVM.Instance.Deactivate();
			Hide();
			e.Cancel = true;
		}

		private void CenterButton_Click(object c, RoutedEventArgs e)
		{
			ScrollToCurrentPrice();
		}

		private void Window_Loaded(object c, RoutedEventArgs e)
		{
			ScrollToCurrentPrice();
		}

		private void PriceList_ScrollChanged(object c, ScrollChangedEventArgs e)
		{
			// Rescroll only when the content height changes, not on plain user scrolling, which
			// leaves the extent unchanged.
			if (e.ExtentHeightChange != 0.0)
			{
				ScrollToCurrentPrice();
			}
		}

		private void Selector_SelectionChanged(object c, SelectionChangedEventArgs e)
		{
			ScrollToCurrentPrice();
		}

		private void ScrollToCurrentPrice()
		{
			double priceIndex = (double)(base.DataContext as QuickOrderVM).GetCurrentPriceIndex();
			ScrollViewer scrollViewer = dgPriceList.GetScrollViewer();
			if (scrollViewer != null)
			{
				// The row index and the vertical offset are treated as the same unit: index 40
				// with a viewport of 15 gives 40 - 7 = 33, which puts the price near the middle;
				// negative results clamp to 0.
				double topOffset = priceIndex - Math.Floor(scrollViewer.ViewportHeight / 2.0);
				scrollViewer.ScrollToVerticalOffset((topOffset > 0.0) ? topOffset : 0.0);
			}
		}

		private void Window_IsVisibleChanged(object c, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue)
			{
				QuickOrderVM.Instance.Activate();
			}
		}

		private void CodeBox_KeyDown(object c, KeyEventArgs e)
		{
			if (e.Key == Key.Tab)
			{
				e.Handled = true;
				cbOffset.Focus();
			}
		}

		private void OnCurrentPriceChanged()
		{
			int priceIndex = (base.DataContext as QuickOrderVM).GetCurrentPriceIndex();
			ScrollViewer scrollViewer = dgPriceList.GetScrollViewer();
			if (scrollViewer != null)
			{
				// Position of the price row relative to the top of the viewport; below 0 or past
				// ViewportHeight means the row is out of view.
				double rowOffset = (double)priceIndex - scrollViewer.VerticalOffset;
				bool? isChecked = ckCenter.IsChecked;
				bool flag = true;
				if ((rowOffset > scrollViewer.ViewportHeight || rowOffset < 0.0 || isChecked.GetValueOrDefault() == flag) && _canRecenter)
				{
					ScrollToCurrentPrice();
				}
			}
		}

		private static void CurPxChanged(DependencyObject c, DependencyPropertyChangedEventArgs e)
		{
			(c as ClickPriceView).OnCurrentPriceChanged();
		}

		private void PriceCell_MouseEnter(object c, MouseEventArgs e)
		{
			DataGridCell cell = c as DataGridCell;
			// Position of the cell among its row's cells, where index 2 is the third column.
			int cellIndex = FindParent<DataGridCellsPanel>(cell).Children.IndexOf(cell);
			_canRecenter = (cellIndex == 2);
		}

		private static T FindParent<T>(DependencyObject c) where T : DependencyObject
		{
			DependencyObject parent = VisualTreeHelper.GetParent(c);
			if (parent == null)
			{
				return null;
			}
			if (!(parent is T))
			{
				return FindParent<T>(parent);
			}
			return parent as T;
		}

		private void CenterCheck_Checked(object c, RoutedEventArgs e)
		{
			hint.Message = ResourceUtility.LoadString("IDS_MSG_CENTERPRICEMODEON");
			ScrollToCurrentPrice();
			hint.Show(2);
		}

		private void CenterCheck_Unchecked(object c, RoutedEventArgs e)
		{
			hint.Message = ResourceUtility.LoadString("IDS_MSG_CENTERPRICEMODEOFF");
			hint.Show(2);
		}

		private void PriceCell_MouseLeave(object c, MouseEventArgs e)
		{
			bool? isChecked = ckCenter.IsChecked;
			bool flag = true;
			// On leaving a cell, recentering stays allowed only if center mode is checked.
			_canRecenter = (isChecked.GetValueOrDefault() == flag && isChecked.HasValue);
		}
	}
}
