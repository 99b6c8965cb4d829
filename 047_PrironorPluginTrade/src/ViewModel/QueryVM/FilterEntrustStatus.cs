/*
 * Filters order records by fill status. Pending keeps orders not in a final state. Filled keeps
 * orders with any filled amount. All, or any other value, keeps every order. The mode can be
 * changed later through the property.
 */
using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    /// <summary>
    /// 成交状态过滤器
    /// </summary>
    class FilterEntrustStatus : HSUCF.WPF.Core.IDataFilter<Prironor.DataModel.Rsponse.RspQryOrder>
    {
        private FilterEntrustStatusType filterEntrustStatusTypeCb;

        public FilterEntrustStatus()
        {
            FilterEntrustStatusTypeCb = FilterEntrustStatusType.All;
        }

        public FilterEntrustStatus(FilterEntrustStatusType type)
        {
            FilterEntrustStatusTypeCb = type;
        }

        public FilterEntrustStatusType FilterEntrustStatusTypeCb
        {
            get { return filterEntrustStatusTypeCb; }
            set { filterEntrustStatusTypeCb = value; }
        }

        #region IDataFilter<RspQryOrder> 成员

        /// <summary>
        /// Fixed name identifying this filter.
        /// </summary>
        public string Key
        {
            get
            {
                return "FilterEntrustStatus";
            }
        }

        public bool Filter(Prironor.DataModel.Rsponse.RspQryOrder item)
        {
            switch (FilterEntrustStatusTypeCb)
            {
                case FilterEntrustStatusType.Pending:
                    // Depends only on IsFinalState, so a partly filled order that is still open
                    // passes.
                    return !item.IsFinalState;
                case FilterEntrustStatusType.Filled:
                    return item.BusinessAmount > 0;
            }
            // Reached for All and for any other enum value.
            return true;
        }

        #endregion
    }
}
