/*
 * Code-behind for a confirm/cancel dialog. Its buttons set DialogResult, which closes the window
 * and returns false or true to the ShowDialog caller.
 */
using System.Windows;
using Prironor.Log;
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.View
{
	/// <summary>
	/// AddTracerView.xaml 的交互逻辑
	/// </summary>
	public partial class AddTracerView : HsWindow
	{
		public AddTracerView()
		{
			InitializeComponent();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}
	}
}
