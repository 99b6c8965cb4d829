using System.Collections.Generic;
using System.Linq;
using System.Windows;
using HSUCF.WPF.Controls;
using Prironor.Common.Config;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// T型报价的列设置: which columns of the call grid (left) and of the put grid (right) are shown.
    /// The lists are edited in place and read back after a true DialogResult.
    /// </summary>
    public partial class TQuoteDataGridColumnSettingView : HsWindow
    {
        public List<ColumnInfo> LeftColumnInfos { get; }

        public List<ColumnInfo> RightColumnInfos { get; }

        public TQuoteDataGridColumnSettingView(List<ColumnInfo> leftColumns, List<ColumnInfo> rightColumns)
        {
            InitializeComponent();
            LeftColumnInfos = leftColumns;
            RightColumnInfos = rightColumns;
            _lbLeft.ItemsSource = LeftColumnInfos;
            _lbRight.ItemsSource = RightColumnInfos;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (!LeftColumnInfos.Any(p => p.IsShow) || !RightColumnInfos.Any(p => p.IsShow))
            {
                HsMessageBox.Show("应至少选择1个可见列！");
                return;
            }
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
