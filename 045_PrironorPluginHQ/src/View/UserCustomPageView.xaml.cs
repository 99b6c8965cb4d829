/*
 * Dialog for naming a custom page. The constructor shows the passed name, Save copies the edited
 * text into Name and sets DialogResult true, and Cancel sets it false with Name unchanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// UserCustomPageView.xaml 的交互逻辑
    /// </summary>
    public partial class UserCustomPageView : HSUCF.WPF.Controls.HsWindow
    {
        private string _name;  //自选页面名称
 
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public UserCustomPageView(string pageName = "")
        {
            this.Name = pageName;
            InitializeComponent();
            // txtName exists only after InitializeComponent, so the name is copied into it here
            // rather than before.
            this.txtName.Text = this.Name;
        }

        private void btnCancell_Click(object c, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void btnSave_Click(object c, RoutedEventArgs e)
        {
            this.Name = this.txtName.Text;
            DialogResult = true;
            this.Close();
        }

    }
}
