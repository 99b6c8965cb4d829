/*
 * Window whose BillFlowVM gets a close callback that sets DialogResult only while the thread is
 * modal and then closes the window.
 */
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Interop;

namespace Prironor.Plugin.Trade.View
{
	public partial class BillConfirmation : HsWindow
	{
		public BillConfirmation()
		{
			InitializeComponent();
			base.DataContext = new BillFlowVM(CloseWindow, false);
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
