using System.Collections.Generic;
using System.Windows;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Asks for the name of a new or renamed strategy or folder and, when the engine keeps strategies by
    /// business type, for the business type of a new strategy.
    /// </summary>
    public partial class AddStrategyWindow : HsWindow
    {
        public AddStrategyWindow(string name, StrategyOperateType operateType, bool includeBizType)
        {
            InitializeComponent();
            switch (operateType)
            {
                case StrategyOperateType.AddStrategy:
                    Title = "新建策略";
                    break;
                case StrategyOperateType.RenameStrategy:
                    Title = "重命名策略";
                    break;
                case StrategyOperateType.AddStrategyFolder:
                    Title = "新建文件夹";
                    break;
                case StrategyOperateType.RenameStrategyFolder:
                    Title = "重命名文件夹";
                    break;
            }
            if (operateType == StrategyOperateType.AddStrategyFolder || operateType == StrategyOperateType.RenameStrategyFolder)
            {
                nameLabel.Text = "文件夹名称";
            }
            nameTextBox.Text = name ?? string.Empty;

            // Only a new strategy gets a business type: stock, future or fund.
            if (includeBizType && operateType == StrategyOperateType.AddStrategy)
            {
                bizTypeComboBox.ItemsSource = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("stock", "股票"),
                    new KeyValuePair<string, string>("future", "期货"),
                    new KeyValuePair<string, string>("fund", "基金"),
                };
                bizTypeComboBox.SelectedIndex = 0;
            }
            else
            {
                bizTypeLabel.Visibility = Visibility.Collapsed;
                bizTypeComboBox.Visibility = Visibility.Collapsed;
            }
            Loaded += (s, e) => nameTextBox.Focus();
        }

        public string StrategyName { get; private set; }

        /// <summary>
        /// The chosen business type, null when none was asked for.
        /// </summary>
        public string BizType { get; private set; }

        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            var name = nameTextBox.Text?.Trim();
            if (string.IsNullOrEmpty(name))
            {
                HsMessageBox.Show(this, "名称不能为空!", Title, MessageBoxButton.OK);
                return;
            }
            StrategyName = name;
            BizType = bizTypeComboBox.Visibility == Visibility.Visible ? bizTypeComboBox.SelectedValue as string : null;
            DialogResult = true;
        }
    }
}
