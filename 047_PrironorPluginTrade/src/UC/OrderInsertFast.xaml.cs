/*
 * Code-behind for a quick order-entry control. Mouse clicks pull keyboard focus onto the control.
 * Unloading clears the view model's quote and closes it. The code box accepts digits only.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.ViewModel;
using HSUCF.WPF.Controls;
using System.Text.RegularExpressions;
using Prironor.Common;


namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertFast.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertFast : UserControl
    {
        public OrderInsertFast()
        {
            InitializeComponent();

        }


        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //这里用来在单击鼠标左键时，将报单窗口焦点强行定位到当前报单窗口
            this.Focus();

            // Marking the press handled stops it from bubbling further up, so parent elements do
            // not react to the same click.
            e.Handled = true;

        }

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only a release directly on the control itself, not on a child, refocuses it;
            // children keep the focus they took.
            if (e.OriginalSource is OrderInsertFast)
            {
                this.Focus();
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                OrderInsertFastVm VM = this.DataContext as OrderInsertFastVm;

                // A DataContext of any other type is left untouched.
                if (VM != null)
                {
                    VM.CurHQ = null;

                    VM.Close();
                }
            }
        }

        private void cbCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //把A-Z，国债, 逗号 排除掉
            var regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            //除去0-9外的东西不会被输入到文本框
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
