using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.ViewModel;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// 代码搜索框: the codes whose code starts with the typed text (QryHQVM.SelectSameCode); Enter in
    /// the owning view takes CurSelectCode.
    /// </summary>
    public partial class CodeSearch : UserControl
    {
        public CodeSearch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 当前选中的代码: the highlighted match, else the first one; null when nothing matches.
        /// </summary>
        public RspQryHQSnapshot CurSelectCode
        {
            get
            {
                CSelectCode code = (lstCode.SelectedItem as CSelectCode) ?? QryHQVM.SelectAllCode.FirstOrDefault();
                if (code == null || string.IsNullOrEmpty(txtFilter.Text))
                {
                    return null;
                }
                return PublicDataService.GetInstance().GetAllMarketCode().FirstOrDefault(x => x.Code == code.Code && x.ExchangeType == code.ExchangeType);
            }
        }

        /// <summary>
        /// 显示搜索框: emptied, and the key being typed goes into the filter.
        /// </summary>
        public void Show()
        {
            if (Visibility != Visibility.Visible)
            {
                txtFilter.Text = string.Empty;
                Visibility = Visibility.Visible;
            }
            txtFilter.Focus();
        }

        private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            QryHQVM.SelectAllCode.Clear();
            if (!string.IsNullOrEmpty(txtFilter.Text))
            {
                QryHQVM.SelectSameCode(txtFilter.Text);
            }
            lstCode.SelectedIndex = QryHQVM.SelectAllCode.Count > 0 ? 0 : -1;
        }

        private void txtFilter_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down && lstCode.SelectedIndex < lstCode.Items.Count - 1)
            {
                lstCode.SelectedIndex++;
                lstCode.ScrollIntoView(lstCode.SelectedItem);
                e.Handled = true;
            }
            else if (e.Key == Key.Up && lstCode.SelectedIndex > 0)
            {
                lstCode.SelectedIndex--;
                lstCode.ScrollIntoView(lstCode.SelectedItem);
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                Visibility = Visibility.Collapsed;
                e.Handled = true;
            }
        }
    }
}
