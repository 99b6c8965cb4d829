/*
 * Code-behind for the quick-order window. It hands the chart's code, exchange type, price text and
 * direction text to a KEntrustMode used as DataContext; Cancel closes without ordering.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.KLines
{
  /// <summary>
  /// 快速委托
  /// </summary>
  public partial class KLineEntrust : HSUCF.WPF.Controls.HsWindow
  {
    public KLineEntrust(string code, string exchangtype, string price, string bs)
    {
      InitializeComponent();
      // With KEntrustMode.isCheck set, this call may already submit the order.
      this.DataContext = new KEntrustMode(this, code, exchangtype, price, bs);

    }
    void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }
  }
}
