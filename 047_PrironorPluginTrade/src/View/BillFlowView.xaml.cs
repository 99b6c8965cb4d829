/*
 * Hosts a BillFlowVM with a filter flag (false for the parameterless constructor) and a close
 * callback that sets DialogResult only inside a modal loop before closing.
 */
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Interop;

namespace Prironor.Plugin.Trade.View
{
	public partial class BillFlowView : HsWindow
	{
		public BillFlowView()
		{
			InitializeComponent();
			base.DataContext = new BillFlowVM(CloseWindow, false);
		}

		public BillFlowView(bool filter)
		{
			InitializeComponent();
			base.DataContext = new BillFlowVM(CloseWindow, filter);
		}

		private void CloseWindow(bool c)
		{
			if (ComponentDispatcher.IsThreadModal)
			{
				base.DialogResult = c;
			}
			Close();
		}
	}
}
