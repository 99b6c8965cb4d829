using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    /// <summary>
    /// 只显示本操作员的委托（操作员号过滤）
    /// </summary>
    class TraderPredicateWrapper : OperatorNoFilter
    {
        public TraderPredicateWrapper()
        {
        }

        public TraderPredicateWrapper(string opno)
            : base(opno)
        {
        }
    }

    /// <summary>
    /// 委托状态过滤（全部/挂单/成交单选按钮）
    /// </summary>
    class OrderEntrusteFilter : FilterEntrustStatus
    {
        public void RBtnCheckChanged(FilterEntrustStatusType type)
        {
            FilterEntrustStatusTypeCb = type;
        }

        public int nowFilterType()
        {
            return (int)FilterEntrustStatusTypeCb;
        }
    }
}
