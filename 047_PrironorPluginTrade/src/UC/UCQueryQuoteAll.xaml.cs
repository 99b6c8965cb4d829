/*
 * Same wrapper as UCQueryQuote, but its QryQuoteVm is created with '0'; each public method only
 * forwards to that view model.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// UCQueryQuoteAll.xaml 的交互逻辑  报价查询
    /// </summary>
    public partial class UCQueryQuoteAll : UserControl
    {
        QryQuoteVm viewModel;
        public UCQueryQuoteAll()
        {
            InitializeComponent();
            // This argument is the only thing that sets this control apart from UCQueryQuote.
            viewModel = new QryQuoteVm('0');
            DataContext = viewModel;
        }

        public void UserChanged(UserBase userBase)
        {
            viewModel.UserChanged(userBase);
        }

        #region 请求数据

        public void CacnelAll()
        {
            viewModel.CacnelAll();
        }

        /// <summary>
        /// 模块关闭 需要注销
        /// </summary>
        public void UnLoading()
        {
            viewModel.UnLoading();
        }
        #endregion
    }


}
