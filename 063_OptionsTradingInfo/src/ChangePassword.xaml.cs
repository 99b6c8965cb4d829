/*
 * Code-behind that only loads the password-change view's XAML, with no logic of its own.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System.Windows;
using System.Windows.Controls;

namespace OptionsTradingInfo
{
    /// <summary>
    /// ChangePassword.xaml 的交互逻辑
    /// </summary>
    public partial class ChangePassword : UserControl
    {
        public ChangePassword()
        {
            this.InitializeComponent();
        }
    }
}
