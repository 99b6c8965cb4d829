/*
 * Window that passes the imported condition orders and its own Close method to a
 * ConditionImportViewModel, which becomes the data context and can close the window.
 */
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using System.Collections.Generic;
using System.Windows;

namespace Prironor.Plugin.Trade.View
{
	public partial class ConditionImportWnd : HsWindow
	{
		private ConditionImportViewModel _viewModel;

		public ConditionImportWnd(List<ConditionImportInfo> orders)
		{
			InitializeComponent();
			_viewModel = new ConditionImportViewModel(orders, CloseWindow);
			base.DataContext = _viewModel;
		}

		private void CloseWindow()
		{
			Close();
		}
	}
}
