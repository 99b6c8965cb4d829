/*
 * Opens a window that sizes its height to its content after loading. It hides itself on a button
 * click and gives focus back to its owner when it actually closes.
 */
using Prironor.Common.Utilities;
using HSUCF.WPF.Controls;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// Interaction logic for OrderInsertCommonWnd.xaml
    /// </summary>
    public partial class OrderInsertCommonWnd : HsWindow
    {
        public OrderInsertCommonWnd()
        {
            this.InitializeComponent();
        }
        //关闭时将焦点给Owner
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            this.Owner?.Focus();

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting this after load lets only the height follow the content; the width is left
            // as laid out.
            this.SizeToContent = SizeToContent.Height;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Hide keeps the instance for reuse. Closing is not raised by Hide, so focus is not
            // handed back to the owner on this path.
            this.Hide();
        }
    }
}
