/*
 * A modal dialog for entering a page name: it starts with the given text, the confirm button
 * copies the text box into Name and closes with DialogResult true, and the cancel button closes
 * with false.
 */
using HSUCF.WPF.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.CombHQ.View
{
    /// <summary>
    /// UserCombPageNameInputView.xaml 的交互逻辑
    /// </summary>
    public partial class UserCombPageNameInputView : HsWindow
    {
        public UserCombPageNameInputView(string pageName = "新窗口")
        {
            Name = pageName;

            InitializeComponent();
            txtName.Text = this.Name;
        }

        private void HsButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void HsButton_Click_1(object sender, RoutedEventArgs e)
        {
            this.Name = this.txtName.Text;

            this.DialogResult = true;
            this.Close();
        }

        public string Name { get; set; }
    }
}
