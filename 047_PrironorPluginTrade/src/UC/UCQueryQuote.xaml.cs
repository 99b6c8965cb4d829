/*
 * Hosts a QryQuoteVm created with '1' and passes user changes, cancel-all and unload requests
 * straight to it.
 */
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// UCQueryQuote.xaml 的交互逻辑  报价查询
    /// </summary>
    public partial class UCQueryQuote : UserControl
    {
        QryQuoteVm viewModel;
        public UCQueryQuote()
        {
            InitializeComponent();
            // UCQueryQuoteAll differs only by passing '0' here. The view model is made after
            // InitializeComponent, so bindings resolve when DataContext is set.
            viewModel = new QryQuoteVm('1');
            DataContext = viewModel;
        }

        public void UserChanged(UserBase userBase)
        {
            // The control keeps no state of its own beyond the view model reference.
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
