/*
 * Modal dialog that collects a name, description, type and panel location, refusing names of the
 * wrong length or already present in the list it was given. Callers read its properties after
 * ShowDialog returns true.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System.Collections.Generic;

namespace QUABERIX.Tool.QFormulaTool
{
    /// <summary>
    /// 输入自定义公式名称描述的窗口，包括检查重名等问题
    /// </summary>
    public partial class InputWindow : HsWindow
    {
        public InputWindow(List<string> names)
        {
            InitializeComponent();

            this.txBoxName.Focus();
            this.names = names;
            this.okBtn.Click += OkBtn_Click;
            this.cancelBtn.Click += (s, e) => this.DialogResult = false;
        }

        private void OkBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Accepts names of 1 to 32 characters.
            if (this.txBoxName.Text.Length < 1 || this.txBoxName.Text.Length > 32)
            {
                HsMessageBox.Show(this, "指标名称长度必须是 2 ~ 32 之间", "提示", System.Windows.MessageBoxButton.OK);
                return;
            }
            // The duplicate check is an exact, case-sensitive match.
            if (names.Contains(this.txBoxName.Text))
            {
                HsMessageBox.Show(this, "指标名已存在,不能重复", "提示", System.Windows.MessageBoxButton.OK);
                return;
            }
            this.DialogResult = true;
        }

        #region properties
        /// <summary>
        /// The system radio button gives Type 0, otherwise 1; the bottom radio button gives
        /// Location 1, otherwise 0.
        /// </summary>
        public int Type { get { return this.system.IsChecked == true ? 0 : 1; } }
        public int Location { get { return this.RbLocationBottom.IsChecked == true ? 1 : 0; } }
        public string Name { get { return this.txBoxName.Text; } }
        public string Description { get { return this.txBoxDescription.Text; } }
        #endregion
        private List<string> names;
    }
}
